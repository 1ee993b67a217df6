/*
 * On a successful result, replaces the washed SSGoods entry with the returned "item" and syncs the
 * consumed "delItems" in BBGoods. It then copies the returned hero onto its match, ties the new
 * item to that hero and sets role.qhs from "stone".
 */
using System.Collections.Generic;
using UnityEngine;

public class WashInfo : DataBase
{
    public Goods goods, goods1;

    public WashInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            EEJson eGoods = null;
            if (Json.getValue("item", out eGoods))
            {
                goods1 = new Goods();
                goods1.fromJson(eGoods);
                goods1.GetDate();
                // The old entry is kept in goods and removed, and the new one is appended, so it
                // moves to the end of SSGoods.
                goods = GameData.SSGoods.Find(x => x.id.Equals(goods1.id));
                GameData.SSGoods.Remove(goods);
                GameData.SSGoods.Add(goods1);
            }


            EEJson dGoods = null;
            if (Json.getValue("delItems", out dGoods))
            {
                Goods[] temp = Goods.GetArray(dGoods);
                for (int i = 0; i < temp.Length; i++)
                {
                    // A count of 0 removes every BBGoods entry with that id, while any other count
                    // replaces the first match's count.
                    if (temp[i].num == 0)
                        GameData.BBGoods.RemoveAll(x => x.id.Equals(temp[i].id));
                    else
                        GameData.BBGoods.Find(x => x.id.Equals(temp[i].id)).num = temp[i].num;
                }
            }

            EEJson hero = null;
            if (Json.getValue("hero", out hero))
            {
                HeroObject nhero = new HeroObject();
                nhero.fromJson(hero);
                HeroObject temhero = new List<HeroObject>(GameData.heros).Find(x => x.id.Equals(nhero.id));
                temhero.Copy(nhero);
                goods1.heroId = temhero.id;
            }

            int stone;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }
        }
    }
}
