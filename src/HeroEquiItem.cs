/*
 * Shows one hero row on the equipment screen: the hero portrait plus one slot per equipment
 * subtype. Show empties every slot, then fills them from the equipped goods in GameData.SSGoods
 * whose heroId matches this hero. OnEnable repeats this with the stored hero.
 */
using UnityEngine;
using System.Collections.Generic;
public class HeroEquiItem : SlidePackItemBase,ITipsBase
{
	public	GoodsItem[] goodsItem;
	public  HeroItem heroItem;
	public HeroObject hero;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public override void ShowSlidePackItem (object item)
	{
		base.ShowSlidePackItem (item);
		hero=item as HeroObject;
		Show(hero);
	}

	public void  Show(HeroObject item)
	{
		hero=item;
		heroItem.ShowSlidePackItem((object)hero);
		for (int i = 0; i < goodsItem.Length; i++) {
			goodsItem[i].Show(null);
		}
		if(hero!=null)
		{
			List<Goods> temp=GameData.SSGoods.FindAll(x=>x.heroId==hero.id);
			for (int i = 0; i < temp.Count; i++) {
				temp[i].isSelect=false;
				// Slots are indexed by subType minus one, so subType 1 goes to goodsItem[0]. A
				// subType of 0, or one above goodsItem.Length, would index outside the array.
				goodsItem[temp[i].subType-1].Show(temp[i]);
			}
		}
	}
	void OnEnable()
	{
		Show (hero);
	}

	public void ShowTips (Vector3 vec, GameObject panel)
	{
		TipsBase.ShowTips (hero,vec,panel);
	}
}
