/*
 * Fills the solicit result panel. It splits the message over three labels and lines them up left
 * to right, each label 2 units after the previous one's width. It also sets the win or loss flag.
 * On a win whose data is not from war, it hides the parent's extra and left buttons.
 */
using UnityEngine;

/// <summary>
/// 战斗类型为_Battle_Solicit_时的战斗结果界面
/// </summary>
public class BattleSolicit: BattleBase {

    //是否胜利
    public UISprite mFlagSprite;
    public UILabel2 mBefore;
    public UILabel2 mName;
    public UILabel2 mEnd;

    public override void show(ResultDataBase baseData)
    {
        base.show(baseData);
		
		BattleResultSolicitData tempdata = baseData as BattleResultSolicitData;
		if(tempdata == null)
			return;
		if(tempdata.rs == 1)
		{
            if (tempdata.mLeaderName != null && tempdata.mLeaderName.Length > 0)
            {
                // Layout example: mBefore at x 0 with width 100 puts mName at 102, and a name 40
                // wide puts mEnd at 144.
                mBefore.text = "您已将" + tempdata.mLeaderName + "的门客";
                Vector3 temppos = mBefore.transform.localPosition;
                temppos.x += mBefore.relativeSize.x + 2;

                mName.text = tempdata.mName;
                mName.transform.localPosition = temppos;
                temppos.x += mName.relativeSize.x + 2;

                mEnd.text = "正式收入门下！";
                mEnd.transform.localPosition = temppos;
            }
            else
            {
                // Without a leader name, mBefore and mEnd keep their text; only mEnd is moved to
                // follow the name.
                mName.text = tempdata.mName;
                Vector3 temppos = mName.transform.localPosition;
                temppos.x += mName.relativeSize.x + 2;

                mEnd.transform.localPosition = temppos;
            }

			if(!tempdata.isWar)
			{
				mParentUI.mExtraButton.SetActive(false);
				mParentUI.mLeftButton.SetActive(false);
			}

            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_ZLCG";
            mFlagSprite.MakePixelPerfect();
		}
		else
		{
            if (tempdata.mLeaderName != null && tempdata.mLeaderName.Length > 0)
            {
                mBefore.text = "对方主公";
            }
            else
            {
                mBefore.text = string.Empty;
            }

            // On a loss the name label shows the leader name. An empty mBefore still shifts it by
            // 2 plus the empty label's width.
            Vector3 temppos = mBefore.transform.localPosition;
            temppos.x += mBefore.relativeSize.x + 2;

            mName.text = tempdata.mLeaderName;
            mName.transform.localPosition = temppos;
            temppos.x += mName.relativeSize.x + 2;

            mEnd.text = "实力强过你太多，门客招揽失败！";
            mEnd.transform.localPosition = temppos;

            mFlagSprite.spriteName = "NewUI_v001_battalMainUI_ZLSB";
            mFlagSprite.MakePixelPerfect();
		}
	}
	
}
