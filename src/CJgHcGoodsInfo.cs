/*
 * Applies the reply to combining a book from its parts for the held Goods. On success it adds the
 * returned "book" to GameData.BBGoods, calls role.RemoveBookHcTime with its baseId, shows it
 * through HeroWantedSystem, and takes one off each CPGoods entry named in "delItem", removing the
 * entry when its count is not above 1. On failure it resyncs each part of the held book from
 * "itemList". Either way it then runs and clears GameData.InterimHandler, sets
 * ShowNameUI2.isUpdate and refreshes the books button.
 */
using System.Collections.Generic;

public class CJgHcGoodsInfo : DataBase
{
    private Goods book;

    public CJgHcGoodsInfo(EEJson data, Goods book) : base(data)
    {
        this.book = book;
    }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            EEJson data;
            if (Json.getValue("book", out data))
            {
                Goods goods = new Goods();
                goods.fromJson(data);
                goods.GetDate();
                GameData.role.RemoveBookHcTime(goods.baseId);
                GameData.BBGoods.Add(goods);
                HeroWantedSystem.getInstance().showHeroResult(goods);
                //每合成一个武魂宝书需要构成该宝书的所有部件各一个
                // 如果单部件数量大于1，则单数量减去1
                // 如果数量等于1则单部件消失
                Goods[] delGoods = Goods.GetArray(Json, "delItem");
                if (delGoods.Length > 0)
                {
                    List<Goods> dGoods = new List<Goods>();
                    for (int i = 0; i < delGoods.Length; i++)
                    {
                        Goods dGood = null;
                        // When several CPGoods entries share the id, the last one found is the one
                        // adjusted.
                        foreach (Goods g in GameData.CPGoods)
                        {
                            if (delGoods[i].id.Equals(g.id))
                                dGood = g;
                        }

                        if (dGood != null)
                        {
                            if (dGood.num > 1)
                                dGood.num--;
                            else
                                GameData.CPGoods.Remove(dGood);
                        }
                    }

                    goods.GetDate();
                }
            }
        }
        else
        {
            EEJson data;
            if (Json.getValue("itemList", out data))
            {
                Goods[] goodss = Goods.GetArray(data);
                // Indexed by the held book's baseId; a baseId that is not a key of
                // allMiJiGoodsPart throws KeyNotFoundException.
                List<Goods> parts = GameData.allMiJiGoodsPart[book.baseId];
                for (int i = 0; i < parts.Count; i++)
                {
                    Goods temp = null;

                    for (int q = 0; q < goodss.Length; q++)
                    {
                        if (parts[i].baseId.Equals(goodss[q].baseId))
                            temp = goodss[q];
                    }

                    if (temp != null && temp.num > 0)
                    {
                        Goods find = GameData.CPGoods.Find(x => x.baseId.Equals(temp.baseId));
                        find.num = temp.num;
                    }
                    // Example: with parts A and B and an itemList holding only A at 3, A's CPGoods
                    // count becomes 3 and every B entry is removed.
                    if (temp == null || temp.num == 0)
                    {
                        GameData.CPGoods.RemoveAll(x => x.baseId.Equals(parts[i].baseId));
                    }
                }
            }
        }
        if (GameData.InterimHandler != null)
        {
            GameData.InterimHandler(null, null);
            GameData.InterimHandler = null;
        }
        ShowNameUI2.isUpdate = true;
        // The books button state is true only when at least one CPGoods entry has sort 4300 and
        // role.jl is above zero.
        ToolManager.SetBtnSprite(BtnType.books, GameData.CPGoods.FindAll(x => x.sort == 4300).Count > 0 && GameData.role.jl > 0);
    }
}
