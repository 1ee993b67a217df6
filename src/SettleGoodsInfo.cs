/*
 * Rebuilds the item lists from a full item reply, sending entries with location 3 to CPGoods and
 * all others to BBGoods.
 */
using UnityEngine;

public class SettleGoodsInfo : DataBase
{
    public SettleGoodsInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        // BBGoods is emptied before the result is checked, so a failed reply leaves it empty,
        // while CPGoods is not cleared and only gains entries.
        GameData.BBGoods.Clear();
        if (IsResultTrue())
        {
            EEJson eItems = null;
            if (Json.getValue("items", out eItems))
            {
                Goods[] gArr = Goods.GetArray(eItems);
                if (gArr != null)
                {
                    for (int i = 0; i < gArr.Length; i++)
                    {
                        gArr[i].GetDate();
                        if (gArr[i].location == 3)
                            GameData.CPGoods.Add(gArr[i]);
                        else
                            GameData.BBGoods.Add(gArr[i]);
                    }
                }
            }
        }
    }
}
