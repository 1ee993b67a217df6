/*
 * Shows the level-up reward panel and writes the level-up into GameData.role. show compares the
 * experience rows for the old and new level to decide whether the role-count, gold and unlock
 * sections appear, and centres the three-part unlock text. It then copies the new level,
 * experience, stamina, slots and currency into GameData.role. Most goto handlers drop the panel to
 * layer 0 and open another screen through ToolManager. gotoCity and closePanel destroy the panel
 * instead, and closePanel first runs mOnCloseCall, which BattleResultSystem assigns right after
 * show.
 */
using UnityEngine;


public class BattleLevelUp : MonoBehaviour {

	public RoleUpgradeVO mVo;

	public UISprite mCurRoleNumber;
	public UISprite mDestRoleNumber;
	public UILabel2 mGold;
	public UILabel2 mUnLockModle;
	public UILabel2 mUnLockBefor;
	public UILabel2 mUnLockEnd;
	public GameObject mRolesObj;
	public GameObject mGoldObj;
	public GameObject mUnlockObj;

	public GameObject mLeftButton;
	public GameObject mRightButton;
	
	public UISprite mLeftButtonTex;
	public UIButtonMessage mLeftButtonMessage;

	public BattleResultSystem.onCloseCall mOnCloseCall;

	/// <summary>
	/// Method names matching the goto handlers below, in the same order.
	/// </summary>
	private string[] mCommand = new string[10];
	void Start()
	{
		mCommand[0] = "gotoEquipStrengthen";
		mCommand[1] = "gotoRoleLevelUp";
		mCommand[2] = "gotoRoleRelive";
		mCommand[3] = "gotoEquip";
		mCommand[4] = "gotoFormation";
		mCommand[5] = "gotoCity";
		mCommand[6] = "gotoShop";
		mCommand[7] = "gotoCompleteGames";
		mCommand[8] = "gotoSkillTower";
		mCommand[9] = "gotoGate";
	}

	/// <summary>
	/// 显示升级界面
	/// </summary>
	/// <param name="vo1">Vo1.</param>
	public void show(RoleUpgradeVO vo1)
	{
		if(vo1 != null)
		{
			// show is called right after Instantiate, before Unity runs Start, so the table is
			// filled here as well.
			mCommand[0] = "gotoEquipStrengthen";
			mCommand[1] = "gotoRoleLevelUp";
			mCommand[2] = "gotoRoleRelive";
			mCommand[3] = "gotoEquip";
			mCommand[4] = "gotoFormation";
			mCommand[5] = "gotoCity";
			mCommand[6] = "gotoShop";
			mCommand[7] = "gotoCompleteGames";
			mCommand[8] = "gotoSkillTower";
			mCommand[9] = "gotoGate";

			mVo = vo1;

			//门派
			GameData.role.AddOpenBuild(mVo.ogf);

			// Rows for the old level lv and the new level nlv, both read from the table under key
			// 101.
			ExpData ed = GameData.expData[101][mVo.lv];
			ExpData ed2 = GameData.expData[101][mVo.nlv];

			// The role-count section appears only when the new level changes the position count
			// and that count is nonzero.
			if(ed.posNum == ed2.posNum||ed2.posNum == 0)
			{
				mRolesObj.SetActive(false);
			}else{
				mRolesObj.SetActive(true);
				// Counts open slots before owz is updated further down, so this is the count from
				// before the level-up; e.g. owz {1,1,0,0} gives 2.
				int poses = 0;
				for(int i=0;i<GameData.role.owz.Length;i++)
				{
					if(GameData.role.owz[i] > 0)
						poses ++;
				}
				mCurRoleNumber.spriteName = poses.ToString();
				mDestRoleNumber.spriteName = ed2.posNum.ToString();
			}
			if(ed2.exp_reward_givepoint == 0)
			{
				mGoldObj.SetActive(false);
			}else{
                mGoldObj.SetActive(true);
                mGold.text = ed2.exp_reward_givepoint.ToString();				
			}
			// note holds three parts split by '|': text before, the unlocked name, and text after.
			// With fewer than two separators the section is still shown, but its labels keep their
			// old text.
			if(ed2.note.Length == 0)
			{
				mUnlockObj.SetActive(false);
			}else{
				mUnlockObj.SetActive(true);
				string tempstr = string.Empty;
				int length_1 = -1;
				length_1 = ed2.note.IndexOf('|');
				if(length_1!=-1)
				{
					tempstr = ed2.note.Substring(0,length_1);
					string tempstr2 = ed2.note.Substring(length_1+1);
					length_1 = tempstr2.IndexOf('|');
					if(length_1!=-1)
					{
						string tempstr3 = tempstr2.Substring(0,length_1);
						string tempstr4 = tempstr2.Substring(length_1+1);
						
						int num = tempstr3.Length;
						int num1 = tempstr.Length;
						int num2 = tempstr4.Length;
						// beginX1 becomes the total width of the three labels, and the row starts
						// at minus half of it. Example: widths 40 (before), 30 (name) and 50
						// (after) give a total of 120 and a start of -60, so the labels land at x
						// -58, -18 and 14.
						float beginX1 = 0;
						
						mUnLockModle.text = tempstr3;
						beginX1 += mUnLockModle.relativeSize.x;
						mUnLockBefor.text = tempstr;
						beginX1 += mUnLockBefor.relativeSize.x;
						mUnLockEnd.text = tempstr4;
						beginX1 += mUnLockEnd.relativeSize.x;
						
						float beginX2 = - beginX1 /2;
						
						Vector3 poss = mUnLockBefor.gameObject.transform.localPosition;
						poss.x = beginX2+2;
						mUnLockBefor.gameObject.transform.localPosition = poss;
						poss = mUnLockModle.gameObject.transform.localPosition;
						poss.x = beginX2+2+mUnLockBefor.relativeSize.x;
						mUnLockModle.gameObject.transform.localPosition = poss;
						poss = mUnLockEnd.gameObject.transform.localPosition;
						poss.x = beginX2+2+mUnLockBefor.relativeSize.x+2+mUnLockModle.relativeSize.x;
						mUnLockEnd.gameObject.transform.localPosition = poss;
					}
				}
			}

			mLeftButton.SetActive(false);
			mRightButton.transform.localPosition = new Vector3(0,mRightButton.transform.localPosition.y,mRightButton.transform.localPosition.z);

			// The values shown above were computed from the old state; from here GameData.role
			// takes the post-upgrade values from mVo.
			GameData.role.lv = mVo.nlv;
			GameData.role.exp = mVo.jy;
			GameData.role.fexp = mVo.jysx;
			GameData.role.sz = mVo.nwz;
			GameData.role.jlsx = mVo.njl;
			GameData.role.tl = mVo.ntl;
			GameData.role.tlsx = mVo.ntl;
			// Each entry is a 1-based slot number to mark open; e.g. {1,3} sets owz[0] and owz[2]
			// to 1. A 0 or an out-of-range entry throws.
			for(int i = 0; i < mVo.owz.Length; i ++)
			{
				GameData.role.owz[mVo.owz[i]-1] = 1;
			}

            //招式库境界上升带动的鸿宝点增加
            if (HeroLotterySystem.rolePoint != 0)
            {
                GameData.role.yb = HeroLotterySystem.rolePoint;
                HeroLotterySystem.rolePoint = 0;
                GuanKaUIInfo.needUpdateUI = true;
            }
            else
            {
                GameData.role.yb = vo1.yb;
            }
		}
	}
	
