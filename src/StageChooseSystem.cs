using UnityEngine;

/// <summary>
/// Singleton that owns the stage-selection screen (CensorshipMange) of the building in
/// GameData.gateBuildId. close(false) only hides the screen while a scene change is under way;
/// the next scene then frees it with shutdownResource.
/// </summary>
public class StageChooseSystem : UIInterface
{
	private const string RES_PATH = "WXQY/assets/ui/StageChoose.ui";

	private static StageChooseSystem mInstance;

	private CensorshipMange mUI;

	public static StageChooseSystem getInstance()
	{
		if (mInstance == null)
		{
			mInstance = new StageChooseSystem();
		}
		return mInstance;
	}

	/// <summary>
	/// isFromWorld is true when the world map opens the screen, false when a gate, a story or a
	/// battle returns to it; the screen is the same either way.
	/// </summary>
	public void open(bool isFromWorld)
	{
		open();
	}

	public override bool onOpen()
	{
		if (!getIsOpen())
		{
			mIsOpen = true;
			if (mUI != null)
			{
				mUI.gameObject.SetActive(true);
			}
			else
			{
				ResManager.createRes(RES_PATH, "uiRoot", "GUI/StageChoose/prefab/uiRoot", createUI);
			}
		}
		return true;
	}

	private void createUI(UnityEngine.Object resObj, params object[] parm)
	{
		UILayerRoot layer = EEUIRoot.getLayer(mDestUILayer);
		mDestUILayer = 0;
		// A load that finishes after the screen was closed, or a second one, is dropped.
		if (resObj == null || layer == null || mUI != null || !getIsOpen())
		{
			return;
		}
		GameObject go = UnityEngine.Object.Instantiate(resObj) as GameObject;
		if (go)
		{
			go.transform.parent = layer.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			mUI = go.GetComponent<CensorshipMange>();
		}
	}

	public override void onClose(bool isRelease)
	{
		if (isRelease)
		{
			shutdownResource();
		}
		else if (mUI != null)
		{
			mUI.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys the screen, shown or hidden, and frees its resource; the screen counts as closed.
	/// </summary>
	public void shutdownResource()
	{
		mIsOpen = false;
		if (mUI != null)
		{
			UnityEngine.Object.DestroyImmediate(mUI.gameObject, true);
			mUI = null;
			DestroyPrefabUIManager.DestroyRes(RES_PATH);
		}
	}
}
