/*
 * List item that shows a hero through the HeroItem component on the same object, toggling that
 * component's sprite at index 6 to mark selection.
 */
using UnityEngine;
/// <summary>
/// 技能升级的英雄列表项
/// </summary>
public class SkillUpgradHeroInfo : GameObjInfoBase {
	private HeroObject _hero;

	public HeroObject hero{
		get{return _hero;}
		set{
			_hero = value;
			gameObject.GetComponent<HeroItem>().ShowSlidePackItem(_hero);
		}
	}

	public bool IsSelect{
		set{
			gameObject.GetComponent<HeroItem>().sprite[6].gameObject.SetActive(value);
		}
	}

	public void Show(HeroObject hero){
		this.hero = hero;
	}
}
