/*
 * On a successful result, removes every hero flagged isSelect from GameData.heros, copies any
 * returned "hero" onto the held hero and any "gold" into role.gd, then sets MainUI.updateData; a
 * failed result changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGDataInfo : DataBase
{
    private HeroObject hero;

    public CGDataInfo(EEJson data, HeroObject hero) : base(data) { this.hero = hero; }

    public override void SetData()
    {
        if (IsResultTrue())
        {
            // Captured before the hero list and the hero data are changed below.
            GameData.baseZdl = GameData.GetRoleZDL();
            List<HeroObject> hList = new List<HeroObject>(GameData.heros);
            hList.RemoveAll(x => x.isSelect);
            GameData.heros = hList.ToArray();

            EEJson ehero = null;
            if (Json.getValue("hero", out ehero))
            {
                HeroObject shero = new HeroObject();
                shero.fromJson(ehero);
                hero.Copy(shero);
            }

            EEJson egold = null;
            if (Json.getValue("gold", out egold)) GameData.role.gd = egold.getInt();
        }
        else return;
        MainUI.updateData = true;
    }
}
