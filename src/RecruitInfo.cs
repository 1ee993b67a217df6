/*
 * Handles a recruit battle reply. Energy and experience are applied even when the result is false.
 * On success, a solicit battle result is built from mName and mMasterName. These fields are read
 * here but never set in this class. Then either the battle scene is entered or the result panel
 * opens directly.
 */
using UnityEngine;


//招募成功
public class RecruitInfo : DataBase {
    public string mName;
    public string mMasterName;

  public RecruitInfo(EEJson data) : base(data){
	}
    public override void SetData()
    {

        int energy; //失败时也返回此属性
        if (Json.getValue("energy", out energy))
        {
            GameData.role.UseJinLi(energy);
        }
        int addExp;//返回主角验经验
        if (Json.getValue("addExp", out addExp))
        {
            // Experience is added to the current value, unlike the currency totals other replies
            // overwrite.
            GameData.role.exp += addExp;
        }
        if (IsResultTrue())
        {
            BattleResultSolicitData tempGuanRest = new BattleResultSolicitData();
            tempGuanRest.type = BattleType._Battle_Solicit_;
            tempGuanRest.sex = GameData.role.xb;
            tempGuanRest.mName = mName;
            tempGuanRest.mLeaderName = mMasterName;  
            tempGuanRest.isWar = true;
            
            BattleManager.sResultData = tempGuanRest;
            int result = Json.getInt("result");
            // A non-zero result means a fight was played, and only 1 counts as a win. Zero skips
            // the fight: it is shown at once as a win with isWar set to false.
            if (result != 0)
            {
                GameData.warJson = Json;
                int temp;
                if(Json.getValue("score",out temp))
                {
                    tempGuanRest.score = temp;
                }                
                tempGuanRest.rs = result == 1 ? 1 : 0;
                if (tempGuanRest.rs == 1)
                {
                    ToolManager.CallBackOpenPanel = BtnType.menKe;
                }
                BattleResultSystem.getInstance().close(true);                
                BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);  
            }
            else
            {
                tempGuanRest.rs = 1;
                tempGuanRest.isWar = false;
                BattleResultSystem.getInstance().open(tempGuanRest);
                // Only on this branch is the retainer panel always queued to reopen; after a
                // played fight, that happens only on a win.
                ToolManager.CallBackOpenPanel = BtnType.menKe;
            }
        }
    }
}
