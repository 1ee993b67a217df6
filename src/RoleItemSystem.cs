/*
 * Lazily creates one shared controller for the top-left role bar and registers it for ticks on
 * first use. onOpen shows the bar, loading its prefab asynchronously the first time, and creteUI
 * places the prefab on the target layer. The mode set through setShowBut is kept in mShowValue, so
 * a mode set before loading finishes is still applied. obj holds whichever screen last registered
 * itself for the bar's scene button.
 */
using UnityEngine;

public class RoleItemSystem : UIInterface
{

	private static RoleItemSystem mInstance = null;

	private string mShowValue = null;
	private RoleItemUI mUI = null;
	public object obj;
	public static RoleItemSystem getInstance ()
	{
		if (mInstance == null) {
			mInstance = new RoleItemSystem ();
			EEUIRoot.addTicksCall (mInstance);
		}
		
		return mInstance;
	}

	public bool canUpData = false;
	public override bool onOpen ()
	{
        // Opening an already open bar does nothing. A closed bar that still has its UI is simply
        // reactivated instead of reloaded.
        if (getIsOpen() == false)
        {
            this.mIsOpen = true;
            if (this.mUI != null)
            {
                this.mUI.gameObject.SetActive(true);
            }
            else
            {
                if (EEUIRoot.sInstance != null)
                {
                    UILayerRoot layerRoot = EEUIRoot.getLayer(0);
                    ResManager.createRes("WXQY/assets/ui/MainUI_LeftTop.ui", "MainUI_LeftTop", "GUI/RoleItemTop/prefab/MainUI_LeftTop", creteUI);
                }
            }
        }
        return true;
	}

    private void creteUI(UnityEngine.Object resObj, params object[] parm)
    {
        UnityEngine.Object prefab = resObj;
        UILayerRoot layerRoot = EEUIRoot.getLayer(mDestUILayer);
        // The target layer is read once and reset to 0, so a later load goes to layer 0 unless it
        // is set again.
        mDestUILayer = 0;
        if (layerRoot == null)
        {
            return;
        }
        if (prefab)
        {
            GameObject uiRoot = UnityEngine.Object.Instantiate(prefab) as GameObject;
            if (uiRoot)
            {
                uiRoot.transform.parent = layerRoot.transform;
                uiRoot.transform.localPosition = new Vector3(0, 285f, 50);
                uiRoot.transform.localScale = new Vector3(1f, 1f, 1f);
                uiRoot.transform.localRotation = Quaternion.identity;

                uiRoot.transform.localScale = Vector3.one;

                this.mUI = uiRoot.GetComponent<RoleItemUI>();
                mUI.show();
                mUI.setEnum(mShowValue);
            }
        }
    }

	public override void onClose (bool isRelease)
	{
		WaitingLoad.closeShow ();
		if (mUI) {
            // A release destroys the instance and frees the prefab resource, so the next open
            // reloads it; otherwise the bar is only hidden.
            if (isRelease)
            {
                GameObject.DestroyImmediate(mUI.gameObject, true);
                DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/MainUI_LeftTop.ui");
                mUI = null;
            }
            else
            {
                mUI.gameObject.SetActive(false);
            }
		}
	}

	public string setShowBut {
		set {
			mShowValue = value;
			if (mUI) {
				mUI.setEnum(value);
			}
		}
	}

	/// <summary>
	/// The refresh runs now only when the UI exists. Otherwise canUpData stays true, and creteUI
	/// draws the bar itself once it loads.
	/// </summary>
	public bool updata {
		set {
			canUpData = value;
			if (canUpData == true && mUI) {
				mUI.show();
				canUpData = false;
			}
		}
	}
}
