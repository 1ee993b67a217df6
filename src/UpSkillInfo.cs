/*
 * On a successful skill upgrade, applies consumed items to the bag, sets prestige, and copies the
 * returned hero's normal and rage skills onto the stored hero with the same id. The main UI is
 * flagged for refresh even on failure.
 */
using System;
using System.Collections.Generic;


//升级技能
public class UpSkillInfo : DataBase {

  public UpSkillInfo(EEJson data) : base(data){
	}
    public override void SetData(){
        if (IsResultTrue())
        {
            EEJson json = null;
            if (Json.getValue("delItemList", out json))
            {
                Goods[] delItem = Goods.GetArray(json);
                for (int i = 0; i < delItem.Length; i++)
                {
                    // Each consumed id is expected in BBGoods; Find yields null when it is absent.
                    Goods temp = GameData.BBGoods.Find(x => x.id.Equals(delItem[i].id));
                    temp.num = delItem[i].num;
                    if (temp.num == 0)
                    {
                        GameData.BBGoods.Remove(temp);
                    }
                }
            }
            int prestige;
            if (Json.getValue("prestige", out prestige))
            {
                GameData.role.xw = prestige;
            }
            EEJson json1 = null;
            if (Json.getValue("hero", out json1))
            {
                HeroObject temp = new HeroObject();
                temp.fromJson(json1);
                // The list is built only to search. The stored hero with a matching id gets the
                // two skill fields, and its other fields stay as they were.
                HeroObject hero = new List<HeroObject>(GameData.heros).Find(x => x.id.Equals(temp.id));
                hero.normalSkill = temp.normalSkill;
                hero.rageSkill = temp.rageSkill;
            }
        }
        MainUI.updateData = true;
    }
}
