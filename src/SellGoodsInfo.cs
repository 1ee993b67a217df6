/*
 * On a successful result, removes the sold Goods from BBGoods and sets role.gd and role.qhs from
 * the reply's "gold" and "stone".
 */
using System.Collections.Generic;
using UnityEngine;

public class SellGoodsInfo : DataBase
{
    private Goods goods;

    public SellGoodsInfo(EEJson data, Goods goods) : base(data) { this.goods = goods; }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            GameData.BBGoods.Remove(goods);

            GameData.role.gd = Json.getInt("gold");
            GameData.role.qhs = Json.getInt("stone");
        }
    }
}
