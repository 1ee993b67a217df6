/*
 * Applies a shop purchase reply on success. Each returned stat, capacity or currency overwrites
 * the role's field, and hero souls are refreshed. A bought item updates or joins the bag, and a
 * bought hero is added. Boxes are opened into the game data, with a popup for a single reward.
 * Last, an optional purchase callback runs and the UI refresh flags are raised.
 */
using System;


//商城购物消息
public class ShoppingInfo : DataBase{
    public ShoppingInfo(EEJson data):base(data){}
    
    public override void SetData()
    {
        if (IsResultTrue())
        {
            int sp;
            if (Json.getValue("sp", out sp))
            {
                GameData.role.tl = sp;
            }
            int energy;
            if (Json.getValue("energy", out energy))
            {
                GameData.role.jl = energy;
            }
            // practice is written to xw, the same field other replies fill from prestige.
            int practice;
            if (Json.getValue("practice", out practice))
            {
                GameData.role.xw = practice;
            }
            int bagbox;
            if (Json.getValue("bagbox", out bagbox))
            {
                GameData.role.bbsx = bagbox;
            }
            int herobox;
            if (Json.getValue("herobox", out herobox))
            {
                GameData.role.wjsx = herobox;
            }
            int slavebox;
            if (Json.getValue("slavebox", out slavebox))
            {
                GameData.role.slaveCount = slavebox;
            }

            int gold;
            if (Json.getValue("gold", out gold))
            {
                GameData.role.gd = gold;
            }
            int stone;
            if (Json.getValue("stone", out stone))
            {
                GameData.role.qhs = stone;
            }
            int point;
            if (Json.getValue("point", out point))
            {
                GameData.role.yb = point;
            }
            int morale;
            if (Json.getValue("morale", out morale))
            {
                GameData.role.mo = morale;
            }
            int proEnd;
            if (Json.getValue("proEnd", out proEnd))
            {
                // proEnd is passed on as a time through SetCjgBhTime rather than stored directly.
                GameData.role.SetCjgBhTime(proEnd);
            }

            // Called with the whole reply on every success, not only when souls were bought.
            GameData.SetHeroSoul(Json);

            //购买装备
            EEJson json = null;
            if (Json.getValue("item", out json))
            {
                Goods temp = new Goods();
                temp.fromJson(json);
                if (temp != null)
                {
                    temp.GetDate();
                    bool result = false;
                    // The loop does not stop at the first match, so every bag entry with that id
                    // takes the new count.
                    for (int i = 0; i < GameData.BBGoods.Count; i++)
                    {
                        if (temp.id.Equals(GameData.BBGoods[i].id))
                        {
                            result = true;
                            GameData.BBGoods[i].num = temp.num;
                        }
                    }
                    // A new item is added only when no bag entry shares its id.
                    if (!result)
                    {
                        temp.GetDate();
                        GameData.BBGoods.Add(temp);
                    }
                }
            }
            EEJson json1 = null;
            if (Json.getValue("heros", out json1))
            {
                // The "heros" value is parsed as one hero object and passed to GameData.AddHero.
                HeroObject temp = new HeroObject();
                temp.fromJson(json1);
                GameData.AddHero(temp);
               
            }
            EEJson json2 = null;
            if (Json.getValue("boxs", out json2))
            {
                BoxCO[] boxCO = BoxCO.GetArray(json2);
                foreach (BoxCO tempCO in boxCO)
                {
                    BoxCO.AddBoxCOContent(tempCO);
                }
                // A popup is shown only for exactly one box with exactly one hero, or else exactly
                // one item.
                if (boxCO != null && boxCO.Length == 1)
                {
                    if (boxCO[0].heros != null && boxCO[0].heros.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(boxCO[0].heros[0]);
                    }
                    else if (boxCO[0].goods != null && boxCO[0].goods.Length == 1)
                    {
                        HeroWantedSystem.getInstance().showHeroResult(boxCO[0].goods[0]);
                    }
                }
            }
            // The handler is optional and, when set, is called with two null arguments.
            if (GameData.shoppingHandler != null)
            {
                GameData.shoppingHandler(null, null);
            }
            //主界面更新状态
            GuanKaUIInfo.needUpdateUI = true;
            MainUI.needUpdateUI = true;
            MainUI.updateData = true;
            HeroWantedSystem.needUpdateUI = true;
            ShopManager.needUpdate = true;
        }
    }
}
