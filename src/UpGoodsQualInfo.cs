/*
 * Applies an equipment upgrade reply on success. The stone total is set, and consumed items are
 * decremented or removed from the bag. The upgraded item replaces the original goods in SSGoods
 * for location 1, or in BBGoods otherwise. It is also kept in nextGoods.
 */
using System;
using System.Collections.Generic;


//装备升品
public class UpGoodsQualInfo : DataBase {

    public GoodsItem goodsItem;
	public UpGoodsQualInfo(EEJson json,Goods goods):base(json){
        this.goods = goods;
    }
    public Goods goods;
    public Goods nextGoods;

    public override void SetData()
    {
        if (IsResultTrue())
        {
            int stone;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }
            EEJson json = null;
            if (Json.getValue("delItems", out json))
            {
                Goods[] temp = Goods.GetArray(json);
                for (int i = 0; i < temp.Length; i++)
                {
                    // Each consumed id is expected to be in BBGoods; Find yields null when it is
                    // not.
                    Goods t = GameData.BBGoods.Find(x => x.id.Equals(temp[i].id));
                    t.num = temp[i].num;
                    if (t.num == 0)
                    {
                        GameData.BBGoods.Remove(t);
                    }
                }
            }
            EEJson json1 = null;
            if (Json.getValue("newItem", out json1))
            {
                Goods temp = new Goods();
                temp.fromJson(json1);
                temp.GetDate();
                if (temp.location == 1)
                {
                    // The old goods is removed by reference, so it must be the same object the
                    // list holds.
                    GameData.SSGoods.Remove(goods);
                    GameData.SSGoods.Add(temp);
                }
                else
                {
                    GameData.BBGoods.Remove(goods);
                    GameData.BBGoods.Add(temp);
                }
                // nextGoods stays null unless the reply included "newItem".
                nextGoods = temp;
            }            
        }
    }
}
