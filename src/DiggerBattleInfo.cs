/*
 * Handles the server reply to a 503003 fight-or-flee request. When the result is true and
 * battleInfo is present, it builds a BattleResultNormalData from the reply, including any box and
 * box1 rewards. It stores that data for BattleManager, records the scene to return to and the
 * digger panel to reopen, then switches to the current scene's battle map.
 */
using UnityEngine;

public class DiggerBattleInfo : DataBase {

    public DiggerBattleInfo(EEJson data)
        : base(data)
    {
       
    }
    public override void SetData()
    {
        if (IsResultTrue()&&Json.hasKey("battleInfo"))
        {
            GameData.warJson = Json;
            BattleResultNormalData data = new BattleResultNormalData();
            EEJson tempOj = null;
            if(Json.getValue("box",out tempOj))
            {
                data.box = new BoxCO();
                data.box.fromJson(tempOj);
            }
            if (Json.getValue("box1", out tempOj))
            {
                data.box1 = new BoxCO();
                data.box1.fromJson(tempOj);
            }
            int rs = Json.getInt("result");
            data.sex = GameData.role.xb;
            // Only a result of exactly 1 counts as a win (rs 1); every other value becomes 0.
            data.rs = rs == 1 ? 1 : 0;
            data.type = BattleType._Battle_Normal_;
            data.score = Json.getInt("score");
            data.dealWithData();
            BattleManager.sResultData = data;
            GameData.warToScene = SceneManager.curScene.sceneName;
            ToolManager.CallBackOpenPanel = BtnType.digger;
            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
            CameraLook.isResetNameUI = true;

        }
    }
}
