/*
 * Applies a duel reply. Morale, winTimes, roundWin, ftTokens and maxWinTimes are copied into
 * GameData.role whatever the result. On a successful result it builds a BattleResultDuelData from
 * the reply, picks a matching FightRewardInfo, sets the duel flags, records the current scene as
 * the return point and switches to the battle map. DuelManager.isWin is true only when "result" is
 * 1.
 */
using UnityEngine;

public class DuelInfo : DataBase
{
    public DuelInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        int morale = 0;
        if (Json.getValue("morale", out morale))
        {
            GameData.role.mo = morale;
        }

        int winTimes = 0;
        if (Json.getValue("winTimes", out winTimes))
        {
            GameData.role.winTimes = winTimes;
        }

        int roundWin = 0;
        if (Json.getValue("roundWin", out roundWin))
        {
            GameData.role.roundWin = roundWin;
        }

        // Assigned without a presence check, unlike the neighbouring fields.
        GameData.role.ftTokens = ToolManager.GetIntArray(Json, "ftTokens");

        int maxWinTimes = 0;
        if (Json.getValue("maxWinTimes", out maxWinTimes))
        {
            GameData.role.maxWinTimes = maxWinTimes;
        }

        if (IsResultTrue())
        {
            int rs;
            Json.getValue("result", out rs);
            int battleType = 0;//0平手 1胜利 2完胜
            DuelManager.isWin = rs == 1;
            if (rs == 1)
            {
                // A win counts as type 2 only with roundWin 0 and a positive multiple of 3 in
                // maxWinTimes, both taken from the locals read above: 6 gives 2, 4 gives 1, and 0
                // gives 1 since 0/3 is not above 0.
                if (roundWin == 0 && maxWinTimes % 3 == 0 && maxWinTimes / 3 > 0)
                {
                    battleType = 2;
                }
                else
                {
                    battleType = 1;
                }
            }
            else
            {
                battleType = 0;
            }
            
            DuelManager.isResult = true;
            NavPanelBase.NavLevel[0] = 1;

            GameData.warJson = Json;

            BattleResultDuelData sData = new BattleResultDuelData();

            EEJson data = EEJsonCreator.createJson();
            data.setValue("c", 702007);

            sData.sendJson = data;

            sData.battleType = battleType;
            sData.winCount = GameData.role.maxWinTimes;
            sData.rs = rs;
            FightRewardInfo info = null;

            // Takes the first reward entry of type 0 whose winTimes equals role.maxWinTimes, and
            // frInfo stays null when none matches.
            for (int i = 0; i < GameData.fightRewardInfoData.Count; i++)
            {
                if (GameData.fightRewardInfoData[i].winTimes == GameData.role.maxWinTimes && GameData.fightRewardInfoData[i].type == 0)
                {
                    info = GameData.fightRewardInfoData[i];
                    break;
                }
            }

            sData.frInfo = info;

            Json.getValue("nowScore", out sData.integral);
            Json.getValue("score", out sData.score);


            BattleManager.sResultData = sData;
            CensorshipSet.isAttack = true;
            // The scene name is saved before the switch, and the battle map's name comes from the
            // current scene's battleScene.
            GameData.warToScene = SceneManager.curScene.sceneName;
            DuelSystemInfo.isDuel = true;
            ToolManager.CallBackOpenPanel = BtnType.duelSelect;
            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
        }
    }
}
