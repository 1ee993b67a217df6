/*
 * Carries a solicit battle result: the rs code, the résumé names and a war flag; dealWithData
 * changes nothing.
 */
using UnityEngine;
public class BattleResultSolicitData : ResultDataBase
{
    public int rs;

    public string mName;            //这个接口只混上级和下级提交时，下级才有
    public string mLeaderName;      //这个接口只在上级和下级提交时，下级才有
    public bool isWar;
    
    public BattleResultSolicitData()
    {
        type = BattleType._Battle_Solicit_;
    }

    public override void dealWithData()
    {
       
    }
}
