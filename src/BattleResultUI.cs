/*
 * Hosts the battle-result screen and routes one result to its content panel. show picks the role
 * image and hides every entry of mContents. It then activates the entry at index (int)data.type
 * and sets itself as that entry's parent before calling its show, so the entry can use these
 * buttons. The left button restarts the battle and the right button finishes it, possibly through
 * the level-up pop-up. The extra button runs whatever callback the content panel set.
 */
using UnityEngine;

public class BattleResultUI : MonoBehaviour {

	/// <summary>
	/// 战斗结果数据
	/// </summary>
	public ResultDataBase m_BaseData;
	
	/// <summary>
	/// 用于显示的不同战斗结果界面
	/// </summary>
	public BattleBase[] mContents;

    /// <summary>
    /// UI返回战斗界面(如果合理)，重新战斗-按钮
    /// </summary>
    public GameObject mLeftButton;

    /// <summary>
    /// 角色图片
    /// </summary>
    public UITexture mRoleImg;

    /// <summary>
    /// 额外功能按钮
    /// </summary>
    public UISprite mExtraButtonImg;
    public GameObject mExtraButton;

	public delegate void onExtraFunction();

	/// <summary>
	/// Set by content panels, e.g. to BattleResultPlunderData.rePlunder.
	/// </summary>
	public onExtraFunction mExtraCall;

	/// <summary>
	/// 战斗管理器
	/// </summary>
	public BattleManager mBattleManager;

	public void dealWithData(ResultDataBase data)
	{
		m_BaseData = data;
		
		//只显示当前战斗类型的按钮
		int datatype = (int)data.type;
		
		if(datatype < mContents.Length)
		{
			mContents[datatype].gameObject.SetActive(true);
			mContents[datatype].dealWithData(data);
		}
	}

	/// <summary>
	/// 设置战斗结果，并显示
	/// </summary>
	/// <param name="data"></param>
	public void show(ResultDataBase data)
	{
        m_BaseData = data;

        //获取角色
        if (GameData.role != null && GameData.role.xb == 1)//男
        {
            mRoleImg.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_3");
        }
        else //女
        {
            mRoleImg.aynascMainTexture = IconManager.getOtherImg("NewUI_v001_XR_Ren_4");
        }

		//隐藏相关按钮
		for(int i = 0;i < mContents.Length;i++)
		{
			mContents[i].gameObject.SetActive(false);
		}
		
		//只显示当前战斗类型的按钮
		int datatype = (int)data.type;
		
		// A type at or past mContents.Length leaves every content hidden. mParentUI is set first
		// because the content's show uses the parent's buttons.
		if(datatype < mContents.Length)
		{
			mContents[datatype].gameObject.SetActive(true);
			mContents[datatype].mParentUI = this;
            mContents[datatype].show(data);
		}
	}

	/// <summary>
	/// 额外按钮 - 镖局:重新掠夺
	/// </summary>
	public void onExtraButton()
	{
		// Clicks within 0.5 s of the last accepted one are ignored. Invoke finds
		// ResetExecExtraButton by name, so renaming that method stops the reset.
		if(!isExecExtraButton)
			return;

		isExecExtraButton = false;

		if(mExtraCall != null)
		{
			mExtraCall();
		}

		Invoke("ResetExecExtraButton",0.5f);
	}

	bool isExecExtraButton = true;
	public void ResetExecExtraButton()
	{
		isExecExtraButton = true;
	}

    /// <summary>
    /// 按钮操作
    /// 1.点击按钮,直行战斗
    /// 2.关闭当前界面
    /// 		a.切换流程
    /// 		b.场景转换
    /// </summary>
	public void onLeftButton()
	{
		//战斗结束界面消失，重新开始战斗
		if(mBattleManager)
		{
			mBattleManager.reStart();
		}
		
		// The restart happens before the close; mBattleManager may be null.
		BattleResultSystem.getInstance().close(true);
	}

	public void onRightButton()
	{
        // Closes first. While updateHas is false, a pending upgrade in warJson with result 1 opens
        // the level-up pop-up and returns early. On that path onBattleEnd and the extra-data reset
        // are skipped here, and GameOver runs only as the pop-up's close callback.
        BattleResultSystem.getInstance().close(true);

        if (!BattleManager.sResultData.updateHas)
        {
            EEJson aa;
            //武林大会升级显示
            if (GameData.warJson.getValue("upgrade", out aa) && !string.IsNullOrEmpty(aa.getString()))
            {
                RoleUpgradeVO vo = new RoleUpgradeVO();
                vo.fromJson(aa);
                if (vo != null && vo.result == 1)
                {
                    ResultWinUpdateData winData = new ResultWinUpdateData();
                    winData.upGradeVO = vo;

                    BattleResultSystem.getInstance().showLvLUp(winData, mBattleManager ? new BattleResultSystem.onCloseCall(mBattleManager.GameOver) : null);
                    return;
                }
            }
            // Marks the upgrade check as done, so later calls skip it.
            BattleManager.sResultData.updateHas = true;

        }

        //完成
        BattleManager.sResultData.onBattleEnd();

        //战斗管理器可能不存在
        if (mBattleManager)
        {
            mBattleManager.GameOver();
        }

        BattleManager.sBattleExtraData = null;
	}
}
