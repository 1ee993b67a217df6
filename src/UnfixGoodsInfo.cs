/*
 * On a successful result, moves the held Goods from SSGoods to BBGoods with location 2 and no
 * heroId, and clears the slot view. It then applies a returned hero to the hero with the same id
 * and shows the ZDL message.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnfixGoodsInfo : DataBase
{
    public Goods goods;
    public GoodsItem ssGItem;

    public UnfixGoodsInfo(EEJson data, Goods goods, GoodsItem ssGItem) : base(data) { this.goods = goods; this.ssGItem = ssGItem; }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            GameData.baseZdl = GameData.GetRoleZDL();
            goods.location = 2;
            goods.heroId = null;
            GameData.SSGoods.Remove(goods);
            GameData.BBGoods.Add(goods);
            ssGItem.Show(null);

            EEJson ehero = null;
            if (Json.getValue("hero", out ehero))
            {
                HeroObject eher = new HeroObject();
                eher.fromJson(ehero);
                HeroObject hero = GetHero(eher);
                hero.Copy(eher);
            }
            GameData.ShowZDLMsg();
        }
    }


    /// <summary>
    /// Writes the passed hero into every GameData.heros slot with a matching id and returns it, or
    /// returns null when no id matches.
    /// </summary>
    public HeroObject GetHero(HeroObject id)
    {
        HeroObject temp = null;
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            if (GameData.heros[i].id.Equals(id.id))
            {
                temp = GameData.heros[i] = id;
            }
        }
        return temp;
    }
}
