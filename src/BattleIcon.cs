/*
 * Shows one hero icon with its level and a status sprite. Zhan swaps in zhanString and clears
 * isHave, and Xiu swaps in chuanString and sets it. setHero looks up the hero's base record in
 * GameData.heroData2 to pick the icon sprite.
 */
using UnityEngine;

public class BattleIcon : MonoBehaviour {
    public UISprite icon;
	public HeroObject hero;
    public UISprite zhan;
    public UILabel lv;
    public string zhanString;
    public string chuanString;
    public bool isHave = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    
    public void Zhan()
    {
        
        zhan.spriteName = zhanString;
        isHave = false;
    }

    public void Xiu()
    {
        isHave = true;
        zhan.spriteName =chuanString;
    }

    public void setHero(HeroObject hero1)
    {
        hero = hero1;
        lv.text = hero1.level.ToString();
        HeroObject heroTemp = GetHeroData(hero.baseId);
        icon.spriteName = ClientResData.getClientRes(heroTemp.modeId).iconName;
    }

    public HeroObject GetHeroData(int id)
    {
        HeroObject aHero = GameData.heroData2[id];
        return aHero;
    }
}
