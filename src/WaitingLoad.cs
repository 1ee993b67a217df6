using UnityEngine;

/// <summary>
/// The waiting mark a screen shows under its own parent while it waits for the server, until
/// closeShow. One mark at a time: a second showWaiting keeps the first.
/// </summary>
public class WaitingLoad
{
	private static GameObject sWaitingObj;

	/// <summary>
	/// A null parent puts the mark at the scene root.
	/// </summary>
	public static void showWaiting(Transform parent = null)
	{
		if (sWaitingObj != null)
		{
			return;
		}
		// The same waiting prefab as waitingPanelLoad.
		UnityEngine.Object resObj = Resources.Load("Tools/miniLoading/waitingPanel");
		if (resObj != null)
		{
			sWaitingObj = UnityEngine.Object.Instantiate(resObj) as GameObject;
			sWaitingObj.transform.parent = parent;
			sWaitingObj.transform.localPosition = new Vector3(0f, 0f, -5f);
			sWaitingObj.transform.localRotation = Quaternion.identity;
			sWaitingObj.transform.localScale = Vector3.one;
		}
	}

	public static void closeShow()
	{
		if (sWaitingObj != null)
		{
			UnityEngine.Object.Destroy(sWaitingObj);
			sWaitingObj = null;
		}
	}
}
