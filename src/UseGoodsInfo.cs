/*
 * Applies the reply to using a held item. On a successful result it copies any returned stone,
 * gold, practice, slaveBox, bagBox, morale, sp and energy values into role fields and lowers the
 * used item's count by one. It then adds returned boxes, shows a single reward and raises the UI
 * update flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class UseGoodsInfo : DataBase
{
    private Goods goods;
    public UseGoodsInfo(EEJson data, Goods goods) : base(data) { this.goods = goods; }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            // Each value is copied only when its key is present, so for example "sp" goes to
            // role.tl and "energy" to role.jl.
            int stone = 0;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }

            int gold = 0;
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }

            int practice = 0;
            if (Json.getValue("practice", out practice))
            {
                GameData.role.xw = practice;
            }

            int slaveBox = 0;
            if (Json.getValue("slaveBox", out slaveBox))
            {
                GameData.role.wjsx = slaveBox;
            }

            int bagBox = 0;
            if (Json.getValue("bagBox", out bagBox))
            {
                GameData.role.bbsx = bagBox;
            }

            int morale = 0;
            if (Json.getValue("morale", out morale))
            {
                GameData.role.mo = morale;
            }

            int sp = 0;
            if (Json.getValue("sp", out sp))
            {
                GameData.role.tl = sp;
            }

            int energy = 0;
            if (Json.getValue("energy", out energy))
            {
                GameData.role.jl = energy;
            }

            Goods goo = null;
            // Matching is by baseId, not id, and the last match is kept, so with several stacks of
            // one baseId the last one listed is the one used.
            for (int i = 0; i < GameData.BBGoods.Count; i++)
            {
                if (GameData.BBGoods[i].baseId.Equals(goods.baseId))
                {
                    goo = GameData.BBGoods[i];
                }
            }

            // A count of 2 drops to 1, while a count of 1 removes the entry.
            if (goo.num > 1)
                goo.num--;
            else
                GameData.BBGoods.Remove(goo);

            EEJson boxes = null;
            if (Json.getValue("boxes", out boxes))
            {
                BoxCO[] cs = BoxCO.GetArray(boxes);
                if (cs.Length > 0)
                {
                    foreach (var i in cs)
                        BoxCO.AddBoxCOContent(i);
                    // Only the first box decides the popup: a single hero is shown first,
                    // otherwise a single item, and a box with several rewards shows none.
                    if (cs[0].heros != null && cs[0].heros.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(cs[0].heros[0]);
                    }
                    else if (cs[0].goods != null && cs[0].goods.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(cs[0].goods[0]);
                    }
                }
            }
            GuanKaUIInfo.needUpdateUI = true;
            MainUI.needUpdateUI = true;
            MainUI.updateData = true;
            HeroWantedSystem.needUpdateUI = true;
        }
    }
}
