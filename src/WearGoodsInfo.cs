/*
 * Equips goods on the held hero. On a successful result it moves goods from BBGoods to SSGoods
 * with location 1 and the hero's id, and moves any goods1 back to BBGoods with location 2 and no
 * heroId. It then shows goods in the slot view, copies a returned hero onto its match, and shows
 * the ZDL message and guide panel 2, 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class WearGoodsInfo : DataBase
{
    public HeroObject hero;
    public Goods goods, goods1;
    public GoodsItem ssGItem;

    public WearGoodsInfo(EEJson data, HeroObject hero, Goods goods, Goods goods1, GoodsItem ssGItem) : base(data)
    {
        this.hero = hero;
        this.goods = goods;
        this.goods1 = goods1;
        this.ssGItem = ssGItem;
    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            GameData.baseZdl = GameData.GetRoleZDL();
            GameData.BBGoods.Remove(goods);
            goods.location = 1;
            goods.heroId = hero.id;
            GameData.SSGoods.Add(goods);
            // With goods1 null, only the new item moves between the lists.
            if (goods1 != null)
            {
                goods1.location = 2;
                goods1.heroId = null;
                GameData.SSGoods.Remove(goods1);
                GameData.BBGoods.Add(goods1);
            }

            ssGItem.Show(goods);

            EEJson ehero = null;
            if (Json.getValue("hero", out ehero))
            {
                HeroObject ehero1 = new HeroObject();
                ehero1.fromJson(ehero);
                HeroObject ehero2 = GetHero(ehero1);
                if (ehero2 != null)
                {
                    ehero2.Copy(ehero1);
                }
                else
                {
                    Debug.LogError("hero not find!");
                }
            }
            GameData.ShowZDLMsg();

            GameData.HideIdtPanel();//新手引导
            GameData.ShowIdtPanel(2, 6);
        }
    }

    /// <summary>
    /// Returns the last GameData.heros entry whose id matches, or null, which the caller logs as an
    /// error.
    /// </summary>
    public HeroObject GetHero(HeroObject id)
    {
        HeroObject temp = null;
        for (int i = 0; i < GameData.heros.Length; i++)
        {
            if (GameData.heros[i].id.Equals(id.id))
            {
                temp = GameData.heros[i];
            }
        }
        return temp;
    }
}
