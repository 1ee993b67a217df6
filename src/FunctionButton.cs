/*
 * A clickable button that slides vertically with a TweenPosition and passes clicks to its
 * FunctionData. The "libao_bx" child effect is hidden while the button moves. The tween calls
 * endMove when it finishes, and endMove shows the effect again.
 */
using UnityEngine;

public class FunctionButton : MonoBehaviour {

    public FunctionData mData = null;
    private GameObject mEffect = null;

	void Start () {
        //寻找特效节点：礼包
        Transform m_effectLibao = this.gameObject.transform.FindChild("libao_bx");
        if (m_effectLibao)
        {
            mEffect = m_effectLibao.gameObject;
            mEffect.SetActive(false);
        }
	}

    public void move(float from, float to)
    {
        // An existing tween is reused, so repeated moves do not pile up components.
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween == null)
        	tween = gameObject.AddComponent<TweenPosition>();
		// Only Y is animated; X is pinned to 0 and Z keeps its current value.
		tween.from = new Vector3(0f, from, transform.localPosition.z);
		tween.to = new Vector3(0f, to, transform.localPosition.z);
		// Buttons of type 0 move in 0.5 s. Every other type, and a button with no data, takes 1.5
		// s.
		if (mData != null && mData.type == 0)
			tween.duration = 0.5f;
		else
			tween.duration = 1.5f;
		tween.eventReceiver = gameObject;
		// The tween invokes endMove by name on this GameObject, so renaming that method stops the
		// effect from reappearing.
		tween.callWhenFinished = "endMove";
		tween.method = UITweener.Method.EaseInOut;
		tween.enabled = true;
		tween.Play(true);

        if (mEffect != null)
            mEffect.SetActive(false);
    }
    private void endMove()
    {
        //开启特效显示：礼包
        if (mEffect != null)
            mEffect.SetActive(true);
    }
	void OnClick()
	{
        if (mData != null)
            mData.onClick();
	}
}
