/*
 * Owns the battle-result UI through one shared instance. open closes any result UI already shown,
 * then loads the result prefab asynchronously. creteUI receives the data and the scene's
 * BattleManager, instantiates the UI on the destination layer and calls BattleResultUI.show.
 * showLvLUp loads the level-up pop-up the same way and hands it the upgrade data and a close
 * callback. onClose destroys the current UI and releases its resource.
 */
using UnityEngine;
/// <summary>
/// 【战斗结果】系统
/// </summary>
public class BattleResultSystem : UIInterface {

	/// <summary>
	/// 实例
	/// </summary>
	private static BattleResultSystem mInstance;
    /// <summary>
    /// Run by BattleLevelUp.closePanel before that panel destroys itself.
    /// </summary>
    public delegate void onCloseCall();

	/// <summary>
	/// 获取单例
	/// </summary>
	/// <returns></returns>
	public static BattleResultSystem getInstance()
	{
		// Created with new on first use; later calls return the same object.
		if(mInstance == null)
		{
			mInstance = new BattleResultSystem();
		}
		return mInstance;
	}

	/// <summary>
	/// 当前使用战斗结果【UI】对象
	/// </summary>
	private BattleResultUI mUI;

    public void showLvLUp(ResultWinUpdateData data, onCloseCall call)
    {
        ResManager.createRes("WXQY/assets/ui/PopPanel.ui", "MenPaiLvLUp", "GUI/PopPanel/prefab/MenPaiLvLUp",
            new onCreateOK(createShowLvLup), data.upGradeVO, call);
    }

    /// <summary>
    /// parm holds [0] the RoleUpgradeVO and [1] the close callback, in the order showLvLUp passed
    /// them. The pop-up goes on layer 8 at z -40, and nothing is created when that layer is
    /// missing.
    /// </summary>
    void createShowLvLup(Object resObj,params object[] parm)
    {
		UILayerRoot layer = EEUIRoot.getLayer(8);
		if(layer == null)
			return;
        if (resObj)
        {
            GameObject temp = Instantiate(resObj) as GameObject;
            if (temp)
            {
				temp.transform.parent = layer.transform;
                temp.transform.localPosition = new Vector3(0,0,-40);
				temp.transform.localRotation = Quaternion.identity;
				temp.transform.localScale = Vector3.one;

                BattleLevelUp ucs = temp.GetComponent<BattleLevelUp>();
                if (ucs != null)
                {
                    ucs.show((RoleUpgradeVO)parm[0]);
                    ucs.mOnCloseCall = (onCloseCall)parm[1];
                }
            }
        }
    }

    public override void onClose(bool isRelease)
    {
        if (mUI != null)
        {
            // mUI is set to null, so a second close does nothing.
            DestroyImmediate(mUI.gameObject, true);
            DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/BattleResult.ui");
            mUI = null;
        }
    }

    public void open(ResultDataBase data)
    {
        // Looked up before any close, and this is the manager that creteUI receives.
        BattleManager mgr = FindObjectOfType(typeof(BattleManager)) as BattleManager;

        if (getIsOpen())
            close(true);

		open();

		ResManager.createRes("WXQY/assets/ui/BattleResult.ui", "uiRoot", "GUI/BattleResult/prefab/uiRoot",new onCreateOK(creteUI),data,mgr);

		switch(BattleManager.sBattleType)
		{
		case BattleType._Battle_Normal_:
			break;
		case BattleType._Battle_Plunder_:
			break;
		case BattleType._Battle_Kicks_:
			break;
		case BattleType._Battle_Solicit_:
			break;
		default:
			break;
		}
    }

    void creteUI(Object resObj, params object[] parm)
    {
        // mDestUILayer is reset to 0 before the null check, so it applies to this load only, even
        // when the layer is missing.
        UILayerRoot layer = EEUIRoot.getLayer(mDestUILayer);
        mDestUILayer = 0;
        if (layer == null)
            return;
        if (resObj)
        {
            GameObject temp = Instantiate(resObj) as GameObject;
            if (temp)
            {
                temp.transform.parent = layer.transform;
                temp.transform.localPosition = new Vector3(0, 0, 0);
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;
                mUI = temp.GetComponent<BattleResultUI>();
                if (mUI != null)
                {
                    // parm follows the order used in open: [0] data, [1] manager. A null manager
                    // leaves mBattleManager unset.
                    BattleManager mgr = (BattleManager)parm[1];
                    if (mgr != null)
                    {
                        mUI.mBattleManager = mgr;
                    }

                    ResultDataBase data = (ResultDataBase)parm[0];
                    mUI.show(data);
                }
            }
        }
    }
}
