/*
 * Fills one slide-list page with a fight reward record: its win count as digit sprites and one
 * child entry per non-zero reward field, all placed under the UIGrid on panel[0]. Currency-type
 * rewards (gold, point, stone, practice) and items use the panel[2] template, and the hero reward
 * uses panel[1]. Entries are created in a fixed order and named by their creation index.
 * Repositioning is run a short delay later.
 */
using UnityEngine;

public class DuelRewardItem : SlidePackItemBase 
{
	public GameObject[] panel;
	public UISprite[] number; //数字

	FightRewardInfo info;

	/// <summary>
	/// Items that are not FightRewardInfo leave info null and the page is not redrawn.
	/// </summary>
	public override void ShowSlidePackItem(object item)
	{
		base.ShowSlidePackItem(item);
		info = item as FightRewardInfo;
		if (info != null)
		{
			Show();
		}
	}

	public void Show()
	{
		// Clears the entries from the last record before building new ones. Destroy takes effect
		// only at the end of the frame, and the delayed Sort at the end runs after that.
		DuelRewardGoodsItem[] itemsTemp = panel[0].GetComponentsInChildren<DuelRewardGoodsItem>();
		for (int i = 0; i < itemsTemp.Length; i++)
		{
			Destroy(itemsTemp[i].gameObject);
		}

        Debug.Log(info);
        // For example, winTimes 12 shows "2-1" and "2-2", while a value below 10 hides the tens
        // sprite.
        number[0].gameObject.SetActive(info.winTimes >= 10);
        number[0].spriteName = "2-" + info.winTimes / 10;
        number[1].spriteName = "2-" + info.winTimes % 10;

		#region 战报
		// Counts the entries created so far. Each entry is named with the current value before it
		// is increased, so names run "0", "1", "2", and so on.
		int count = 0;
		if (info.exp_reward_givegold > 0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			// tips
			drgi.count = string.Format("可获得 {0} 点银两", info.exp_reward_givegold);
			drgi.Show("gold", "Icon", "金钱", info.exp_reward_givegold.ToString());
			count++;
		}
		if (info.exp_reward_givepoint > 0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			drgi.count = string.Format("可获得 {0} 点元宝", info.exp_reward_givepoint);
			drgi.Show("point", "Icon", "元宝", info.exp_reward_givepoint.ToString());
			count++;
		}
		if (info.exp_reward_givestone > 0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			drgi.count = string.Format("可获得 {0} 点强化石", info.exp_reward_givestone);
			drgi.Show("qhs", "Icon", "强化石", info.exp_reward_givestone.ToString());
			count++;
		}
		if (info.exp_reward_givepractice > 0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			drgi.count = string.Format("可获得 {0} 点修为", info.exp_reward_givepractice);
			drgi.Show("xiuwei", "Icon", "修为", info.exp_reward_givepractice.ToString());
			count++;
		}
		if (info.exp_reward_givehero>0)
		{
			GameObject obj = GameObject.Instantiate(panel[1]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			// The reward field holds the hero id and is looked up in heroData2. showHeroType must
			// come before Show so that the hero branch and the hero background are used.
			HeroObject hero = GameData.heroData2[info.exp_reward_givehero];
			drgi.showHeroType(hero);
			drgi.Show(ClientResData.getClientRes(hero.modeId).iconName, string.Empty, hero.name, info.exp_reward_givehero_num.ToString());
			count++;
		}
		if (info.exp_reward_giveitem1>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			// Item ids are stored as numbers and turned into strings to key allGoods. The amount
			// shown comes from the matching _num field.
			Goods goods = GameData.allGoods[info.exp_reward_giveitem1.ToString()];
			drgi.goods = goods;
			drgi.Show(goods.iconName, string.Empty, goods.name, info.exp_reward_giveitem_num1.ToString());
			count++;
		}
		if (info.exp_reward_giveitem2>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			Goods goods = GameData.allGoods[info.exp_reward_giveitem2.ToString()];
			drgi.goods = goods;
			drgi.Show(goods.iconName, string.Empty, goods.name, info.exp_reward_giveitem_num2.ToString());
			count++;
		}
		if (info.exp_reward_giveitem3>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			Goods goods = GameData.allGoods[info.exp_reward_giveitem3.ToString()];
			drgi.goods = goods;
			drgi.Show(goods.iconName, string.Empty, goods.name, info.exp_reward_giveitem_num3.ToString());
			count++;
		}
		if (info.exp_reward_giveitem4>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			Goods goods = GameData.allGoods[info.exp_reward_giveitem4.ToString()];
			drgi.goods = goods;
			drgi.Show(goods.iconName, string.Empty, goods.name, info.exp_reward_giveitem_num4.ToString());
			count++;
		}
		if (info.exp_reward_giveitem5>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			Goods goods = GameData.allGoods[info.exp_reward_giveitem5.ToString()];
			drgi.goods = goods;
			drgi.Show(goods.iconName, string.Empty, goods.name, info.exp_reward_giveitem_num5.ToString());
			count++;
		}
		if (info.exp_reward_givebox>0)
		{
			GameObject obj = GameObject.Instantiate(panel[2]) as GameObject;
			obj.transform.parent = panel[0].transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = count.ToString();
			DuelRewardGoodsItem drgi = obj.GetComponent<DuelRewardGoodsItem>();
			Goods goods = GameData.allGoods[info.exp_reward_givebox.ToString()];
			drgi.goods = goods;
			// A box reward always shows the amount "1".
			drgi.Show(goods.iconName, string.Empty, goods.name, "1");
			count++;
		}
		#endregion

		// Repositions the grid 0.1 seconds later, after the destroyed old entries have left the
		// hierarchy.
		Invoke("Sort", 0.1f);
	}

	public void Sort()
	{
		panel[0].GetComponent<UIGrid>().repositionNow = true;
	}
}
