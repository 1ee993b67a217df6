/*
 * Skill button in a list: assigning skill colours the level and name labels by quality, loads the
 * icon by the skill's id, and fills the texts; IsSelect toggles the selection frame.
 */
using UnityEngine;
/// <summary>
/// 技能按钮信息
/// </summary>
public class SkillBtnInfo : GameObjInfoBase {
	public UILabel2[] labTxt;
	public UITexture texture;
	public GameObject SelectBox;						//选中框

	private Skill _skill;
	private HeroObject hero;

	public bool IsSelect{
		set{
			SelectBox.SetActive(value);
		}
	}

	public Skill skill{
		get{return _skill;}
		set{
			_skill = value;
			if(_skill != null){
				//按品质设置字体颜色
				float[] fontColor = HeroObject.GetSkillFontColor(_skill.qual);
				// The quality colour comes as 0–255 RGB values and is scaled to Unity's 0–1 range;
				// labels 0 and 2 share it.
				labTxt[0].color = new Color(fontColor[0] / 255f, fontColor[1] / 255f, fontColor[2] / 255f);
				labTxt[2].color = new Color(fontColor[0] / 255f, fontColor[1] / 255f, fontColor[2] / 255f);
				texture.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[_skill.id].iconName);
				labTxt[0].text = "Lv." + _skill.level.ToString();
				labTxt[1].text = _skill.readme;
				labTxt[2].text = _skill.name.ToString();
			}else{
				Debug.Log("技能是空值？");
			}
		}
	}

	public HeroObject Hero{
		get{return hero;}
		set{hero = value;}
	}

	public void Show(Skill skill, HeroObject hero){
		// The skill goes through its setter so the labels refresh; the hero is only stored.
		this.skill = skill;
		this.hero = hero;
	}
}
