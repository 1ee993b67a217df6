/*
 * Fills a goods tooltip from the Goods object that TipsBase.ShowTips assigns to item. Show runs
 * only when that item changes. It writes price, name, description, stat, rage and category labels.
 * It shows or hides rows that depend on a positive value, then re-lays out the grid. The tooltip
 * object can be reused for the next goods item, so every label that is reached is either
 * overwritten or cleared.
 */
using UnityEngine;

public class GoodsTips : TipsBase
{
	/// <summary>
	/// Indices up to 13 are read, and 11 and 12 are written without a null check, so the array
	/// needs at least 14 entries.
	/// </summary>
	public UILabel2[] labText;//0金钱 1名字 2强化等级 3万能材料 4概述 5生命 6攻击 7防御 8怒气加成 9初始怒气 10部件
	public UIGrid grid;
	private Goods goods;
	/// <summary>
	/// Element 0 is toggled on with the growth rows and element 1 carries a quality sprite; both
	/// are used only when there are at least two entries.
	/// </summary>
	public GameObject[] equlQuality;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
	
	public override void Show ()
	{
		base.Show ();		
		// Any non-Goods item logs an error and leaves the labels as they were.
		goods = item as Goods;
		if(goods == null)
		{
			Debug.LogError("tips goods is null");
			return ;
		}
		
		type = TipsType.goods;
		
		if(labText[0] != null)
		{
			labText[0].text = goods.jg.ToString();
		}
		
		int qual = goods.qual;
		// The color comes back as 0–255 components and is scaled to 0–1. For example, {255, 128,
		// 0} becomes (1, 0.502, 0, 1).
		float[] color = HeroObject.GetZBFontColor(qual);
		if(labText[1] != null)
		{
			labText[1].color = new Color(color[0]/255, color[1]/255, color[2]/255, 1);
		}
		
		if(labText[1] != null)
		{
			labText[1].text = goods.name;
		}
		
		if(labText[2] != null)
		{
			if(goods.itemType == 1)
				labText[2].text = "强化等级："+goods.itemLevel.ToString();
			else
				labText[2].text = string.Empty;
		}
		
		if(labText[3] != null)
		{
			labText[3].text = goods.readme2;
		}
		
		if(labText[4] != null)
		{
			labText[4].text = goods.readme1.Replace(" ", string.Empty);
		}
		if(labText[13] != null)
		{
			labText[13].text = goods.readme2;
		}
		
		if(labText[5] != null)
		{
			labText[5].gameObject.SetActive(goods.hp>0);
			if(goods.hp > 0)
			{
				labText[5].text = string.Format("生命： +{0}", goods.hp);
				// The growth labels 11 and 12 are shared by hp, att and def. When several stats
				// are positive, the last one wins, with def over att over hp. Base values come
				// from GameData.allGoods by baseId, and the coefficients come from strengthData by
				// subType and qual.
				if(goods.subType < 4 && goods.growProp != null && goods.growProp.Length > 0)
				{
					labText[11].text = ToolManager.GetGrowthNum(goods.growProp, GameData.allGoods[goods.baseId].hp);
					labText[12].text = ToolManager.GetGrowthCoefficient(goods.growProp, GameData.strengthData[goods.subType][goods.qual].hp);
				}
			}
		}
		
		if(labText[6] != null)
		{
			labText[6].gameObject.SetActive(goods.att>0);
			if(goods.att > 0)
			{
				labText[6].text = string.Format("攻击： +{0}", goods.att);
				if(goods.subType < 4 && goods.growProp != null && goods.growProp.Length > 0)
				{
					labText[11].text = ToolManager.GetGrowthNum(goods.growProp, GameData.allGoods[goods.baseId].att);
					labText[12].text = ToolManager.GetGrowthCoefficient(goods.growProp, GameData.strengthData[goods.subType][goods.qual].att);
				}
			}
		}
		
		if(labText[7] != null)
		{
			labText[7].gameObject.SetActive(goods.def>0);
			if(goods.def > 0)
			{
				labText[7].text = string.Format("防御： +{0}", goods.def);
				if(goods.subType < 4 && goods.growProp != null && goods.growProp.Length > 0)
				{
					labText[11].text = ToolManager.GetGrowthNum(goods.growProp, GameData.allGoods[goods.baseId].def);
					labText[12].text = ToolManager.GetGrowthCoefficient(goods.growProp, GameData.strengthData[goods.subType][goods.qual].def);
				}
			}
		}
		
		if(labText[9] != null)
		{
			labText[9].gameObject.SetActive(goods.xp>0);
			// The text is written even when xp is 0, but the row is then hidden.
			labText[9].text = string.Format("初始怒气： +{0}", goods.xp);
		}
		
		if(labText[10] != null)
		{
			labText[10].text = GameData.sortNameData[goods.sort];
		}
		
		if(labText[8] != null)
		{
			// Only the first positive value among attImpose, exAtt and exHurt is shown, in that
			// order of priority. If none is positive, the row is hidden.
			if(goods.attImpose>0)
			{
				labText[8].gameObject.SetActive(true);
				labText[8].text = string.Format("怒气加成： +{0}", goods.attImpose);
			}
			else if(goods.exAtt>0)
			{
				labText[8].gameObject.SetActive(true);
				labText[8].text = string.Format("怒气技加成： +{0}", ToolManager.BookBonus(goods.exAtt));
			}
			else if(goods.exHurt>0)
			{
				labText[8].gameObject.SetActive(true);
				labText[8].text = string.Format("怒气技减免： +{0}", ToolManager.BookBonus(goods.exHurt));
			}
			else
			{
				labText[8].gameObject.SetActive(false);
			}
		}
		
		if(equlQuality != null && equlQuality.Length >= 2)
		{
			equlQuality[0].SetActive(goods.subType < 4 && goods.growProp != null && goods.growProp.Length > 0);
			if(goods.subType < 4)
			{
				equlQuality[1].GetComponent<UISprite>().spriteName = ToolManager.GetQualName(goods.growType);
			}
		}
		
		if(grid != null)
		{
			// Runs after the rows have been toggled so the grid positions reflect which rows are
			// now active.
			grid.Reposition();
		}
		
	}
}
