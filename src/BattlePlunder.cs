/*
 * Fills the plunder result panel. The exp gain is always shown, and rs together with goods selects
 * one of three outcomes. A win with goods shows the success text with the item name placed right
 * after it. A win without goods, and any loss, show their own text and enable the parent's extra
 * button, wired to tempdata.rePlunder.
 */
using UnityEngine;

/// <summary>
/// 战斗类型为_Battle_Plunder_（大同门会）时的战斗结果界面
/// </summary>
public class BattlePlunder : BattleBase {

	/// <summary>
	/// 【战斗结果】镖局收益+经验+时间
	/// </summary>
	public UILabel2 m_p_AddExp;

    //是否胜利
    public UISprite mFlagSprite;

    public UISprite mMiniFlagSprite; //小胜利
    public UILabel2 mNoteInfo;
    public UILabel2 mItemName;

    public override void show(ResultDataBase baseData)
    {
        base.show(baseData);
		
        BattleResultPlunderData tempdata = baseData as BattleResultPlunderData;
		if(tempdata == null)
			return;

        m_p_AddExp.text = "+" + tempdata.exp.ToString();

        if (tempdata.rs == 1)
        {
            // rs 1 with null goods is a win in which nothing was taken.
            if (tempdata.goods == null)  //掠夺失败
            {
                mFlagSprite.spriteName = "NewUI_v001_battalMainUI_LDSB";
                mFlagSprite.MakePixelPerfect();

                mMiniFlagSprite.spriteName = "NewUI_v001_CJ_T";
                mNoteInfo.text = "对手溃败，竟然带着残片逃跑了！";
                mParentUI.mExtraButton.SetActive(true);
                mParentUI.mExtraButtonImg.spriteName = "NewUI_v001_battalMainUI_ZZYC";
                mParentUI.mExtraCall = tempdata.rePlunder;
            }
            else //掠夺成功
            {
                mFlagSprite.spriteName = "NewUI_v001_battalMainUI_LDCG";
                mFlagSprite.MakePixelPerfect();

                mMiniFlagSprite.spriteName = "NewUI_v001_CJG_Sheng";
                mNoteInfo.text = "本门大获全胜。成功掠夺";
                // x where the note text ends; e.g. a note at x 10 with width 200 puts the item
                // name at 210.
                float pox = mNoteInfo.transform.localPosition.x + mNoteInfo.relativeSize.x;

                mItemName.gameObject.SetActive(true);
                mItemName.text = string.Format("[{0}]",tempdata.goods.name);
                Vector3 temppos = mItemName.transform.localPosition;
                temppos.x = pox;
                mItemName.transform.localPosition = temppos;
            }
        }
        else //敌方胜利
        {
            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_LDSB";
            mFlagSprite.MakePixelPerfect();

            mMiniFlagSprite.spriteName = "NewUI_v001_CJG_Bai";
            mNoteInfo.text = "对手早有防备，本门不幸失手了！";
            mParentUI.mExtraButton.SetActive(true);
            mParentUI.mExtraButtonImg.spriteName = "NewUI_v001_battalMainUI_BFZZ";
            mParentUI.mExtraCall = tempdata.rePlunder;
        }
	}
}
