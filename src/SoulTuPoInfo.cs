/*
 * On a successful soul breakthrough, records the current combat power, replaces the upgraded hero
 * in GameData.heros by id, updates or removes the spent soul, and then shows the power message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class SoulTuPoInfo : DataBase {
    public SoulTuPoInfo(EEJson data ):base(data){
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            // The role's power is stored before the hero is replaced, so it holds the value from
            // before the upgrade.
            GameData.baseZdl = GameData.GetRoleZDL();
            EEJson json = null;
            if (Json.getValue("heroInfo", out json))
            {
                HeroObject hero = new HeroObject();
                hero.fromJson(json);
                hero.Copy();
                List<HeroObject> tempHero = new List<HeroObject>(GameData.heros);
                // All heroes with that id are removed and the new one is appended, so it moves to
                // the end of the array.
                tempHero.RemoveAll(x => x.id.Equals(hero.id));
                tempHero.Add(hero);
                GameData.heros = tempHero.ToArray();
            }
            EEJson json2 = null;
            if (Json.getValue("soul", out json2))
            {
                HeroSoulItem item = new HeroSoulItem();
                item.fromJson(json2);
                GameData.role.heroSoulDic[item.id].num = item.num;
                // A count of zero removes the soul from both heroSoulList and heroSoulDic.
                if (GameData.role.heroSoulDic[item.id].num == 0)
                {
                    GameData.role.heroSoulList.Remove(GameData.role.heroSoulDic[item.id]);
                    GameData.role.heroSoulDic.Remove(item.id);
                }
            }
            GameData.ShowZDLMsg();
        }
    }
}
