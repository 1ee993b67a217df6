/*
 * LaucherUI variant for an in-game update prompt. Its startLoad does nothing, so no SDK init is
 * scheduled, and checking begins only when onContinueLoad calls startCheck on a Launcher on the
 * same GameObject. When updating ends it shows a confirm button instead of starting SDK login.
 */
using UnityEngine;

public class MiniLaucherUI : LaucherUI
{
    public delegate void onButton();
    public GameObject mLuancherObj;
    public GameObject mSureBtn;
    public GameObject mStartLoadBtn;

    public onButton mOnEndCall;

    public UILabel2 mShowWifi;
    public UILabel2 mShowContent;

    public override void endPatchLoading()
    {
        mStartLoadBtn.SetActive(false);

        mLuancherObj.SetActive(false);
        mSureBtn.SetActive(true);

        mShowContent.enabled = true;

        mShowContent.text = "更新已经完成,点击确定继续游戏!!";
    }

    public override void startLoad()
    {
    }

    void Start()
    {
        // The Wi-Fi hint is shown only when Wi-Fi is not open.
        mShowWifi.enabled = UnityDevice.getWifiIsOpen() ? false : true;
    }

    public void onSure()
    {
        if (mOnEndCall != null)
        {
            // mOnEndCall lets the owner carry on before this GameObject, together with its
            // Launcher, is destroyed.
            mOnEndCall();
        }

        Destroy( gameObject );
    }

    public void onContinueLoad()
    {        
        mShowContent.enabled = false;
        mShowWifi.enabled = false;

        mStartLoadBtn.SetActive(false);

        Launcher l = GetComponent<Launcher>();
        if (l)
        {
            l.startCheck();            
        }        
    }


    void Update()
    {
        if (mEffectObj != null && mProcessBg != null)
        {
            Vector3 v = mEffectObj.localPosition;
            v.x = mProcessBg.localScale.x;
            mEffectObj.localPosition = v;
        }
    }
}
