/*
 * Applies a hero exchange reply on success. A returned hero is copied, shown as the result and
 * added to the roster. A returned soul count overwrites the stored entry with the same id.
 */
using System.Collections.Generic;

public class ExchangeHeroInfo : DataBase {
	public ExchangeHeroInfo(EEJson data ):base(data){
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            EEJson json = null;
            if (Json.getValue("heroInfo", out json))
            {
                HeroObject heroTemp = new HeroObject();
                heroTemp.fromJson(json);
                heroTemp.Copy();
                HeroWantedSystem.getInstance().showHeroResult(heroTemp);
                GameData.AddHero(heroTemp);
            }
            EEJson json2 = null;
            if (Json.getValue("soul", out json2))
            {
                HeroSoulItem item = new HeroSoulItem();
                item.fromJson(json2);
                GameData.SetHeroSoul(Json);				
                GameData.role.heroSoulDic[item.id].num = item.num;
				// A count of zero removes the soul from both heroSoulList and heroSoulDic, so the
				// two stay in step.
				if(GameData.role.heroSoulDic[item.id].num == 0){
					GameData.role.heroSoulList.Remove(GameData.role.heroSoulDic[item.id]);
					GameData.role.heroSoulDic.Remove(item.id);
				}
            }
        }
    }
}
