/*
 * Drives the equipment strengthening panel: it lists heroes that have goods tied to them and the
 * backpack goods, previews an item's next level and sends strengthen requests. Clicks arrive in
 * ClickItem. For a plain item it asks the server for next-level data through GetNextItem. In book
 * mode it builds a local preview from the chosen books through CreatItemstrengthCO. Replies come
 * back through UpDataPanel, which routes code 400016 to CallGetNextItem and 400014 to
 * CallStrengthenGoods, and these fill SetGoodsPanel or SetBookPanel. SelectItem, currGoodsItem,
 * books, isBook and IsSend are state shared across all these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 装备强化Manager。
/// </summary>
public class StrengthenManager : ManagerBase
{
	public UILabel[] labGoodsText;
	public UILabel[] labBookText;
	public UILabel2[] labText2;
	public GoodsItem goods;
	public GameObject[] panel;
	public GameObject[] proObj;
	/// <summary>
	/// True when the selected slot has goodsType 4; previews are then computed locally and
	/// strengthen requests carry the picked book ids.
	/// </summary>
	public bool isBook;
	public bool isSendBook;
	/// <summary>
	/// Books picked as material for the selected item, kept in the order they were picked, because
	/// over-limit trimming always removes the last one added.
	/// </summary>
	public List<Goods> books = new List<Goods> ();
	public GoodsItem SelectItem;
	public GoodsItem currGoodsItem;
	/// <summary>
	/// Set when a strengthen request is sent and cleared when its reply is handled; ClickItem
	/// ignores clicks while it is set.
	/// </summary>
	bool IsSend = false;
	public UISlider slider;
	public UISprite[] sprites;
	private int type;

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
	
	void OnEnable ()
	{
		// Cleared on each enable, so clicks work again even if a strengthen reply never came
		// before the panel was hidden.
		IsSend = false;

		// The hero list is rebuilt 0.05 seconds later through ReloadData, not inline.
		Invoke ("ReloadData", 0.05f);

		goods.Show (null);
		SetGoodsPanel (null, null);
		labBookText [1].text = (labGoodsText [9].text = GameData.role.qhs.ToString ());
		proObj [3].SetActive (false);
		proObj [4].SetActive (false);
		// proObj[2] is shown only while books are still picked.
		proObj [2].SetActive (books.Count > 0);
		LoadDataBase.profilerPanel = this;
	}
	
	public void ReloadData ()
	{
		StartCoroutine (ReloadHero ());
	}
	
	public override void UpDataPanel ()
	{
		base.UpDataPanel ();
	}
	
	public override void UpDataPanel (DataBase data)
	{
		base.UpDataPanel (data);
		switch (data.C) {
		case 400014:
			{
				CallStrengthenGoods (data.Json);
				break;
			}
		case 400016:
			{
				CallGetNextItem (data.Json);
				break;
			}
		default:
			break;
		}
	}
	
	public override void ClickItem (object obj)
	{
		base.ClickItem (obj);
		// Clicks are dropped while a strengthen request waits for its reply.
		if (IsSend) {
			return;
		}
		GoodsItem gItem = obj as GoodsItem;
		if (gItem != null) {
			// A positive goodsType picks the item to strengthen. Type 4 switches to the book
			// layout and reloads backpack goods of subType 4; any other type uses the plain goods
			// layout and drops picked books.
			if (gItem.goodsType > 0) {
				panel [0].SetActive (gItem.goodsType == 4);
				panel [1].SetActive (gItem.goodsType != 4);
				proObj [4].SetActive (gItem.goodsType == 4);
				proObj [3].SetActive (gItem.goodsType != 4);

				if (gItem.goodsType == 4) {
					books.Clear ();
					ReloadGoods (4);
					isBook = true;
				} else {
					books.Clear ();
					isBook = false;
				}
				// The selection highlight moves from the previous item to this one.
				if (SelectItem != null) {
					SelectItem.isSelect = false;
				}
			
				SelectItem = gItem;
			
				if (SelectItem != null) {
					SelectItem.isSelect = true;
				}
			} else {
				// Otherwise only goods of subType 4 react: each click toggles the entry in or out
				// of books and updates proObj[2].
				if (gItem.goods != null && gItem.goods.subType == 4) {
					UnityEngine.Debug.Log (gItem.goods.name);
					gItem.isSelect = !gItem.isSelect;
					if (gItem.isSelect) {
						books.Add (gItem.goods);
					} else {
						if (books.Contains (gItem.goods)) {
							books.Remove (gItem.goods);
						}
					}
					proObj [2].SetActive (books.Count > 0);
				}
			}
			currGoodsItem = gItem;
			// Plain items ask the server for next-level data. In book mode the preview is computed
			// locally, and an empty slot of positive type just clears the book panel.
			if (!isBook) {
				GetNextItem (gItem, gItem.goodsType);
			} else {
				if (gItem.goods != null) {
					CreatItemstrengthCO ();
				} else {
					if (gItem.goodsType > 0) {
						SetBookPanel (null, null);
					}
				}
			}

			GameData.ShowIdtPanel (2, 8);
		}
	}
	//创建武将
	public void CreatHero ()
	{
		// Keeps only heroes with at least one SSGoods entry whose heroId equals their id.
		List<object> heros = new List<object> ();
		for (int i = 0; i < GameData.heros.Length; i++) {
			if (GameData.SSGoods.FindAll (x => x.heroId != null && x.heroId.Equals (GameData.heros [i].id)).Count > 0) {
				heros.Add (GameData.heros [i]);
			}
		}
		heros.Sort ();
		SlidePack mSlidePack = proObj [0].GetComponent<SlidePack> ();
		mSlidePack.InitSlidePackContent (heros);
	}
	//创建装备
	public void CreatGoods (int subType)
	{
		// Collects BBGoods entries of itemType 1 with the given subType, clearing their selection
		// flag, and hands them to the SlidePack on proObj[1].
		List<object> goods = new List<object> ();
		GameData.allMiJiGoods.Sort (CompareTo);
		for (int i = 0; i < GameData.BBGoods.Count; i++) {
			if (GameData.BBGoods [i].itemType == 1 && GameData.BBGoods [i].subType == subType) {
				GameData.BBGoods [i].isSelect = false;
				goods.Add (GameData.BBGoods [i]);
			}
		}
		SlidePack mSlidePack = proObj [1].GetComponent<SlidePack> ();
		mSlidePack.InitSlidePackContent (goods);
	}

	private int CompareTo (Goods x, Goods y)
	{
		// Orders goods by grid value, lowest first.
		return x.grid.CompareTo (y.grid);
	}
	//设置装备科目
	public void SetGoodsPanel (Goods goods, itemstrengthCO next)
	{
		UnityEngine.Debug.Log (goods);
		UnityEngine.Debug.Log (next);
		// this.goods is the preview GoodsItem and the goods parameter shadows it; the preview
		// shows only when both an item and its next-level data exist.
		this.goods.gameObject.SetActive (goods != null && next != null);
		if (goods != null && next != null) {
			// With needPoint 0, proObj[5] is shown. Any other value is written to
			// labGoodsText[12], which OneKey2 later passes on as the cost, and proObj[6] is shown.
			if (next.needPoint == 0) {
				proObj [5].SetActive (true);
				proObj [6].SetActive (false);
			} else {
				labGoodsText [12].text = next.needPoint.ToString ();
				proObj [5].SetActive (false);
				proObj [6].SetActive (true);
			}
			proObj [3].SetActive (true);

			// Only one stat row is shown: the first of attack, defence and health whose next value
			// is higher. With att going from 10 to 12, the attack row is used even if others also
			// grow. If none grows, the row keeps its old text.
			if (next.nextAtt > next.att) {
				labGoodsText [0].text = next.att.ToString ();
				labText2 [0].text = "攻  击：";
				labGoodsText [6].text = next.nextAtt.ToString ();
			} else if (next.def < next.nextDef) {
				labGoodsText [0].text = next.def.ToString ();
				labText2 [0].text = "防  御：";
				labGoodsText [6].text = next.nextDef.ToString ();
			} else if (next.hp < next.nextHp) {
				labGoodsText [0].text = next.hp.ToString ();
				labText2 [0].text = "生  命：";
				labGoodsText [6].text = next.nextHp.ToString ();
			}
			labGoodsText [1].text = next.itemLevel.ToString ();
			labGoodsText [7].text = next.nextItemLevel.ToString ();
			labGoodsText [3].text = next.itemNum.ToString ();
			
			// The name label takes an outlined colour from the item's qual, given as 0–255 RGB and
			// scaled to Unity's 0–1 range.
			int charLv = goods.qual;
			float[] rgb = HeroObject.GetZBFontColor (charLv);
			labGoodsText [5].color = new Color (rgb [0] / 255f, rgb [1] / 255f,
				rgb [2] / 255f, 1f);
			labGoodsText [5].effectStyle = UILabel.Effect.Outline;

			labGoodsText [5].text = goods.name;
			// The selected Goods instance itself takes the current-level stats from next, so both
			// SelectItem and the preview show them.
			goods.def = next.def;
			goods.att = next.att;
			goods.hp = next.hp;
			goods.itemLevel = next.itemLevel;
			SelectItem.Show (goods);
			this.goods.Show (goods);
		} else {
			proObj [3].SetActive (false);
			for (int i = 0; i < labGoodsText.Length; i++) {
				if (labGoodsText [i] != null) {
					labGoodsText [i].text = string.Empty;
				}
			}	
		}
		// Both currency labels show GameData.role.qhs whichever branch ran.
		labBookText [1].text = (labGoodsText [9].text = GameData.role.qhs.ToString ());
	}
    //设置典籍科目

	public void SetBookPanel (Goods goods, itemstrengthCO next)
	{
		// The goods preview is hidden in book mode. Labels are filled from next, or all cleared
		// when either argument is null.
		this.goods.gameObject.SetActive (false);
		if (goods != null && next != null) {
			proObj [4].SetActive (true);
			labBookText [0].text = next.itemNum.ToString ();
			labBookText [2].text = next.def.ToString ();
			labBookText [4].text = next.att.ToString ();
			labBookText [5].text = next.hp.ToString ();

			labBookText [6].text = next.nextDef.ToString ();
			labBookText [8].text = next.nextAtt.ToString ();
			labBookText [9].text = next.nextHp.ToString ();

			labBookText [10].text = next.itemLevel.ToString ();
			labBookText [11].text = next.nextItemLevel.ToString ();

			// The bonus row shows the first of attImpose, exAtt and exHurt whose next-level value
			// is positive, formatted through ToolManager.BookBonus; with none, the row label and
			// current value are blanked.
			if (next.nextAttImpose > 0) {
				labText2 [1].text = "怒气加成：";
				labBookText [3].text = next.attImpose.ToString ();
				labBookText [7].text = ToolManager.BookBonus (next.nextAttImpose);
			} else if (next.nextExAtt > 0) {
				labText2 [1].text = "怒气技加成：";
				labBookText [3].text = ToolManager.BookBonus (next.exAtt);
				labBookText [7].text = ToolManager.BookBonus (next.nextExAtt);
			} else if (next.nextExHurt > 0) {
				labText2 [1].text = "怒气技减免：";
				labBookText [3].text = ToolManager.BookBonus (next.exHurt);
				labBookText [7].text =ToolManager.BookBonus (next.nextExHurt);
			} else {
				labText2 [1].text = string.Empty;
				labBookText [3].text = string.Empty;
			}
		} else {
			proObj [4].SetActive (false);
			for (int i = 0; i < labBookText.Length; i++) {
				if (labBookText [i] != null) {
					labBookText [i].text = string.Empty;
				}
			}	
		}
	}
    //获取下一物品
	public void GetNextItem (GoodsItem gItem, int subType)
	{
		// An empty slot has nothing to query, so the panel is just cleared.
		if (gItem.goods == null) {
			SetGoodsPanel (null, null);
			return;
		}
		// The mode is captured at send time so CallGetNextItem fills the panel matching it, even
		// if isBook changes before the reply.
		isSendBook = isBook;
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 400015);
		json.setValue ("id", gItem.goods.id);
		// Slot type 4 also sends the picked book ids as id1, as a comma list from GetBookId.
		if (subType == 4) {
			json.setValue ("id1", GetBookId ());
		}
		LoadDataBase.loadDataBase.SendData (new GetNextItemInfo (json));
	}
    //获取下一物品回调

	public void CallGetNextItem (EEJson json)
	{
		// Only rs 1 is handled; any other result leaves the panels as they were. The needPoint
		// handling repeats SetGoodsPanel's, so the cost controls also update when the book panel
		// is filled.
		int rs = json.getInt ("rs");
		if (rs == 1) {
			itemstrengthCO next = new itemstrengthCO ();
			next.fromJson (json.getJson ("stength"));
			if (next.needPoint == 0) {
				proObj [5].SetActive (true);
				proObj [6].SetActive (false);
			} else {
				labGoodsText [12].text = next.needPoint.ToString ();
				proObj [5].SetActive (false);
				proObj [6].SetActive (true);
			}
			if (isSendBook) {
				SetBookPanel (currGoodsItem.goods, next);
			} else {
				SetGoodsPanel (currGoodsItem.goods, next);
			}
		}
	}

	public void OneKey1 () //灵珠强化批量免费
	{
		// Same checks as StrengthenGoods; the request differs only by type 1.
		if (SelectItem == null || SelectItem.goods == null) {
			return;
		}
		if (isBook && books.Count == 0) {
			GameData.ShowMsgPanel (GameData.MsgData ["130007"]);
			return;
		}
		if (books.Count > 0) {
			isBook = true;
		}
		IsSend = true;
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 400013);
		json.setValue ("id", SelectItem.goods.id);
		json.setValue ("type", 1);
		if (isBook) {
			json.setValue ("id1", GetBookId ());     
		}
		LoadDataBase.loadDataBase.SendData (new StrengthenGoodsinfo (json));
	}

	public void OneKey2 ()  //灵珠强化批量消耗元宝
	{
		if (SelectItem == null || SelectItem.goods == null) {
			return;
		}
		if (isBook && books.Count == 0) {
			GameData.ShowMsgPanel (GameData.MsgData ["130007"]);
			return;
		}
		if (books.Count > 0) {
			isBook = true;
		}
		// Nothing is sent here. The pay note opens with the cost text from labGoodsText[12], and
		// Shopping, passed as its callback, sends the request.
		GamePayNoteSystem.getInstance().open (Shopping,"强化", labGoodsText [12].text);
	}

	public void Shopping (object sender, System.EventArgs e)
	{
		// Sends type 2, relying on SelectItem and isBook as OneKey2 left them.
		IsSend = true;
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 400013);
		json.setValue ("id", SelectItem.goods.id);
		json.setValue ("type", 2);
		if (isBook) {
			json.setValue ("id1", GetBookId ());     
		}
		LoadDataBase.loadDataBase.SendData (new StrengthenGoodsinfo (json));
	}
    //获取典籍IDs
	public string GetBookId ()
	{
		// Joins book ids with commas and trims the trailing one: ids 11 and 12 give 11,12, and an
		// empty list gives an empty string.
		string ids = string.Empty;
		for (int i = 0; i < books.Count; i++) {
			ids += books [i].id + ",";
		}
		if (ids.Length > 0) {
			ids = ids.Substring (0, ids.Length - 1);
		} else {
			ids = string.Empty;
		}
		return ids;
	}
    //重置典籍列表
	public void Reset ()
	{
		// Rebuilds the backpack list first, which resets each entry's isSelect. It then empties
		// books and recomputes the preview with no books.
		ReloadGoods (4);
		books.Clear ();
		CreatItemstrengthCO ();
	}
    //计算使用典籍增加的属性和经验值

	public void CreatItemstrengthCO ()
	{
		if (SelectItem == null || SelectItem.goods == null) {
			return;
		}
		// An item already at the maximum level cannot take more books, so the most recently picked
		// one is dropped and the last clicked entry is deselected.
		if (SelectItem.goods.itemLevel == ToolManager.GetMaxLevel ()) {
			if (books.Count > 0) {
				books.RemoveAt (books.Count - 1);
				currGoodsItem.isSelect = false;
			}
			proObj [2].SetActive (books.Count > 0);
		}
		itemstrengthCO next = new itemstrengthCO ();
		// Per book, exp gain is addExp from expData[300 + qual][itemLevel], raised by 2% per
		// ChuanGongTa level and rounded up: addExp 100 at building level 5 gives 110. Gold is 10 ×
		// ceil(qual² × 1.02^level × (level + 1) / 2 × 2.4), so qual 2 at level 0 costs 10 ×
		// ceil(4.8) = 50.
		for (int i = 0; i < books.Count; i++) {
			UnityEngine.Debug.Log (books [i].baseId);
			UnityEngine.Debug.Log (GameData.expData [300 + books [i].qual]);
			//计算使用经验
			next.exp += Mathf.CeilToInt (GameData.expData [300 + books [i].qual] [books [i].itemLevel].addExp
                         * (1 + 0.02f * GameData.MyBuilds [BuildingType.ChuanGongTa].level));
			//计算金币消耗
			next.needGold += 10 * Mathf.CeilToInt (Mathf.Pow (books [i].qual, 2) * Mathf.Pow (1.02f, books [i].itemLevel)
				                     * (books [i].itemLevel + 1) / 2 * 2.4f);
			next.itemNum += GameData.expData [300 + books [i].qual] [books [i].itemLevel].addExp / 5;
		}
		
		// Starting at the current level, whole level thresholds are subtracted until the remainder
		// falls short. Exp 30 plus 100 with thresholds 50, 60 and 80 ends two levels up with 20 of
		// 80, so the slider reads 0.25.
		int temp = SelectItem.goods.itemLevel;
		int nextExp = SelectItem.goods.exp + next.exp;
		while (nextExp >= GameData.expData [300 + SelectItem.goods.qual] [temp].exp) {
			nextExp -= GameData.expData [300 + SelectItem.goods.qual] [temp++].exp;
		}
		labBookText [10].text = SelectItem.goods.itemLevel.ToString ();
		labBookText [10].text = temp.ToString ();
		slider.sliderValue = (float)nextExp / GameData.expData [300 + SelectItem.goods.qual] [temp].exp;
		labGoodsText [11].text = string.Format ("EXP:{0}/{1}", nextExp, GameData.expData [300 + SelectItem.goods.qual] [temp].exp);
		//超出强化等级上限取消最后一个的典籍
		if (temp > ToolManager.GetMaxLevel () && books.Count > 0) {
			if (books.Count > 0) {
				books.RemoveAt (books.Count - 1);
				currGoodsItem.isSelect = false;

				CreatItemstrengthCO ();
			}
			proObj [2].SetActive (books.Count > 0);
			GameData.ShowMsgPanel (GameData.MsgData ["130001"]);
			return;
		}
		// Each stat is the base value plus level × the per-level value from strengthData, divided
		// by 100 (by 10000 for the bonus fields). Base att 50 with per-level 200 gives 56 at level
		// 3 and 58 for the next level.
		next.nextAtt = GameData.allGoods [SelectItem.goods.baseId].att
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].att / 100;
		next.nextDef = GameData.allGoods [SelectItem.goods.baseId].def
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].def / 100;
		next.nextHp = GameData.allGoods [SelectItem.goods.baseId].hp
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].hp / 100;
		
		next.nextAttImpose = GameData.allGoods [SelectItem.goods.baseId].attImpose
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].attImpose / 10000;
		next.nextExAtt = GameData.allGoods [SelectItem.goods.baseId].exAtt
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].exAtt / 10000;
		next.nextExHurt = GameData.allGoods [SelectItem.goods.baseId].exHurt
		+ (temp + 1) * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].exHurt / 10000;
		next.nextItemLevel = (temp + 1);
		
		next.att = GameData.allGoods [SelectItem.goods.baseId].att
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].att / 100;
		next.def = GameData.allGoods [SelectItem.goods.baseId].def
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].def / 100;
		next.hp = GameData.allGoods [SelectItem.goods.baseId].hp
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].hp / 100;
		next.itemLevel = temp;

		next.attImpose = GameData.allGoods [SelectItem.goods.baseId].attImpose
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].attImpose / 10000;
		next.exHurt = GameData.allGoods [SelectItem.goods.baseId].exHurt
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].exHurt / 10000;
		next.exAtt = GameData.allGoods [SelectItem.goods.baseId].exAtt
		+ temp * GameData.strengthData [int.Parse (SelectItem.goods.baseId)] [SelectItem.goods.qual].exAtt / 10000;

		SetBookPanel (SelectItem.goods, next);
	}
    //强化
	public void StrengthenGoods ()
	{
		if (SelectItem == null || SelectItem.goods == null) {
			return;
		}
		if (isBook && books.Count == 0) {
			GameData.ShowMsgPanel (GameData.MsgData ["130007"]);
			return;
		}
		// Picked books force book mode so their ids go out as id1. Type 0 marks this plain
		// strengthen; OneKey1 sends 1 and Shopping sends 2.
		if (books.Count > 0) {
			isBook = true;
		}
		// Blocks ClickItem until CallStrengthenGoods runs.
		IsSend = true;
		EEJson json = EEJsonCreator.createJson ();
		json.setValue ("c", 400013);
		json.setValue ("id", SelectItem.goods.id);
		json.setValue ("type", 0);
		if (isBook) {
			json.setValue ("id1", GetBookId ());     
		}
		LoadDataBase.loadDataBase.SendData (new StrengthenGoodsinfo (json));
	}
    //强化回调

	public void CallStrengthenGoods (EEJson json)
	{
		int rs = json.getInt ("rs");
		if (rs == 1) {
			itemstrengthCO next = new itemstrengthCO ();
			next.fromJson (json.getJson ("nextItem"));
			// In book mode the consumed books are removed from BBGoods before Reset rebuilds the
			// backpack list, so they drop out of it; the preview is then recomputed for the
			// selected item.
			if (isBook) {
				SetBookPanel (currGoodsItem.goods, next);
			
				for (int i = 0; i < books.Count; i++) {
					GameData.BBGoods.Remove (books [i]);
				}
				Reset ();
				SelectItem.Show (SelectItem.goods);
				CreatItemstrengthCO ();
			} else {
				SetGoodsPanel (currGoodsItem.goods, next);
			}
			labBookText [1].text = (labGoodsText [9].text = GameData.role.qhs.ToString ());
		}
		// Cleared whatever rs is, so a failed request also unblocks clicks.
		IsSend = false;
	}
    //刷新武将列表
	public IEnumerator ReloadHero ()
	{
		// Cutting is off while rows are rebuilt; SortHero turns it back on after repositioning.
		proObj [0].GetComponent<UIGrid> ().isCutObjects = false;
		// Same filter as CreatHero: heroes with at least one SSGoods entry tied to their id.
		List<HeroObject> heros = new List<HeroObject> ();
		for (int i = 0; i < GameData.heros.Length; i++) {
			if (GameData.SSGoods.FindAll (x => x.heroId != null && x.heroId.Equals (GameData.heros [i].id)).Count > 0) {
				heros.Add (GameData.heros [i]);
			}
		}
		heros.Sort ();

		int tfCount = proObj [0].transform.GetChildCount ();
		List<GameObject> hei = new List<GameObject> ();
		for (int i = 0; i < tfCount; i++) {
			hei.Add (proObj [0].transform.GetChild (i).gameObject);
		}
		// At least four rows exist; with two heroes, rows 2 and 3 get a null hero.
		int gridCount = heros.Count < 4 ? 4 : heros.Count;
		for (int i = 0; i < gridCount; i++) {
			GameObject heroItem = null;
			if (i < hei.Count) {
				heroItem = hei [i].gameObject;
			} else {
				heroItem = Instantiate (proObj [7]) as GameObject;
				heroItem.transform.parent = proObj [0].transform;
				heroItem.transform.localScale = Vector3.one;
				if (i == 0) {
					heroItem.GetComponent<HeroEquiItem> ().goodsItem [0].gameObject.name = "QH000";
				}
			}
			// Rows are named with zero padding to three digits: 7 becomes 007 and 12 becomes 012.
			heroItem.name = i.ToString ().Length < 3 ? (i.ToString ().Length < 2 ? "00" + i : "0" + i) : i.ToString ();
			HeroEquiItem hii = heroItem.GetComponent<HeroEquiItem> ();
			if (i < heros.Count) {
				hii.hero = heros [i];
			} else {
				hii.hero = null;
			}
			// Inactive rows under index 5 are switched on; rows from index 5 on are switched off.
			if (i < 5 && !NGUITools.GetActive (heroItem)) {
				if (i < heros.Count && heroItem.activeInHierarchy) {
					hii.Show (heros [i]);
				}

				heroItem.SetActive (true);
			}
			if (i >= 5 && NGUITools.GetActive (heroItem)) {
				heroItem.SetActive (false);
			}
			// Waits 0.01 seconds per row, so the rebuild spans several frames.
			yield return new WaitForSeconds (0.01f);
		}
		
		// Rows left over beyond the needed count are destroyed.
		if (hei.Count > gridCount && gridCount >= 4) {
			for (int i = gridCount; i < hei.Count; i++) {
				Destroy (hei [i].gameObject);
			}
		}
		
		SortHero ();

		// If GameData.currIdtItem is id 2 at step 7 once the list is built, that Idt panel is
		// hidden and shown again.
		if (GameData.currIdtItem != null && GameData.currIdtItem.id == 2 && GameData.currIdtItem.stepId == 7) {
			GameData.HideIdtPanel ();
			GameData.ShowIdtPanel (2, 7);
		}
	}

	public void SortHero ()
	{
		// Resets the list's offset to y 58 and its clip centre to y -240 before repositioning,
		// then turns cutting back on.
		Vector3 pos = proObj [0].transform.localPosition;
		pos.y = 58f;
		proObj [0].transform.localPosition = pos;
		
		Vector4 t = proObj [0].GetComponent<UIPanel> ().clipRange;
		t.y = -240f;
		proObj [0].GetComponent<UIPanel> ().clipRange = t;
		
		proObj [0].GetComponent<UIGrid> ().RepositionByAll ();
		proObj [0].GetComponent<UIGrid> ().isCutObjects = true;
	}

	public void ReloadGoods (int subType)
	{
		proObj [1].GetComponent<UIGrid> ().isCutObjects = false;
		// subType 0 takes every itemType 1 entry. BBGoods itself is re-sorted by grid, and
		// isSelect is reset on each entry taken.
		List<Goods> goods1 = new List<Goods> ();
		GameData.BBGoods.Sort (CompareTo);
		for (int i = 0; i < GameData.BBGoods.Count; i++) {
			if (GameData.BBGoods [i].itemType == 1) {
				if (subType == 0 || GameData.BBGoods [i].subType == subType) {
					GameData.BBGoods [i].isSelect = false;
					goods1.Add (GameData.BBGoods [i]);
				}
			}
		}
		
		// At least four rows are built; rows past the goods count get null goods.
		int gridCount = goods1.Count;
		if (gridCount < 4) {
			gridCount = 4;
		}
		int tfCount = proObj [1].transform.GetChildCount ();
		List<GameObject> hei = new List<GameObject> ();
		for (int i = 0; i < tfCount; i++) {
			hei.Add (proObj [1].transform.GetChild (i).gameObject);
		}
		// The loop runs to count, so surplus rows are visited too and get empty goods.
		int count = Mathf.Max (hei.Count, gridCount);
		for (int i = 0; i < count; i++) {
			GameObject goodsItem = null;
			if (i < hei.Count) {
				goodsItem = hei [i];
			} else {
				goodsItem = Instantiate (proObj [8]) as GameObject;
				goodsItem.transform.parent = proObj [1].transform;
				goodsItem.transform.localScale = Vector3.one;
				goodsItem.transform.localPosition = new Vector3 ();
			}
			// Names are BB plus a three-digit index, such as BB007 or BB012.
			goodsItem.name = i.ToString ().Length < 3 ?
				(i.ToString ().Length < 2 ? "BB00" + i : "BB0" + i) : "BB" + i;
			GoodsItem gi = goodsItem.GetComponent<GoodsItem> ();
			
			if (i < goods1.Count) {
				gi.goods = goods1 [i];
			} else {
				gi.goods = null;
			}
			// As in ReloadHero, rows under index 5 are activated and redrawn first if already
			// active; rows from index 5 on are switched off.
			if (i < 5) {
				if (goodsItem.activeInHierarchy) {
					if (i < goods1.Count) {
						gi.Show (goods1 [i]);
					} else {
						gi.Show (null);
					}
				}
				goodsItem.SetActive (true);
			
			}
			if (i >= 5 && NGUITools.GetActive (goodsItem)) {
				goodsItem.SetActive (false);
			}
		}

		if (hei.Count > gridCount && gridCount >= 8) {
			for (int i = gridCount; i < hei.Count; i++) {
				Destroy (hei [i].gameObject);
			}
		}
		SortBackpack ();
	}

	public void SortBackpack ()
	{
		// Resets the list's offset to x 0 and its clip centre to x 178 before repositioning, then
		// turns cutting back on.
		Vector3 pos = proObj [1].transform.localPosition;
		pos.x = 0f;
		proObj [1].transform.localPosition = pos;
		
		Vector4 t = proObj [1].GetComponent<UIPanel> ().clipRange;
		t.x = 178f;
		proObj [1].GetComponent<UIPanel> ().clipRange = t;
		
		proObj [1].GetComponent<UIGrid> ().RepositionByAll ();
		proObj [1].GetComponent<UIGrid> ().isCutObjects = true;
	}
}
