/*
 * Shows launcher progress and text that Launcher pushes into it, and when patching ends it hides
 * the panel and starts SDK login. A static flag mUpdateLogin, set from outside, is polled in
 * Update and leads to endCall. On the following frame the login button and its prompt are enabled.
 */
using UnityEngine;

public class LaucherUI : MonoBehaviour
{
    public UIButtonMessage mLoginMessage;
    public GameObject mPressLoginIn;
    /// <summary>
    /// Static so that code without a reference to this component can raise it; Update clears it
    /// after one read.
    /// </summary>
    public static bool mUpdateLogin = false;

    public GameObject mLaucherPanel = null;
    public UISlider mProcess = null;
    public UILabel2 mOtherLabel = null;
    public UILabel2 mTitle = null;
    public UILabel2 mContent = null;
    public UILabel2 mVersion = null;
    public Transform mEffectObj = null;
    public Transform mProcessBg = null;

    bool mIsEnd;

    public void show()
    {
        if (mLaucherPanel != null)
        {
            mLaucherPanel.SetActive(true);
        }
    }

    public void showTitle(string text)
    {
        if (mTitle != null)
        {
            mTitle.text = text;
        }
    }

    public void showContent(string text)
    {
        if (mContent != null)
        {
            mContent.text = text;
        }
    }

    public void setProgress(float per)
    {
        if (mProcess != null)
        {
            mProcess.sliderValue = per;
        }
    }

    
    public virtual void endPatchLoading()
    {
        if (mLaucherPanel != null)
        {
            mLaucherPanel.SetActive(false);
        }

        // Launcher calls this from endLoading, so SDK login starts once updating has finished or
        // been skipped.
        SDKInterface.getInstance().loginSDK();
    }

    public virtual void endCall()
    {
        mIsEnd = true;
    }


    public virtual void startLoad()
    {
        // Invoke looks initSDK up by name after half a second, so that method must keep its name.
        Invoke("initSDK", 0.5f);
    }

    void initSDK()
    {        
        SDKInterface.getInstance().initSDK();
    }

    public void showVersion(string ver)
    {
        if (mVersion != null)
        {
            mVersion.text = ver;
        }
    }
    
    public void showOther(string o)
    {
        if (mOtherLabel != null)
        {
            mOtherLabel.text = o;
        }
    }

    void Update()
    {
        if (mUpdateLogin)
        {
            mUpdateLogin = false;
            if (!GameManges.mInstance.isInitLoginData)
            {
                // If login data isn't ready, GameManges gets this object and the method name
                // endCall to call when its init finishes; otherwise endCall runs at once.
                GameManges.mInstance.doStartInit(this, "endCall");
            }
            else
            {
                endCall();
            }

        }

        if (mIsEnd)
        {
            mLoginMessage.enabled = true;
            mPressLoginIn.SetActive(true);

            mIsEnd = false;
        }

        // Copies the progress background's x scale into the effect's local x position on every
        // frame.
        if (mEffectObj != null && mProcessBg != null)
        {
            Vector3 v = mEffectObj.localPosition;
            v.x = mProcessBg.localScale.x;
            mEffectObj.localPosition = v;
        }
    }
}
