/*
 * Shows a BattleResultKicksData result: after the base stars, rs 1 fills the win panel and both
 * flags, otherwise the lose panel, each with exp and stone gains. On a win with isMine false it
 * also turns on the parent result UI's extra button and hands it the data's callSolicit callback.
 */
using UnityEngine;

public class BattleKicks : BattleBase {


    public GameObject mWinObj;
    public GameObject mLoseObj;

    // Win
    public UISprite mFlagSprite;      // 成功指示
    public UISprite mMiniFlagSprite;

    public UILabel2 m_win_AddExp;
    public UILabel2 m_win_AddStone;
    public UILabel2 m_lose_AddExp;
    public UILabel2 m_lose_Stone;

    public GameObject mItemObj;


    public UILabel2 mItemName;


    public UILabel2 mLabelInfo;


	public override void show(ResultDataBase baseData)
	{
		base.show(baseData);
		 
		BattleResultKicksData data = baseData as BattleResultKicksData;
        if (data == null)
        {
            return;
        }

        // Any rs other than 1 counts as a loss.
        if (data.rs == 1)
        {
            mWinObj.SetActive(true);
            m_win_AddExp.text = "+" + data.exp.ToString();
            m_win_AddStone.text = data.stone.ToString();


            // The item object is switched on only when goods is present; otherwise it keeps the
            // state the prefab gave it.
            if (data.goods != null)
            {
                mItemObj.SetActive(true);

                mItemName.text = data.goods.name;
            }

            // A null or empty leader name selects the second message; both messages are built from
            // mName.
            if (data.mLeaderName != null && data.mLeaderName.Length > 0)
            {
                mLabelInfo.text = data.mName + "玩家现在是" + data.mLeaderName + "的门客，打败他的主公后，您可将其招入麾下！";
            }
            else
            {
                mLabelInfo.text = data.mName + "玩家现在是自由身了，您可将其立即招入麾下！";
            }

            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_TGCG";
            mFlagSprite.MakePixelPerfect();
            mMiniFlagSprite.spriteName = "NewUI_v001_CJG_Sheng";


            if (data.isMine == false)
            {
                mParentUI.mExtraButton.SetActive(true);
                mParentUI.mExtraButtonImg.spriteName = "NewUI_v001_battalMainUI_ZLMK";
                mParentUI.mExtraCall = data.callSolicit;
            }
            else
            {
                // With isMine true the info text set above is replaced and no extra button is
                // shown.
                mLabelInfo.text = "您太坏了，又调戏了自己的门客！";
            }
        }
        else
        {
            mLoseObj.SetActive(true);
            m_lose_AddExp.text = "+" + data.exp.ToString();
            m_lose_Stone.text = data.stone.ToString();
            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_TGSB2";
            mMiniFlagSprite.spriteName = "NewUI_v001_CJG_Bai";
            mFlagSprite.MakePixelPerfect();
        }



	}
}
