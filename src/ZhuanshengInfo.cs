/*
 * Applies a rebirth reply on success. Consumed items from "delItem" are matched in the bag by
 * baseId. They are removed when their count is zero and replaced by the returned item otherwise.
 * The reborn hero's data is copied onto the stored hero with the same id while keeping its line-up
 * position. Gold is then set.
 */
using System;
using UnityEngine;

public class ZhuanshengInfo : DataBase {
    private HeroObject hero;
	public ZhuanshengInfo(EEJson data,HeroObject hero):base(data){
        this.hero = hero;
    }
    public override void SetData(){
        if (IsResultTrue())
        {
            Goods[] goodsList = Goods.GetArray(Json,"delItem");
            for (int i = 0; i < goodsList.Length; i++)
            {
                // Matching is by baseId, so every bag entry sharing that base is affected, not a
                // single entry by id.
                if (goodsList[i].num == 0)
                {
                    for (int j = 0; j < GameData.BBGoods.Count; j++)
                    {
                        if (GameData.BBGoods[j].baseId.Equals(goodsList[i].baseId))
                        {
                            // RemoveAt shifts later entries down, so j is stepped back to check
                            // the entry that moved into this slot.
                            GameData.BBGoods.RemoveAt(j);
                            j--;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < GameData.BBGoods.Count; j++)
                    {
                        if (GameData.BBGoods[j].baseId.Equals(goodsList[i].baseId))
                        {
                            // Each matching slot is set to the same returned object.
                            GameData.BBGoods[j] = goodsList[i];
                        }
                    }
                }
            }
            EEJson json = null;
            if (Json.getValue("heroInfo", out json))
            {
                HeroObject hero = new HeroObject ();
                hero.fromJson(json);
                for (int i = 0; i < GameData.heros.Length; i++)
                {
                    if (GameData.heros[i].id.Equals(hero.id))
                    {
                        // position is saved before Copy and written back after, so the hero keeps
                        // its slot whatever the reply holds.
                        int position = GameData.heros[i].position;
                        GameData.heros[i].Copy(hero);
                        GameData.heros[i].position = position;
                        GameData.heros[i].baseId = hero.baseId;
                    }
                }
            }
            EEJson gold = null;
            if (Json.getValue("gold", out gold))
            {
                // gold arrives as a JSON node and is read with getInt.
                GameData.role.gd = gold.getInt();
            }
        }
    }
}
