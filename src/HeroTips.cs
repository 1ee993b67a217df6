/*
 * Fills a hero tooltip from the HeroObject that TipsBase assigns to item. It sets the name, rage
 * and normal skill labels with quality colors, a type label, a level line and a description. It
 * also picks an attribute icon. Skill details are looked up in GameData.skillData, keyed by the
 * hero's skill ids parsed as integers.
 */
using UnityEngine;

public class HeroTips : TipsBase
{
	/// <summary>
	/// Indices 0 to 7 are all written without null checks, so the array needs eight entries.
	/// </summary>
	public UILabel2[] labText;//0名字 1怒气技名字 2怒气技等级 3武将类型 4普技名字 5普技等级 6等级 7概述
	public UISprite sprite; //属性图标
	private HeroObject hero;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public override void Show ()
	{
		base.Show ();		
		
		hero = item as HeroObject;
		if(hero == null)
		{
			Debug.LogError("tips hero is null");
			return ;
		}
		
		type = TipsType.hero;
		
		labText[0].color = new Color(0, 1, 1, 1);
		labText[0].text = hero.name;
		
		// This overrides the cyan set just above, so the shown name color comes from the hero's
		// quality through GetTipsColor.
		labText[0].color = TipsBase.GetTipsColor(hero.qual);
		Debug.Log (labText[0].color);
		
		// int.Parse throws if rageSkill is not a numeric string, and the parsed key must exist in
		// skillData.
		int qual = GameData.skillData[int.Parse(hero.rageSkill)].qual;
		float[] color = HeroObject.GetSkillFontColor(qual);
		labText[1].color = new Color(color[0]/255, color[1]/255, color[2]/255, 1);
		labText[1].text = GameData.skillData[int.Parse(hero.rageSkill)].name;
		labText[2].text = GameData.skillData[int.Parse(hero.rageSkill)].level.ToString() + "级";
		
		// Type values other than 1–3 leave the label unchanged, so a reused tooltip keeps the
		// previous hero's type text.
		switch(hero.type){
		case 1:
			labText[3].text = "攻击型";
			break;
		case 2:
			labText[3].text = "防御型";
			break;
		case 3:
			labText[3].text = "辅助型";
			break;
		default:
			break;
		}
		
		qual = GameData.skillData[int.Parse(hero.normalSkill)].qual;
		color = HeroObject.GetSkillFontColor(qual);
		labText[4].color = new Color(color[0]/255, color[1]/255, color[2]/255, 1);
		labText[4].text = GameData.skillData[int.Parse(hero.normalSkill)].name;
		labText[5].text = GameData.skillData[int.Parse(hero.normalSkill)].level.ToString() + "级";
		
		// The specialLv bonus is appended only when it is positive. For example, level 30 with
		// specialLv 2 gives "等级：30+2", and with specialLv 0 it gives "等级：30".
		labText[6].text = string.Format("等级：{0}{1}", hero.level, hero.specialLv>0 ? "+"+hero.specialLv : string.Empty);
		labText[7].text = hero.readme != null ? hero.readme.Replace(" ", string.Empty) : string.Empty;
		
		// attType values other than 1–3 keep the previous sprite.
		switch(hero.attType){
		case 1:
			sprite.spriteName = "NewUI_v001_ShowHero_WaiGong";
			break;
		case 2:
			sprite.spriteName = "NewUI_v001_ShowHero_NeiGong";
			break;	
		case 3:
			sprite.spriteName = "NewUI_v001_ShowHero_QiMen";
			break;
		default:
			break;
		}
	}
}
