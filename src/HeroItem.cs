/*
 * Fills one slot of a slide-pack list with a hero's name, level, position marker, head icon, type
 * sprites and quality background, or hides those parts when the slot holds no hero.
 * ShowSlidePackItem takes the item from the base list, casts it to HeroObject and calls Show, so
 * an item of any other type renders as an empty slot. The sprite array is used by index: entries 1
 * and 2 are the position marker, 3 is an optional marker shown with a hero, and 4 and 5 are type
 * sprites that are set only when the array has at least six entries.
 */
using UnityEngine;

public class HeroItem : SlidePackItemBase {
	public UILabel labText;
	public UILabel2 labText2;
	public UILabel LvText;
	public UISprite[] sprite;
	public UISprite background;
	public UITexture icon;
	public UISprite selectSprite;
	public GameObject type;
	public HeroObject hero;
	public LevelImgManager levelImg;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void ShowSlidePackItem(object item)
	{
		base.ShowSlidePackItem(item);
		hero = item as HeroObject;
		Show ();
	}
	
	public void Show()
	{
		if(type != null)
			type.SetActive(hero != null);
		
		icon.gameObject.SetActive(hero != null);
		if(background != null)
			background.gameObject.SetActive(hero != null);
		if(levelImg != null)
			levelImg.active = (hero != null);
		if(hero != null)
		{
			if(labText != null)	labText.text = hero.name;
			if(labText2 != null) labText2.text = hero.name;
			// The special level is appended only when it is positive: level 30 with specialLv 2
			// shows "30+2", and with specialLv 0 it shows just "30".
			if(LvText != null)	LvText.text = string.Format("{0}{1}", hero.level, hero.specialLv > 0 ? "+" + hero.specialLv.ToString() : string.Empty);
			// The digit images get the sum instead, so the same hero shows 32.
			if(levelImg != null) levelImg.show(hero.level + hero.specialLv);
			sprite[2].gameObject.SetActive(hero.position > 0);
			sprite[1].gameObject.SetActive(hero.position>0);
			// Only positions 1 to 6 set a sprite name. Other positive values show sprite[1] with
			// the name it already had.
			switch(hero.position)
			{
			case 1:
				sprite[1].spriteName = "NewUI_v001_ShowHero_QianShang1";
				break;
			case 2:
				sprite[1].spriteName = "NewUI_v001_ShowHero_QianXia1";
				break;
			case 3:
				sprite[1].spriteName = "NewUI_v001_ShowHero_ZhongShang1";
				break;
			case 4:
				sprite[1].spriteName = "NewUI_v001_ShowHero_ZhongXia1";
				break;
			case 5:
				sprite[1].spriteName = "NewUI_v001_ShowHero_HouShang1";
				break;
			case 6:
				sprite[1].spriteName = "NewUI_v001_ShowHero_HouXia1";
				break;
			default:
				break;
			}
			icon.aynascMainTexture =IconManager.getHeadIcon(ClientResData.getClientRes(hero.modeId).iconName);
			if(sprite.Length>3 && sprite[3]!=null)
			sprite[3].gameObject.SetActive(true);
			if(sprite.Length>=6)
			{
				string[] typeAndAttType = HeroObject.GetAttTypeAndType(hero);
				// Element 1 of the returned pair goes to sprite[4] and element 0 goes to
				// sprite[5].
				sprite[4].spriteName = typeAndAttType[1];
				sprite[5].spriteName = typeAndAttType[0];
			}
			if(background!=null)
				background.spriteName = ToolManager.GetHeroBackground(hero.qual);
		}
		else
		{
			if(labText!=null)	labText.text = string.Empty;
			if(LvText!=null)	LvText.text = string.Empty;
			sprite[1].gameObject.SetActive(false);
			sprite[2].gameObject.SetActive(false);
			
			if(sprite.Length>3 && sprite[3]!=null)
			sprite[3].gameObject.SetActive(false);
		}
	}
}
