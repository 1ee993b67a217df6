/*
 * Holds a duel battle's result. The constructor tags it with the duel type, and ending the battle
 * sends a reward request built from sendJson.
 */
using UnityEngine;
public class BattleResultDuelData : ResultDataBase{

    public int battleType; //0:升级;1:保级;2:掉级
    public int integral;
    public int appraise;// 点评
    public FightRewardInfo frInfo;

    public int winCount;
    public EEJson sendJson;

    public BattleResultDuelData()
    {
        type = BattleType._Battle_Duel_;
    }

    public override void dealWithData()
    {

    }

    public override void onBattleEnd()
    {
        LoadDataBase.loadDataBase.SendData(new GetRewardInfo(sendJson));
    }
}
