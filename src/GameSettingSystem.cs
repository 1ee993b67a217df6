/*
 * GameSettingData keeps five settings in PlayerPrefs under keys equal to its field names, with
 * each bool stored as 1 or 0. GameSettingSystem is a lazily created singleton that loads those
 * values on first access and applies quality level and screen sleep timeout. Each setter changes
 * one field, applies any side effect and saves. onOpen loads the settings panel asynchronously and
 * hands it the shared data object.
 */
using System;
using UnityEngine;

public class GameSettingData 
{
	public bool isOpenBackGroundMusic = false;
	public bool isOpenSound = false;
	public bool isNeedPayNote = false;
	public bool isScreenKeepLight = false;
	public int qualityLevel = 0;
	
	public void load()
	{
		// Missing keys default to on for all four flags and to level 0 for quality, so a first run
		// has music, sound, pay notes and keep-awake enabled.
		isOpenBackGroundMusic = PlayerPrefs.GetInt("isOpenBackGroundMusic", 1) == 1;
		isOpenSound = PlayerPrefs.GetInt("isOpenSound", 1) == 1;
		isNeedPayNote = PlayerPrefs.GetInt("isNeedPayNote", 1) == 1;
		isScreenKeepLight = PlayerPrefs.GetInt("isScreenKeepLight", 1) == 1;
		qualityLevel = PlayerPrefs.GetInt("qualityLevel", 0);
	}


	public void save()
	{
		PlayerPrefs.SetInt("isOpenBackGroundMusic", isOpenBackGroundMusic ? 1 : 0);
		PlayerPrefs.SetInt("isOpenSound", isOpenSound ? 1 : 0);
		PlayerPrefs.SetInt("isNeedPayNote", isNeedPayNote ? 1 : 0);
		PlayerPrefs.SetInt("isScreenKeepLight", isScreenKeepLight ? 1 : 0);
		PlayerPrefs.SetInt("qualityLevel", qualityLevel);
		// Flushes the values to storage right away instead of waiting for the app to quit.
		PlayerPrefs.Save();
	}
}
public class GameSettingSystem : UIInterface {
	
	
    private GameSettingUI mUI;
    private static GameSettingSystem mInstance;

	public GameSettingData mConfigData = new GameSettingData();
    Vector3 camPos = new Vector3();
	public static GameSettingSystem getInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameSettingSystem();

            // Settings are read from PlayerPrefs only here, once per singleton, and are applied
            // straight away.
            mInstance.loadSettings();
        }
        return mInstance;
    }

	private void loadSettings()
    {
        mConfigData.load();
        QualitySettings.SetQualityLevel(mConfigData.qualityLevel);
        // NeverSleep keeps the screen on; otherwise the device's own sleep setting is used.
        Screen.sleepTimeout = mConfigData.isScreenKeepLight ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
    }
	
	public void setBackGroundMusic(bool on)
    {
		mConfigData.isOpenBackGroundMusic = on;
		// Music stops or restarts before the new value is saved.
		if (!on)
        {
			GameSound.stopBG();
		}
        else
        {
			GameSound.rePlayBG();
		}
        mConfigData.save();
	}
	
	public void setSoundMusic(bool on)
    {
		mConfigData.isOpenSound = on;
        mConfigData.save();
	}
	
	public void setPayNote(bool on)
    {
		mConfigData.isNeedPayNote = on;
        mConfigData.save();
	}
	
	public void setScreenKeepLight(bool on)
    {
		mConfigData.isScreenKeepLight = on;
        mConfigData.save();
        // The timeout is reapplied right after saving, so the change works without a restart.
        Screen.sleepTimeout = mConfigData.isScreenKeepLight ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
	}
	
	public void setGameQuality(int qulatyLevel)
    {
        mConfigData.qualityLevel = qulatyLevel;
        // The index goes straight to QualitySettings, so it must be a valid quality level index.
        QualitySettings.SetQualityLevel(mConfigData.qualityLevel);
        mConfigData.save();
    }

    public override bool onOpen()
    {
        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        if (camera) 
        {
        }

        mIsOpen = true;
        if (mUI == null)
        {
            ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "panelSettings", "GUI/PopPanel/prefab/panelSettings", createUI);
        }
        return true;
    }

    private void createUI(UnityEngine.Object resObj, params object[] parm)
    {
        // A panel that finishes loading after the window was closed is not built.
        if (resObj != null && this.getIsOpen())
        {
            UILayerRoot layer = EEUIRoot.getLayer(UILayerType.PANEL);
            if (layer)
            {
                UnityEngine.Object p = resObj;
                GameObject go = UnityEngine.Object.Instantiate(p) as GameObject;
                go.transform.parent = layer.transform;

                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                mUI = go.GetComponent<GameSettingUI>();
                if (mUI)
                {
                    // The panel receives the live GameSettingData instance rather than a copy.
                    mUI.setData(mConfigData);
                }
            }
        }
    }

    public override void onClose(bool isRelease)
    {
        // Destruction happens only if the panel was actually built.
        if (mUI)
        {
            GameObject.Destroy(mUI.gameObject);
            mUI = null;
            GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
            if (camera)
            {
            }
        }
    }
}
