/// <summary>
/// Applies an equipment strengthen reply. On a successful result it copies the stats of "nextItem"
/// onto the matching SSGoods entry and sets its qhs from "qhsjg". It copies a returned hero onto
/// each held hero with the same id, updates role.gd, role.yb and role.qhs, and shows the ZDL
/// message and guide panel 2, 9.
/// </summary>
public class StrengthenGoodsinfo : DataBase
{
    public StrengthenGoodsinfo(EEJson data) : base(data) { }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            itemstrengthCO item = new itemstrengthCO();
            EEJson eItem = null;
            if (Json.getValue("nextItem", out eItem))
            {
                item.fromJson(eItem);
                // Only SSGoods is searched, so an item missing from that list gets no stat update
                // and no qhs value.
                Goods goods = GetGoods(item.id);
                if (goods != null)
                {
                    goods.att = item.att;
                    goods.def = item.def;
                    goods.hp = item.hp;
                    goods.itemLevel = item.itemLevel;
                    goods.attImpose = item.attImpose;
                    goods.exHurt = item.exHurt;
                    goods.exAtt = item.exAtt;
                    goods.att = item.att;
                    goods.exp = item.exp;
                }

                EEJson eqhs = null;
                if (goods != null && Json.getValue("qhsjg", out eqhs))
                {
                    goods.qhs = eqhs.getInt();
                }
            }
            // Recorded before the hero copy below, and ShowZDLMsg runs after that copy.
            GameData.baseZdl = GameData.GetRoleZDL();
            EEJson ehero = null;
            if (Json.getValue("hero", out ehero))
            {
                HeroObject hero = new HeroObject();
                hero.fromJson(ehero);
                for (int i = 0; i < GameData.heros.Length; i++)
                {
                    // Every hero with a matching id gets the copy, not just the first.
                    if (GameData.heros[i].id.Equals(hero.id))
                    {
                        GameData.heros[i].Copy(hero);
                    }
                }
            }

            GameData.ShowZDLMsg();

            int egoodLevel;
            if (Json.getValue("gd", out egoodLevel)) GameData.role.gd = egoodLevel;
            int epoint;
            if (Json.getValue("point", out epoint)) GameData.role.yb = epoint;
            int eqhs1;
            if (Json.getValue("qhs", out eqhs1)) GameData.role.qhs = eqhs1;

            GameData.HideIdtPanel();//新手引导 装备强化完成
            GameData.ShowIdtPanel(2, 9);

            MainUI.updateData = true;
        }
    }

    /// <summary>
    /// Linear search that returns the first SSGoods entry with the given id, or null.
    /// </summary>
    public Goods GetGoods(string id)
    {
        for (int i = 0; i < GameData.SSGoods.Count; i++)
        {
            if (GameData.SSGoods[i].id.Equals(id))
            {
                return GameData.SSGoods[i];
            }
        }
        return null;
    }
}
