/*
 * Drives the patch launcher screen: status text, version, progress bar, file count, download speed
 * and free-memory readout, and switches between the updating panel and the login controls. The
 * patch loader calls show() when checking starts and endPatchLoading() when it finishes; endCall()
 * restores the login controls. The shower array is read by fixed index: 0 is status, 1 is file
 * count or warning, 2 is speed, 3 is memory.
 */
using UnityEngine;

public class GamePatchLoadUI : MonoBehaviour {

    public UIButtonMessage mLoginMessage;

    public GameObject mPressLoginIn;

    public GameObject mLaucherPanel;

    public UILabel showVer;
    /// <summary>
    /// Needs at least four labels, since indices 0 to 3 are read directly and a shorter array makes
    /// those calls throw.
    /// </summary>
    public UILabel[] shower;
    public UISlider mProcess;
    public Transform mEffectObj;
    public Transform mProcessBg;

    private float processValue;

    private string msaveStr;

    public void showVersion(int major, int minor)
    {
        showVer.text = "Ver: " + major + "." + minor;
    }

    public void showVersion(string ver)
    {
        showVer.text = "Ver: " + ver;
    }

    public void setProgress(float pro)
    {
        mProcess.sliderValue = pro;
		processValue = pro;
    }

    public void setFileCountView(int cur, int max)
    {
        shower[1].text = cur + "/" + max + "个文件";
    }

    public void setFileView(string str)
    {
		// Only stored here; it is shown later as the prefix of the speed text built by
		// setInternetSpeed(int).
		msaveStr = str;
    }

    public void setInternetSpeed(string str)
    {
        shower[2].text = str;
    }

    public void setInternetSpeed(int bytesecond)
    {
        // Zero or negative speeds leave the previous speed text on screen.
        if (bytesecond <= 0)
        {
            return;
        }

        // Picks the unit by whole megabytes: 1572864 gives m = 1 and "1.50MB/s", while 512000
        // gives m = 0 and "500.00KB/s".
        int m = bytesecond / (1048576);
        if (m > 0)
        {
            float m_f = (bytesecond / (1024 * 1024f));
            shower[2].text = msaveStr + "  " + m_f.ToString("F2") + "MB/s";
        }
        else
        {
            float k_f = bytesecond / (1024f);
            shower[2].text = msaveStr + "  " + k_f.ToString("F2") + "KB/s";
        }
    }

    public void show()
    {
        shower[0].text = "正在更新..";

        // Disables the login button message and hides the press-to-login object, so login stays
        // unavailable until endCall() runs.
        mLoginMessage.enabled = false;
        mPressLoginIn.SetActive(false);
        mLaucherPanel.SetActive(true);
    }

    public void showText(string str)
    {
        shower[0].color = Color.green;
        shower[0].text = str;
    }
    public void showText(string str, Color color)
    {
        shower[0].color = color;
        shower[0].text = str;
    }

    public void endPatchLoading()
    {
        // Passes itself and the method name endCall to the game manager's start-up routine.
        GameManges.mInstance.doStartInit(this, "endCall");

    }

    public void endCall()
    {
        mLoginMessage.enabled = true;
        mPressLoginIn.SetActive(true);
        mLaucherPanel.SetActive(false);
    }

    void Update()
    {
        // Each frame the effect's local x is set to the background's x scale, so the effect moves
        // whenever that scale changes; it is skipped if either transform is unassigned.
        if (mEffectObj != null && mProcessBg != null)
        {
            Vector3 pos = mEffectObj.localPosition;
            pos.x = mProcessBg.localScale.x;
            mEffectObj.localPosition = pos;
        }
    }

	public void setShowWarning(string str)
	{
		shower [1].text = str;
	}

    public void showFreeMenmory(string str,Color color)
    {
        shower[3].color = color;
        shower[3].text = str;
    }
}
