/*
 * Handles a hero line-up change reply on success. Each returned hero is copied onto the stored
 * hero with the same id, and the combat power message is shown. If the constructor's hero has a
 * position above zero, a voice line is played, chosen by sex and a coin flip.
 */
using System;
using UnityEngine;

public class ShowHeroDataInfo : DataBase {
    HeroObject hero;
	public ShowHeroDataInfo(EEJson data,HeroObject hero):base(data){
        this.hero = hero;
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            EEJson json = null;
            if (Json.getValue("heros", out json))
            {
                HeroObject[] heros =  HeroObject.GetArray(json);
                Debug.Log("返回的上阵人数改变：" + heros.Length);
                for (int i = 0; i < heros.Length; i++)
                {
                    for (int j = 0; j < GameData.heros.Length; j++)
                    {
                        // Every stored hero with a matching id is updated. A returned hero with no
                        // match is ignored.
                        if (heros[i].id.Equals(GameData.heros[j].id))
                        {
                            Debug.Log("copy");
                            GameData.heros[j].Copy(heros[i]);                            
                        }                       
                    }
                }
            }
			//战力消息弹出
			GameData.ShowZDLMsg();
            // position is read from the hero passed in, not from the reply, and 0 or less plays no
            // sound.
            if (hero.position > 0)
            {
                // Range with int bounds gives 0 to 99, so % 2 gives 0 or 1 with equal odds; 1
                // picks the first clip.
                int rand = UnityEngine.Random.Range(0, 100) % 2;
                // Sex 1 uses the _man clips and any other value the _nv clips.
                if (hero.sex == 1)
                {
                    if (rand == 1)
                    {
                        GameSound.sPlaySound("Music/zaixialingming_man", 3);
                    }
                    else
                    {
                        GameSound.sPlaySound("Music/zaixiazunming_man", 4);
                    }
                }
                else
                {
                    if (rand == 1)
                    {
                        GameSound.sPlaySound("Music/zaixialingming_nv", 3);
                    }
                    else
                    {
                        GameSound.sPlaySound("Music/zaixiazunming_nv", 4);
                    }
                }
            }
            MainUI.updateData = true;
            GuanKaUIInfo.needUpdateUI = true;
        }
    }
}
