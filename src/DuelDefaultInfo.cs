/*
 * On a successful result, copies any returned "morale", "point" and "gold" into role.mo, role.yb
 * and role.gd. It syncs the one returned "item" against GameData.BBGoods by id, and an item not
 * already held is not added.
 */
using UnityEngine;

public class DuelDefaultInfo : DataBase
{
    public DuelDefaultInfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            // Each value is written only when its key is present, so missing keys leave the role
            // fields unchanged.
            int morale = 0;
            if (Json.getValue("morale", out morale))
            {
                GameData.role.mo = morale;
            }
            int point = 0;
            if (Json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }
            int gold = 0;
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }
            EEJson itemData = null;
            if (Json.getValue("item", out itemData))
            {
                Goods goods = new Goods();
                goods.fromJson(itemData);
                if (goods != null)
                {
                    // Only the first BBGoods entry with a matching id is updated or removed, and
                    // any other entries with that id stay as they are.
                    System.Collections.Generic.List<Goods> gLists = GameData.BBGoods.FindAll(x => x.id.Equals(goods.id));
                    if (gLists.Count > 0)
                    {
                        // The server's count decides: a count above zero is stored on the
                        // held entry, while a count of zero or below removes the entry.
                        if (goods.num > 0)
                            gLists[0].num = goods.num;
                        else
                            GameData.BBGoods.Remove(gLists[0]);
                    }
                }
            }
        }
    }
}
