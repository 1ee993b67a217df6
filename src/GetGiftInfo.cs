/*
 * Claims the gift whose id is held. On a successful result it copies gold, point, vip and vipPoint
 * into the role, merges returned items into GameData.BBGoods by id and appends returned heros to
 * GameData.heros. It also marks the gift as 2 in InitGift.giftTypes, adds the id to role.sysRws
 * and raises the update flags of several panels.
 */
using System.Collections.Generic;
using UnityEngine;
public class GetGiftInfo : DataBase
{
    private string id;

    public GetGiftInfo(EEJson data, string id) : base(data) { this.id = id; }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            int gold = 0;
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }

            int point = 0;
            if (Json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }

            GuanKaUIInfo.needUpdateUI = true;
            MainUI.needUpdateUI = true;

            EEJson eItems = null;
            if (Json.getValue("items", out eItems))
            {
                Goods[] gArr = Goods.GetArray(eItems);
                for (int i = 0; i < gArr.Length; i++)
                {
                    // A held item takes the server's count, while a new item has GetDate called
                    // before it is added to BBGoods.
                    List<Goods> temp = GameData.BBGoods.FindAll(x => x.id.Equals(gArr[i].id));
                    if (temp.Count > 0)
                    {
                        temp[0].num = gArr[i].num;
                    }
                    else
                    {
                        gArr[i].GetDate();
                        GameData.BBGoods.Add(gArr[i]);
                    }
                }
            }

            EEJson eHeros = null;
            if (Json.getValue("heros", out eHeros))
            {
                HeroObject[] hArr = HeroObject.GetArray(eHeros);
                foreach (var h in hArr)
                {
                    h.Copy();
                }
                // The array is rebuilt through a list because arrays cannot grow, and the returned
                // heros go after the existing ones.
                List<HeroObject> hList = new List<HeroObject>(GameData.heros);
                hList.AddRange(hArr);
                GameData.heros = hList.ToArray();
            }

            int vip;
            if (Json.getValue("vip", out vip)) GameData.role.vip = vip;
            int vipPoint;
            if (Json.getValue("vipPoint", out vipPoint)) GameData.role.vipPoint = vipPoint;
            // The indexer set adds the id when it is not already a key.
            InitGift.giftTypes[id] = 2;
            MainUI.updateData = true;
            GameData.SetHeroSoul(Json);
            PresentManager.needUpdate = true;

            List<string> sysRws = new List<string>(GameData.role.sysRws);
            sysRws.Add(id);
            GameData.role.sysRws = sysRws.ToArray();
        }
    }
}
