/*
 * Runs scene and UI loading in three modes chosen by loadType, reached through a static instance
 * set in Start. Mode 1 requests the quick-load screen asynchronously, with createUI as the
 * callback that places it, shows a random loading note and starts the load; endLoad tears down
 * whatever was created and allows the next request. Loading notes are parsed once, on the first
 * startLoad.
 */
using UnityEngine;

public class QuickLoadSystem : MonoBehaviour  {

	private QuickLoad mUI = null;

	private GameObject mUIObj = null;

	private bool mIsInitData = false;

	private bool mIsOpen = false;

	private QuickLoadData[] mStaticData;
	private static QuickLoadSystem mInstance = null;

	public static QuickLoadSystem getInstance()
	{
		return mInstance;
	}

	// Use this for initialization
	void Start () {
		mInstance = this;
	}

	public	void startLoad(string toScene, int loadType)
	{
		if(!mIsInitData)
		{
			initData();
		}
		switch(loadType)
		{
			case 0:
			{
					// In disk-resource mode toScene is ignored: cached resources are cleared and
					// the fixed sceneLoad scene is loaded after empty.
					if(ResManager.sIsUseDiskResources)
					{
						ResManager.instance.clear();
						Application.LoadLevel("empty");
						//End 为了清除自动寻路信息
						Application.LoadLevel("sceneLoad");
					}
					else
					{
						Application.LoadLevel(toScene);
					}
			}
				break;
			case 1:
			{
				// mIsOpen blocks repeat requests while the screen is being created, and only
				// endLoad clears it.
				if(mUI == null)
				{
					if(!mIsOpen)
					{
						ResManager.createRes("WXQY/assets/ui/quickLoad.ui", "quickLoad", "GUI/miniLoading/prefab/quickLoad/quickLoad",
						                     createUI, toScene);
					}
					mIsOpen = true;
				}
			}
				break;
			case 2:
			{
					// Mode 2 first destroys any earlier object so only one loaded UI exists under
					// this object.
					if(mUIObj)
					{
						Destroy(mUIObj);
						mUIObj = null;
					}

					if(ResManager.sIsUseDiskResources)
					{
						mUIObj = NGUITools.AddChild(gameObject);
						
						if(mUIObj)
						{
							mUIObj.transform.localPosition = Vector3.zero;
							PrefabLoad mLoad = mUIObj.AddComponent<PrefabLoad>();
							mLoad.prefabResPath = "WXQY/assets/ui/" + toScene + ".ui";
							mLoad.prefabName = "uiRoot";
							mLoad.testPrefabName = "GUI/" + toScene + "/prefab/uiRoot";
						}
					}
					else
					{
						GameObject loaded = Resources.Load("GUI/" + toScene + "/prefab/uiRoot") as GameObject;
						mUIObj = Instantiate(loaded) as GameObject;
						if(mUIObj)
						{
							mUIObj.transform.parent = transform;
							mUIObj.transform.localPosition = Vector3.zero;
							mUIObj.transform.localScale = Vector3.one;
						}
					}
			}
				break;
		}
	}

	public	void createUI(Object resObj, params object[] parm)
	{
		if(resObj != null)
		{
			// The screen goes on UI layer 8; without that layer the callback returns and no load
			// starts.
			UILayerRoot layer = EEUIRoot.getLayer(8);
			if(layer == null)
			{
				return ;
			}
			GameObject tempObj = Instantiate(resObj) as GameObject;
			tempObj.transform.parent = layer.transform;
			tempObj.transform.localPosition = Vector3.zero;
			tempObj.transform.localScale = Vector3.one;
			mUI = tempObj.GetComponent<QuickLoad>();
			if(mStaticData != null)
			{
				// Picks a random note, so 7 notes give an index from 0 to 6; with no notes
				// mStaticData stays null and no text is set.
				int ran = Random.Range(0, 1000) % mStaticData.Length;
				if(ran < mStaticData.Length)
				{
					mUI.setText(mStaticData[ran].notes);
				}
			}
		}
		
		if(mUI)
		{
			if(ResManager.sIsUseDiskResources)
			{
				mUI.startLoad("sceneLoad");
			}
			else
			{
				// parm[0] is the toScene that startLoad passed through createRes.
				mUI.startLoad((string)parm[0]);
			}
			
		}
	}

	public	void endLoad()
	{
		if(mUI)
		{
			mUI.endLoad();
			mUI = null;
		}
		if(mUIObj)
		{
			Destroy(mUIObj);
			mUIObj = null;
		}
		mIsOpen = false;
	}

	private	void delayEnd()
	{
		if(mUI)
		{
			mUI.endLoad();
			mUI = null;
		}
		if(mUIObj)
		{
			Destroy(mUIObj);
			mUIObj = null;
		}
	}
	
	public void initData()
	{
		TextAsset asset = ResManager.getData("LoadingNotesTemplate");
		
		EEJson notesJson = EEJsonCreator.parse(asset.text);
		int count = notesJson.Count();
		// An empty template leaves mStaticData null, yet the data is still marked loaded so it is
		// not parsed again.
		if(count > 0)
		{
			mStaticData = new QuickLoadData[count];
			for(int i=0; i<count; i++)
			{
				EEJson temp = notesJson.getAt(i);
				mStaticData[i] = new QuickLoadData();
				mStaticData[i].fromJson(temp);
			}
		}
		
		mIsInitData = true;
	}
}
