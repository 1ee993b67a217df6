/*
 * Applies a tower battle reply. On a successful result it copies tower att, def and hp into
 * InfiniteBattleManager and gathers "giveItem", "addStone", "addSoul" and "soulProp" into
 * ZhengXieContentInfo.giveItem. It then adds "towerSoul" to both soul totals, queues "towerProp"
 * entries, records the result and switches to the battle map. A failed result only clears
 * InfiniteBattleManager.isCanBattle.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfiniteBattleInfo : DataBase
{
    public InfiniteBattleInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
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
            EEJson ejg;
            EEJson serverGiveItemData = null;
            // giveItem is created on demand here and in the blocks below, and when "giveItem" is
            // absent it is reset to null, so the later stone, soul and prop keys start a fresh
            // object.
            if (Json.getValue("giveItem", out serverGiveItemData))
            {
                Goods goods = new Goods();
                goods.fromJson(serverGiveItemData);
                if (ZhengXieContentInfo.giveItem == null)
                {
                    ZhengXieContentInfo.giveItem = new InfiniteBattleGiveItem();
                }
                if (goods != null)
                {
                    goods.GetDate();
                    ZhengXieContentInfo.giveItem.RewardGoods.Add(goods);
                    List<Goods> gLists = GameData.BBGoods.FindAll(x => x.id.Equals(goods.id));
                    // The returned count is added to the held entry's count rather than replacing
                    // it, so holding 2 and receiving 3 gives 5.
                    if (gLists.Count > 0)
                        gLists[0].num += goods.num;
                    else
                        GameData.BBGoods.Add(goods);
                }
                // towerSoul is read twice: here into giveItem.battleSoul when a giveItem exists,
                // and again below for the soul totals.
                if (Json.getValue("towerSoul", out ejg))
                {
                    ZhengXieContentInfo.giveItem.battleSoul = ejg.getInt();
                }
            }
            else
            {
                ZhengXieContentInfo.giveItem = null;
            }

            EEJson eqhs;
            if (Json.getValue("addStone", out eqhs))
            {
                if (ZhengXieContentInfo.giveItem == null)
                {
                    ZhengXieContentInfo.giveItem = new InfiniteBattleGiveItem();
                }
                ZhengXieContentInfo.giveItem.stone = eqhs.getInt();
                // role.qhs grows by the returned amount rather than taking it as a new total.
                GameData.role.qhs += ZhengXieContentInfo.giveItem.stone;
            }

            EEJson ehj;
            if (Json.getValue("addSoul", out ehj))
            {
                if (ZhengXieContentInfo.giveItem == null)
                {
                    ZhengXieContentInfo.giveItem = new InfiniteBattleGiveItem();
                }
                ZhengXieContentInfo.giveItem.addSoul = ehj.getInt();
            }

            EEJson eProp;
            if (Json.getValue("soulProp", out eProp))
            {
                if (ZhengXieContentInfo.giveItem == null)
                {
                    ZhengXieContentInfo.giveItem = new InfiniteBattleGiveItem();
                }
                ZhengXieContentInfo.giveItem.soulProp = eProp.getInt();
            }

            //增加魂力，放至奖励提示面板
            if (Json.getValue("towerSoul", out ejg))
            {
                int butt = ejg.getInt();
                // Only positive values are added, so a towerSoul of 5 raises both currBattleHoul
                // and allBattleHoul by 5.
                if (butt > 0)
                {
                    InfiniteBattleManager.currBattleHoul += butt;
                    InfiniteBattleManager.allBattleHoul += butt;
                }
            }

            EEJson ep;
            //送增益道具
            if (Json.getValue("towerProp", out ep))
            {
                string towerProp = ep.getString();
                if (towerProp.Length > 0)
                {
                    string[] strNum = towerProp.Split(',');

                    // Exactly three pieces are read, so towerProp needs at least three
                    // comma-separated values, and any extras are ignored.
                    for (int i = 0; i < 3; i++)
                    {
                        ZhengXieContentInfo.IBProp.Add(new InfiniteBattleProp(strNum[i]));//加载协议道具到道具提示面板
                    }
                }
            }

            // Counted on every successful reply, whether the battle was won or lost.
            InfiniteBattleManager.currBattleCount++;
            ToolManager.CallBackOpenPanel = BtnType.infiniteBattle;
            GameData.warJson = Json;
            BattleResultNormalData sData = new BattleResultNormalData();
            int rs = Json.getInt("result");
            sData.score = GameData.warJson.getInt("score");
            // Any result other than 1 is stored as 0, and isCanBattle is true only when the result
            // was 1.
            sData.rs = rs == 1 ? 1 : 0;
            InfiniteBattleManager.isCanBattle = sData.rs == 1;
            BattleManager.sResultData = sData;
            BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);
        }
        else
        {
            InfiniteBattleManager.isCanBattle = false;
        }
    }
}