	/// <summary>
	/// 返回
	/// </summary>
	public void goBack()
	{
		
	}
	
	/// <summary>
	/// Always reports the animation as finished.
	/// </summary>
	public bool isAnimateEnd()
	{
		return true;
	}
	
	/// <summary>
	/// GetComponentsInChildren includes this object itself, and without includeInactive it skips
	/// inactive children, so those keep their layer.
	/// </summary>
	public void changeLayerTo(int layer)
	{
		gameObject.layer = layer;
		Transform[] ts = gameObject.GetComponentsInChildren<Transform>();
		for(int i = 0; i < ts.Length; i ++)
		{
			ts[i].gameObject.layer = layer;
		}
	}

	/// <summary>
	/// 进入强化
	/// </summary>
	public void gotoEquipStrengthen()
	{
		// Each handler like this drops the panel to layer 0 and opens its screen. If
		// ToolManager.prefabPanel exists afterwards, it is placed at (0,0,-30).
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.strengthen);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}
	
	/// <summary>
	/// 弟子培养
	/// </summary>
	public void gotoRoleLevelUp()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.CG);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}
	
	/// <summary>
	/// 弟子转生
	/// </summary>
	public void gotoRoleRelive()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.Rebirth);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 装备进阶
	/// </summary>
	public void gotoEquip()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.equip);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 上阵编辑
	/// </summary>
	public void gotoFormation()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.JoinFight);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 前往山庄
	/// </summary>
	public void gotoCity()
	{
		// Destroy only takes effect at the end of the frame, so ToShanZhuang still runs from this
		// object.
		Destroy(this.gameObject);
		ToolManager.ToShanZhuang();
	}

	/// <summary>
	/// 前往商城
	/// </summary>
	public void gotoShop()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.pay);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 挂机修炼/完成副本
	/// </summary>
	public void gotoCompleteGames()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.pve);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	public void gotoSkillTower()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.books);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 挑战镖局/天下第一
	/// </summary>
	public void gotoGate()
	{
		changeLayerTo(0);
		ToolManager.OpenPrefabUI(BtnType.challenger);
		if(ToolManager.prefabPanel)
		{
			ToolManager.prefabPanel.transform.localPosition = new Vector3(0,0,-30);
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void closePanel()
	{
		// The callback runs before the panel is destroyed; with no callback the panel just closes.
		if(mOnCloseCall != null)
		{
			mOnCloseCall();
		}
		Destroy(this.gameObject);
	}
}
