/*
 * Plays an open and a close animation for a panel. On open, mid stretches in x from 0.07 to 1
 * while left and right slide outward from ±45 to ±380; content shows when the stretch ends and
 * mIsEnd becomes true. backOverAnim plays the same tweens in reverse, then tweenOver_End hides
 * every part and calls close. close destroys the object only if the open animation had finished.
 */
using UnityEngine;

public class GuankaRoleUpLevel : MonoBehaviour {
    public GameObject mid;
    public GameObject left;
    public GameObject right;

    public GameObject content;

    TweenScale mt;
    TweenPosition lt;
    TweenPosition rt;

    /// <summary>
    /// Set true when the open stretch ends. backOverAnim does not clear it, so close after a
    /// completed open can destroy.
    /// </summary>
    bool mIsEnd;

	// Use this for initialization
	void Start () {
        // Each tween is added only if StartAnim has not already created it.
        if(mt == null)
        {
            mt = mid.AddComponent<TweenScale>();
        }
        if(lt == null)
        {
            lt = left.AddComponent<TweenPosition>();
        }
        if(rt == null)
        {
            rt = right.AddComponent<TweenPosition>();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Clears mIsEnd, then calls StartAnim by name after delatTime seconds.
    /// </summary>
    public void StartAnim(float delatTime)
    {
        mIsEnd = false;
        Invoke("StartAnim", delatTime);
    }

    public void StartAnim()
    {
        content.SetActive(false);
        ShowItemInfo showItemInfo = GetComponent<ShowItemInfo>();
        if(showItemInfo != null)
        {

        }
        // StartAnim may run before Start, so it creates the tweens too.
        if(mt == null)
        {
            mt = mid.AddComponent<TweenScale>();
        }
        if(lt == null)
        {
            lt = left.AddComponent<TweenPosition>();
        }
        if(rt == null)
        {
            rt = right.AddComponent<TweenPosition>();
        }
        // Only x changes: 0.07 to 1 over 0.5 seconds.
        mt.from = new Vector3(0.07f, 1, 1);
        mt.to = new Vector3(1, 1, 1);
        mt.method = UITweener.Method.EaseOut;
        mt.duration = 0.5f;
        mt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        mt.Reset();
        mt.onFinished = tweenOver_Start;
        mt.enabled = true;

        lt.from = new Vector3(-45, 0, 0);
        lt.to = new Vector3(-380, 0, 0);
        lt.method = UITweener.Method.EaseOut;
        lt.duration = 0.5f;
        lt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        lt.Reset();
        lt.enabled = true;

        rt.from = new Vector3(45, 0, 0);
        rt.to = new Vector3(380, 0, 0);
        rt.method = UITweener.Method.EaseOut;
        rt.duration = 0.5f;
        rt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        rt.Reset();
        rt.enabled = true;

        mid.SetActive(true);
        left.SetActive(true);
        right.SetActive(true);
        // Activates this object too, so the animation can be shown after tweenOver_End hid it.
        gameObject.SetActive(true);
        mIsEnd = false;
    }

    public void backOverAnim()
    {
        content.SetActive(false);
        // Uses mt, lt and rt as StartAnim or Start created them.
        mt.from = new Vector3(1, 1, 1);
        mt.to = new Vector3(0.07f, 1, 1);
        mt.method = UITweener.Method.EaseOut;
        mt.duration = 0.5f;
        mt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        mt.Reset();
        mt.onFinished = tweenOver_End;
        mt.enabled = true;

        lt.from = new Vector3(-380, 0, 0);
        lt.to = new Vector3(-45, 0, 0);
        lt.method = UITweener.Method.EaseOut;
        lt.duration = 0.5f;
        lt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        lt.Reset();
        lt.enabled = true;

        rt.from = new Vector3(380, 0, 0);
        rt.to = new Vector3(45, 0, 0);
        rt.method = UITweener.Method.EaseOut;
        rt.duration = 0.5f;
        rt.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        rt.Reset();
        rt.enabled = true;
    }

    
    public void tweenOver_Start(UITweener tw)
    {
        content.SetActive(true);
        mIsEnd = true;
    }

    public void tweenOver_End(UITweener tw)
    {
        // Every part is hidden before close decides on destroying.
        gameObject.SetActive(false);
        mid.SetActive(false);
        left.SetActive(false);
        right.SetActive(false);
        content.SetActive(false);
        Invoke("close",0);
    }

    public bool isAnimateEnd()
    {
        return mIsEnd;
    }

    public void close()
    {
        // Destroys only after the open animation completed and set mIsEnd.
        if (isAnimateEnd())
        {
            Destroy(gameObject);
        }
    }
}
