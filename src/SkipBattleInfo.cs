/*
 * On a successful result, adds "addStone" to role.qhs, copies the tower soul totals and tower att,
 * def and hp into InfiniteBattleManager, then sets MainUI.updateData.
 */
using UnityEngine;

public class SkipBattleInfo : DataBase
{
    /// <summary>
    /// Holds the last "addStone" value read, which is also added to role.qhs.
    /// </summary>
    public int stone;
    public SkipBattleInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            Json.getValue("addStone", out stone);
            GameData.role.qhs += stone;
            int towerSoul;
            if (Json.getValue("towerSoul", out towerSoul))
            {
                // Here towerSoul and soul replace the totals outright, while the tower battle
                // reply adds to them.
                InfiniteBattleManager.allBattleHoul = towerSoul;
            }

            int soul;
            if (Json.getValue("soul", out soul))
            {
                InfiniteBattleManager.currBattleHoul = soul;
            }

            int att;
            if (Json.getValue("towerAtt", out att))
            {
                InfiniteBattleManager.att = att;
            }

            int def;
            if (Json.getValue("towerDef", out def))
            {
                InfiniteBattleManager.def = def;
            }

            int hp;
            if (Json.getValue("towerHp", out hp))
            {
                InfiniteBattleManager.hp = hp;
            }
            MainUI.updateData = true;
        }
    }
}
