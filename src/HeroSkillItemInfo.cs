/*
 * Shows a hero's stats, its normal and rage skills, and up to five trait entries built from its
 * feture fields, and pages between several panels. show fills five stat labels, then looks up each
 * skill id in GameData.skillData to set its text, level, name, icon and quality color; an empty
 * skill id clears those labels. Traits are rebuilt on each call: old HeroTeXingItemInfo children
 * of txPanel[0] are destroyed, new ones are cloned from the txPanel[1] template and stacked
 * downward, and the one other child is moved below them. Paging keeps a single index for panel and
 * downBtn, so downBtn needs at least as many entries as panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSkillItemInfo : MonoBehaviour {

	public UILabel[] heroText;

	public UITexture skillIcon1;
	public UITexture skillIcon2;
	public UILabel2 skillLevel1;
	public UILabel2 skillLevel2;
	public UILabel2 skillName1;
	public UILabel2 skillName2;
	public UILabel skillText1;
	public UILabel skillText2;


	public GameObject[] panel;
	public GameObject[] downBtn;
	public GameObject[] txPanel;
	private int index = 0;
	// Use this for initialization
	void Start () 
	{
		TurnThePage();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void show(HeroObject hero)
	{
		if(hero != null)
		{
			heroText[0].text = hero.att.ToString();
			heroText[1].text = hero.def.ToString();
			heroText[2].text = hero.hp.ToString();
			heroText[3].text = hero.speed.ToString();
			heroText[4].text = hero.readme.ToString();
		}

		// The skill checks read hero fields outside the null guard above, so a null hero stops
		// here.
		if(hero == null)
			return;
		if(hero.normalSkill != null && hero.normalSkill != string.Empty)
		{
			// Skill ids are stored as strings and parsed into int keys, so a non-numeric id makes
			// int.Parse throw.
			int skillQual = GameData.skillData[int.Parse(hero.normalSkill)].qual;
			float[] co1 = HeroObject.GetSkillFontColor(skillQual);
			// The components are divided by 255 to fit Color's 0-1 range, so 255 becomes 1.
			Color color1 = new Color(co1[0]/255f,co1[1]/255f,co1[2]/255f,1);
			skillText1.text = GameData.skillData[int.Parse(hero.normalSkill)].readme;
			skillLevel1.color = color1;
			skillLevel1.text = "Lv" + GameData.skillData[int.Parse(hero.normalSkill)].level.ToString();
			skillName1.color = color1;
			skillName1.text = GameData.skillData[int.Parse(hero.normalSkill)].name;
			skillIcon1.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[int.Parse(hero.normalSkill)].iconName);
		}else{
			skillText1.text = string.Empty;
			skillName1.text = string.Empty;
			skillLevel1.text = string.Empty;
		}
		if(hero.rageSkill != null && hero.rageSkill != string.Empty)
		{
			int skillQual = GameData.skillData[int.Parse(hero.rageSkill)].qual;
			float[] co2 = HeroObject.GetSkillFontColor(skillQual);
			Color color2 = new Color(co2[0]/255f,co2[1]/255f,co2[2]/255f,1);
			skillText2.text = GameData.skillData[int.Parse(hero.rageSkill)].readme;
			skillLevel2.color = color2;
			skillLevel2.text = "Lv" + GameData.skillData[int.Parse(hero.rageSkill)].level.ToString();
			skillName2.color = color2;
			skillName2.text = GameData.skillData[int.Parse(hero.rageSkill)].name;
			skillIcon2.aynascMainTexture = IconManager.getSkillIcon(GameData.skillData[int.Parse(hero.rageSkill)].iconName);

		}else{
			skillText2.text = string.Empty;
			skillLevel2.text = string.Empty;
			skillName2.text = string.Empty;
		}

		GameObject add = null;
		if(txPanel[0].transform.childCount>0)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount and the child
			// indices stay stable while this loop runs. If several children lack the trait
			// component, add ends up holding the last of them.
			for(int i= 0; i< txPanel[0].transform.childCount ;i++)
			{
				if(txPanel[0].transform.GetChild(i).gameObject.GetComponent<HeroTeXingItemInfo>()!=null)
				{
					Destroy(txPanel[0].transform.GetChild(i).gameObject);
				}else
				{
					add = txPanel[0].transform.GetChild(i).gameObject;
				}
			}
		}

		List<string[]> stres = new List<string[]>();
		// Each trait string is split on commas. Element 0 is the TeXingData key, and element 1
		// equals 1 when the trait is active. An empty or null field adds null, and that entry is
		// skipped below.
		stres.Add(hero.feture1 != string.Empty && hero.feture1 != null?hero.feture1.Split(','):null);
		stres.Add(hero.feture2 != string.Empty && hero.feture2 != null?hero.feture2.Split(','):null);
		stres.Add(hero.feture3 != string.Empty && hero.feture3 != null?hero.feture3.Split(','):null);
		stres.Add(hero.feture4 != string.Empty && hero.feture4 != null?hero.feture4.Split(','):null);
		stres.Add(hero.feture5 != string.Empty && hero.feture5 != null?hero.feture5.Split(','):null);


		float startY = 0;
		for(int a = 0;a<stres.Count; a++)
		{
			string[] texing = stres[a];
			if(texing != null)
			{
				GameObject temp = Instantiate(txPanel[1]) as GameObject; 
				temp.transform.parent = txPanel[0].transform;
				temp.transform.localScale = Vector3.one;
				HeroTeXingItemInfo texingItem = temp.GetComponent<HeroTeXingItemInfo>();
				teXinData data = GameData.TeXingData[int.Parse(texing[0])];
				string num = string.Empty;

				switch(data.effectid)
				{
				case 1:
					// The effect value is divided by 100 before it is formatted as a percentage.
					// Effect ids other than 1 to 3 leave num empty.
					num = string.Format("(攻击+{0}%)", data.effect/100);
					break;
				case 2:
					num = string.Format("(防御+{0}%)", data.effect/100);
					break;
				case 3:
					num = string.Format("(血量+{0}%)", data.effect/100);
					break;
				default:
					break;
				}
				texingItem.show(data.name, num, data.desc, int.Parse(texing[1]) == 1);
				temp.transform.localPosition= new Vector3(0,startY,-1);
				// Each entry pushes the next one down by its text height plus 38. Entries 40 and
				// 60 high therefore sit at y 0 and y -78.
				startY -= texingItem.content.relativeSize.y + 38;
				temp.SetActive(true);
			}
		}
		if(add != null)
			add.transform.localPosition = new Vector3(0,startY,-1);
	}
	public void Left()
	{
		TurnThePage(true);
	}
	public void Right()
	{
		TurnThePage(false);
	}
	//下一页
	public void TurnThePage(bool isDown)
	{
		// When isDown is true the index steps forward and wraps from the last panel to 0.
		// Otherwise it steps back and wraps from 0 to the last panel.
		if(isDown)
		{
			if(index < panel.Length-1)
			{
				index += 1;
			}else
			{
				index = 0;
			}
		}else
		{
			if(index == 0)
			{
				index = panel.Length-1;
			}else{
				index -= 1;
			}
		}
		TurnThePage();
	}

	private void TurnThePage()
	{
		// Shows only the panel and button at index. Start calls this with index 0.
		for(int i = 0; i < panel.Length;i++)
		{
			panel[i].SetActive(i == index);
			downBtn[i].SetActive( i == index);
		}
	}
}
