/*
 * Applies a reward reply. On a successful result it copies stone, gold, practice and point into
 * role.qhs, role.gd, role.xw and role.yb, merges items into BBGoods by id and appends returned
 * heros. It also adds any "boxs" entry through BoxCO.AddBoxCOContent and passes the reply to
 * GameData.SetHeroSoul. Whatever the result, a request sent with "c" 702013 clears
 * DuelSystemInfo.isHaveReward.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetRewardInfo : DataBase
{
    public GetRewardInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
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

            int point = 0;
            if (Json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }

            EEJson eItems = null;
            if (Json.getValue("items", out eItems))
            {
                Goods[] gArr = Goods.GetArray(eItems);
                for (int i = 0; i < gArr.Length; i++)
                {
                    // A held item takes the server's count, while an item not held is added as
                    // returned, with no GetDate call.
                    List<Goods> temp = GameData.BBGoods.FindAll(x => x.id.Equals(gArr[i].id));
                    if (temp.Count > 0)
                    {
                        temp[0].num = gArr[i].num;
                    }
                    else
                    {
                        GameData.BBGoods.Add(gArr[i]);
                    }
                }
            }

            // The copy taken here is written back after the boxes step, so GameData.heros is
            // reassigned on every successful result even when no heros arrive.
            List<HeroObject> hList = new List<HeroObject>(GameData.heros);

            EEJson eHeros = null;
            if (Json.getValue("heros", out eHeros))
            {
                HeroObject[] hArr = HeroObject.GetArray(eHeros);
                for (int i = 0; i < hArr.Length; i++)
                {
                    hArr[i].Copy();
                    hList.Add(hArr[i]);
                }
            }
            EEJson boxs = null;
            if (Json.getValue("boxs", out boxs))
            {
                BoxCO temp = new BoxCO();
                temp.fromJson(boxs);
                BoxCO.AddBoxCOContent(temp);
            }
            GameData.heros = hList.ToArray();
            GameData.SetHeroSoul(Json);
        }

        EEJson c = null;
        // Checked on SendJson, the outgoing request, so it runs even when rs is not 1.
        if (SendJson.getValue("c", out c) && c.getInt() == 702013)
        {
            DuelSystemInfo.isHaveReward = false;
        }
    }
}
