/*
 * Shows the player's heroes in an icon strip, five per page, along with the details of the
 * selected hero. OnEnable builds the current page and then invokes initData, which calls Onclick
 * on the first icon. OnClickIcon takes the clicked icon's transform, resets the other icons and,
 * through RestIcon, fills the stars, stats, description, skills, portrait, lock marker and
 * experience bar. Up and Down change the page number now and rebuild the strip.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShowHero : ShowFigure {
	public SpaceTowy space;
	public List<HeroObject>  showHero = new List<HeroObject>();
	public HeroObject selectHero;
	public ShowHeroIcon[] icons;
	public UILabel gongLable;
	public UILabel fangLable;
	public UILabel shuLable;
	public UILabel hpLable;
	public UILabel lvLable;
	public UILabel readmeLable;
	public UILabel nameLable;
	public int now = 0;
	public UISprite Picture;
	public UISlider jy;
	public GameObject suo;
	public Skill pu;
	public Skill nv;
	public UISprite[] stars;
	public UIAtlas skillBit;
	public UISprite nvSp;
	public UISprite puSp;
	public UILabel puName;
	public UILabel nvName;
	public UILabel puReadme;
	public UILabel nvReadme;
	private int herosStartNumber = 0;
	// Use this for initialization
	void Start () {
	
	}
	public void ResetHeros()
	{
		showHero = new List<HeroObject>();
		if(GameData.heros != null)
		{
			for(int i =0 ;i < 5 ;i++)
			{
				// Page now covers heros indices now*5 to now*5+4. With 12 heroes, page 2 holds
				// only indices 10 and 11.
				if(i + now* 5<GameData.heros.Length)
				{
					showHero.Add(GameData.heros[i + now * 5]);
				}
			}
		}
		
		// showHero can hold fewer than icons.Length entries on the last page; icons past its count
		// are skipped.
		for(int i =0 ;i <icons.Length ;i ++)
		{
			if(i < showHero.Count && showHero[i] != null)
			{
				icons[i].showHero = showHero[i];
				icons[i].show = this;
				icons[i].ChangeData();
			}
		}
	}
	private void GetHeros()
	{
		int endnum;
		if((GameData.heros.Length - herosStartNumber) <= 4
		|| herosStartNumber < 0)
		{
			herosStartNumber = GameData.heros.Length-4>=0?GameData.heros.Length-4:0;
			endnum = GameData.heros.Length-1;
		}else{
			endnum = herosStartNumber + 4;
		}
		
		for(int i = herosStartNumber; i < endnum; i++)
		{
			icons[i - herosStartNumber].showHero = showHero[i];
			icons[i - herosStartNumber].show = this;
			icons[i - herosStartNumber].ChangeData();
		}
		
	}
	
	public void RestIcon()
	{
		for(int j =0; j<stars.Length; j++)
		{
			// qual sets how many stars are lit. With qual 3 and five star sprites, the first three
			// are lit.
			if(j < selectHero.qual)
			{
				stars[j].spriteName = "Xingxing";
			}
			else
			{
				stars[j].spriteName = "Xingxing1";
			}
		}
		nvSp.atlas = skillBit;
		puSp.atlas = skillBit;
		gongLable.text = selectHero.att.ToString();
		fangLable.text = selectHero.def.ToString();
		shuLable.text = selectHero.speed.ToString();
		hpLable.text = selectHero.hp.ToString();
		lvLable.text = selectHero.level.ToString();
		Debug.Log(selectHero.id);
		// The description and portrait come from the base hero record looked up by baseId. The
		// stats and name come from the selected hero itself.
		HeroObject heroObject = GetHeroData(selectHero.baseId); 
		readmeLable.text = heroObject.readme;
		nameLable.text = selectHero.name;
		nv = getSkill(selectHero.specialSkillId);
		pu = getSkill(selectHero.skillId);
		nvSp.spriteName = nv.iconName;
		puSp.spriteName = pu.iconName;
		
		puName.text = pu.name;
		nvName.text = nv.name;
		nvSp.spriteName = nv.iconName;
		nvReadme.text = nv.readme;
	    puReadme.text = pu.readme;
		
		Picture.spriteName = ClientResData.getClientRes(heroObject.modeId).banshenIcon;
		if(selectHero.isLock == 1){
			suo.SetActive(true);
		}else{
			suo.SetActive(false);
		}
		// Multiplying by 1f keeps the division from being integer division, so 30 out of 120 gives
		// 0.25.
		jy.sliderValue = (selectHero.exp*1f)/selectHero.levelExp;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public override void OnClickIcon (Transform trans)
	{	
		HeroObject hero = null;
		for(int i =0; i < icons.Length; i++)
		{
			// Icons are matched by GameObject name, so each icon needs its own name. Every other
			// icon that holds a hero is reset.
			if(trans.name.Equals(icons[i].transform.name))
			{
				if(icons[i].showHero!=null){
					hero = icons[i].showHero;
				}
			}
			else
			{
				if(icons[i].showHero != null)
					icons[i].ResetData();
			}
		}
		// Clicking an empty icon still resets the other icons but keeps the previous selection.
		if(hero != null){
			selectHero = hero;
			RestIcon();
		}
	}

	public void Up()
	{
		if(now > 0)
		{
			now = now-1;
			ResetHeros();
		}
	}
	public void Down()
	{
		// Moves on only while the next page start is inside the list.
		if((now + 1) * 5 < GameData.heros.Length)
		{
			now = now+1;
			ResetHeros();
		}
	}
	public HeroObject GetHeroData(int id)
	{
		HeroObject obj = GameData.heroData2[id];
		return obj;
	}
	public Skill getSkill(int id)
	{
		Skill obj = GameData.skillData[id];
		return obj;
	}
	public void initData()
	{
		if(showHero.Count>0)
		{
			icons[0].Onclick();
		}
	}
	void OnEnable()
	{
		ResetHeros();
		// initData runs after this short delay instead of immediately. It clicks the first icon
		// only when the page holds at least one hero.
		Invoke("initData", 0.0001f);
	}
	void OnDisable()
	{
		
	}
}
