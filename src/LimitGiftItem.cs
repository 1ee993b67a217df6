/*
 * Shows one limited-time gift row: its cost and condition labels, its claim state from
 * InitGift.giftTypes, and a five-slot page of reward icons built from its RewardSystemInfo.
 * LimitGiftManager creates each row and calls Show(RewardSystemInfo). LeftDown and RightDown page
 * through the rewards by destroying and rebuilding the icons. GetGift sends claim command 900001.
 * CallGetGift applies a successful reply to GameData, marks the gift as claimed and refreshes the
 * manager's yb label.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一个限时礼包物品
/// </summary>
public class LimitGiftItem : MonoBehaviour
{

	public UILabel[] labText;

	/// <summary>
	/// Slot 0 is the grid parent for reward icons. Slot 2 is the template for point, gold and item
	/// icons, and slot 3 is the template for VIP and hero icons. Slots 1, 4 and 5 are toggled by
	/// claim state.
	/// </summary>
	public GameObject[] tempsObj;

	/// <summary>
	/// 0是背景显示图片，1是充值金额，2是充值VIP等级
	/// </summary>
	public UITexture[] texture;

	public RewardSystemInfo rsInfo;
	//list中总共的个数
	private int count = 0;
	//当前显示的页数
	private int index = 0;
	//1页显示5个物品
	private int len = 5;
	public LimitGiftManager manager;

	void Start ()
	{

	}
	
	void Update ()
	{
	
	}

	public void Show ()
	{
		// Reads the state by rsInfo.id, and the dictionary indexer throws if the id is absent.
		// State 1 shows tempsObj[1]. State 2, which CallGetGift sets after a successful claim,
		// shows tempsObj[4] and hides tempsObj[5]. State 0 colours labText[3] red; any other state
		// colours it green.
		tempsObj [1].SetActive (InitGift.giftTypes [rsInfo.id] == 1);
		tempsObj [4].SetActive (InitGift.giftTypes [rsInfo.id] == 2);
		tempsObj [5].SetActive (!(InitGift.giftTypes [rsInfo.id] == 2));
		if (InitGift.giftTypes [rsInfo.id] == 0) {
			labText [3].color = Color.red;
			
			
		}else{
			labText [3].color = Color.green;
		}
	}

	public void Show (RewardSystemInfo rsInfo)
	{
		this.rsInfo = rsInfo;
		gameObject.SetActive (rsInfo != null);
		if (rsInfo != null) {
			//显示信息
			labText [0].text = rsInfo.needRmb.ToString ();
			labText [1].text = rsInfo.exp_cond_subpoint.ToString ();
			labText [2].text = rsInfo.cond2.ToString ();
			labText [3].text = rsInfo.cond1.ToString ();
			Show ();
			texture [0].aynascMainTexture = IconManager.getEquipIcon (rsInfo.titleName);
			//移除所有图标
			for (int i = 0; i < tempsObj [0].transform.childCount; i++) {
				Destroy (tempsObj [0].transform.GetChild (i).gameObject);
			}
			//显示奖励图标礼包
			ShowRewardPanel (rsInfo);
		}
	}

	public void GetGift ()
	{
		EEJson j = EEJsonCreator.createJson ();
		j.setValue ("c", 900001);
		j.setValue ("id", rsInfo.id);
		LoadDataBase.loadDataBase.SendData (new GetGiftInfo (j, rsInfo.id));
	}


	public void CallGetGift (EEJson json)
	{
		// Only rs 1 is handled; any other result leaves GameData and the row unchanged.
		int rs = json.getInt ("rs");
		if (rs == 1) {
			
			//更新数据
			if (json.hasKey ("gold"))
				GameData.role.gd = json.getInt ("gold");
			if (json.hasKey ("point"))
				GameData.role.yb = json.getInt ("point");
			GuanKaUIInfo.needUpdateUI = true;
			MainUI.needUpdateUI = true;
			if (json.hasKey ("items")) {   //礼品
				Goods[] goods = Goods.GetArray (json, "items");
				for (int i = 0; i < goods.Length; i++) {
					// If a reward good's id is already in the bag, that entry's num is overwritten
					// with the reply's value rather than added to. A new id is completed with
					// GetDate and appended.
					List<Goods> goods_g = GameData.BBGoods.FindAll (x => x.id.Equals (goods [i].id));
					if (goods_g.Count > 0) {
						goods_g [0].num = goods [i].num;
					} else {
						goods [i].GetDate ();
						GameData.BBGoods.Add (goods [i]);
					}
				}
			}
			if (json.hasKey ("heros")) { //侠客
				HeroObject[] hero = HeroObject.GetArray (json, "heros");
				foreach (HeroObject var in hero) {
					var.Copy ();
				}
				List<HeroObject> temp = new List<HeroObject> (GameData.heros);
				temp.AddRange (hero);
				GameData.heros = temp.ToArray ();
			}
			if (json.hasKey ("limit") && json.getInt ("limit") == 0) { //领取限时礼包
				InitGift.giftTypes [rsInfo.id] = 2;
				tempsObj [1].SetActive (false);
				tempsObj [4].SetActive (true);
			}
			//数据变化
			if (json.hasKey ("vip")) {
				GameData.role.vip = json.getInt ("vip");
			}
			if (json.hasKey ("vipPoint")) {
				GameData.role.vipPoint = json.getInt ("vipPoint");
			}
			MainUI.updateData = true;
			// Every successful reply marks the gift as state 2. The limit check above also swaps
			// tempsObj[1] for tempsObj[4] at once.
			InitGift.giftTypes [rsInfo.id] = 2;
			GameData.SetHeroSoul (json);
			manager.ShowYB ();

		}
	}

	public void ShowRewardPanel (RewardSystemInfo info)
	{
		// Walks all rewards in a fixed order: point, gold, VIP, items, heroes. Every reward is
		// counted in count, but only those at positions index*5 to index*5+4 are instantiated.
		// Example: with 7 rewards and index 1, only positions 5 and 6 get icons, and count ends at
		// 7 for RightDown to check.
		count = 0;
		if (info.exp_reward_givepoint > 0) {
			if (count >= index * 5 && count < index * 5 + 5) {
				GameObject gift = Instantiate (tempsObj [2]) as GameObject;
				gift.transform.parent = tempsObj [0].transform;
				gift.transform.localScale = Vector3.one;
				gift.transform.localPosition = new Vector3 (0, 0, -1);
				gift.name = ToolManager.NumToString (count, 2);
				GiftItem item = gift.GetComponent<GiftItem> ();
				item.Show (new Goods {
                    iconName="point",
					name = "元宝",
					num = info.exp_reward_givepoint
				}
				);
				gift.SetActive (true);
			}
			count++;
		}
		if (info.exp_reward_givegold > 0) {
			if (count >= index * 5 && count < index * 5 + 5) {
				GameObject gift = Instantiate (tempsObj [2]) as GameObject;
				gift.transform.parent = tempsObj [0].transform;
				gift.transform.localScale = Vector3.one;
				gift.transform.localPosition = new Vector3 (0, 0, -1);
				gift.name = ToolManager.NumToString (count, 2);
				GiftItem item = gift.GetComponent<GiftItem> ();
				item.Show (new Goods {
					iconName="gold",
					name = "金钱",
					num = info.exp_reward_givegold
				}
				);
			}
			count++;
		}
		if (info.exp_reward_givevip > 0) {
			// The VIP entry is built only on its page and is parented under the grid.
			if (count >= index * 5 && count < index * 5 + 5) {
			GameObject gift1 = Instantiate (tempsObj [3]) as GameObject;
			gift1.transform.parent = tempsObj [0].transform;
			gift1.transform.localScale = Vector3.one;
			gift1.transform.localPosition = new Vector3 (0, 0, -1);
			gift1.name = ToolManager.NumToString (count, 2);
			GiftItem item1 = gift1.GetComponent<GiftItem> ();
			item1.Show (new Goods {
                iconName="NewUI_v001_SC_Vip",
				name = "VIP",
				num = info.exp_reward_givevip
			}
			);
			}
			count++;
		}

		if (info.exp_reward_giveitem.Trim ().Length > 0) {
			// giveitem is a flat comma list of goods-id and quantity pairs, so "a,2,b,5" yields
			// two entries. An odd trailing element is dropped by the Length / 2 bound.
			string[] items = info.exp_reward_giveitem.Split (',');
			for (int i = 0; i < items.Length / 2; i++) {
				if (count >= index * 5 && count < index * 5 + 5) {
					GameObject gift = Instantiate (tempsObj [2]) as GameObject;
					gift.transform.parent = tempsObj [0].transform;
					gift.transform.localScale = Vector3.one;
					gift.transform.localPosition = new Vector3 (0, 0, -1);
					gift.name = ToolManager.NumToString (count, 2);
					GiftItem item = gift.GetComponent<GiftItem> ();
					Goods goods = GameData.allGoods [items [i * 2]];
					goods.num = int.Parse (items [i * 2 + 1]);
					item.Show (goods);
				}
				count++;
			}
		}
		if (info.exp_reward_givehero.Trim ().Length > 0) {
			// givehero is read in triples: the first field is the heroData2 key and the third is
			// the count shown; the second is not read here.
			string[] heros = info.exp_reward_givehero.Split (',');
			for (int i = 0; i < heros.Length / 3; i++) {
				if (count >= index * 5 && count < index * 5 + 5) {
					GameObject gift = Instantiate (tempsObj [3]) as GameObject;
					gift.transform.parent = tempsObj [0].transform;
					gift.transform.localScale = Vector3.one;
					gift.transform.localPosition = new Vector3 (0, 0, -1);
					gift.name = ToolManager.NumToString (count, 2);
					GiftItem item = gift.GetComponent<GiftItem> ();
					HeroObject hero = GameData.heroData2 [int.Parse (heros [i * 3])];
					item.Show (hero, int.Parse (heros [i * 3 + 2]));
					gift.SetActive (true);
				}
				count++;
			}
		}
		// The 0.1 s delay lets the grid lay out after the icons destroyed earlier this frame are
		// gone.
		Invoke ("Reposition", 0.1f);
	}


	public void Reposition ()
	{
		tempsObj [0].GetComponent<UIGrid> ().RepositionByAll ();
	}

	public void LeftDown ()
	{
		if (index > 0) {
			index--;
			Move ();
		}
	}

	public void RightDown ()
	{
		// Advances only while entries remain past the current page. With count 7, index 0 gives 7
		// > 5 and moves to page 1, where 2 > 5 stops any further move.
		if (count - index * 5 > 5) {
			index++;
			Move ();
		}
	}

	public void Move ()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
		// and every old icon is removed.
		for (int i = 0; i < tempsObj [0].transform.childCount; i++) {
			Destroy (tempsObj [0].transform.GetChild (i).gameObject);
		}
		ShowRewardPanel (rsInfo);
	}
}
