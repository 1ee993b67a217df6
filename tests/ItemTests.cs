using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 20-27 from the manor: backpack, equipment, strengthen, wash, evolve, melt, workshop and
/// skill-book pages. The role starts with the gear, bag and pages of NewRoleItems.
/// </summary>
public class ItemTests : GameStart
{
	[Fact]
	public void TheBackpackUsesSellsSettlesAndBuysPlaces()
	{
		Manor("bagman");
		Resources.Prefabs["GUI/Backpack/prefab/backpack"] = BuildBackpack();
		Resources.Prefabs["GUI/PopPanel/prefab/ChongZhiPoint"] = BuildPayPopup();
		GameServer.GameCommands.RoleInfo role = server.Commands.RoleOf("bagman");
		int gold = GameData.role.gd;
		BackpackManager bag = Open<BackpackManager>(BtnType.Backpack);
		Assert.True(Run(() => bag.labText[15].text == GameData.BBGoods.Count + "/" + GameData.role.bbsx), bag.labText[15].text);

		Press(CellOf(bag.proObj[6], "2101001"));
		bag.UseGoods();
		Assert.True(Run(() => GameData.role.gd == gold + 1000));
		Assert.Equal(2, GameData.BBGoods.Find(x => x.baseId == "2101001").num);
		Assert.Equal((gold + 1000).ToString(), bag.labText[14].text);

		Press(CellOf(bag.proObj[6], "1101101"));
		bag.SellGoods();
		Assert.True(Run(() => GameData.role.gd == gold + 1100));
		Assert.DoesNotContain(GameData.BBGoods, x => x.baseId == "1101101");
		Assert.Equal(gold + 1100, Number(role.info, "gd"));

		Settle();
		bag.SettleGoods();
		Assert.True(Run(() => GameData.BBGoods.Count > 0 && GameData.BBGoods.All(x => x.grid == GameData.BBGoods.IndexOf(x))));
		Assert.Equal(GameData.BBGoods.Select(x => x.sort).OrderBy(x => x), GameData.BBGoods.Select(x => x.sort));

		int places = GameData.role.bbsx;
		bag.AddBackpackCount();
		FirsCongzhiManager pay = null;
		Assert.True(Run(() => (pay = UnityEngine.Object.FindObjectOfType<FirsCongzhiManager>()) != null));
		Assert.Contains("20", pay.labText.text);
		pay.Shopping();
		Assert.True(Run(() => GameData.role.bbsx == places + 4));
		Assert.Equal(places + 4, Number(role.info, "bbsx"));
		Assert.Equal(GameData.BBGoods.Count + "/" + (places + 4), bag.labText[15].text);
	}

	[Fact]
	public void ARingIsWornASwordSwappedAndTheArmourTakenOff()
	{
		Manor("armourer");
		Resources.Prefabs["GUI/Equip/prefab/equip"] = BuildEquip();
		JsonObject heroOnServer = server.Commands.RoleOf("armourer").heros[0].AsObject();
		HeroEquiManager equip = Open<HeroEquiManager>(BtnType.equip);
		HeroEquiItem row = FirstHeroRow(equip.proObj[0]);
		HeroObject hero = row.hero;
		int hp = hero.hp, att = hero.att, def = hero.def;

		Press(row.goodsItem[2]);
		Press(CellOf(equip.proObj[1], "1302101"));
		equip.WearGoods();
		Assert.True(Run(() => GameData.SSGoods.Exists(x => x.baseId == "1302101" && x.heroId == hero.id)));
		Assert.Equal(hp + 200, Hero(hero.id).hp);

		Press(row.goodsItem[0]);
		Press(CellOf(equip.proObj[1], "1102101"));
		equip.WearGoods();
		Assert.True(Run(() => GameData.SSGoods.Exists(x => x.baseId == "1102101")));
		Assert.Contains(GameData.BBGoods, x => x.baseId == "1101101" && x.itemLevel == 3);
		Assert.Equal(att - 26 + 40, Hero(hero.id).att);
		Assert.Same(GameData.SSGoods.Find(x => x.baseId == "1102101"), row.goodsItem[0].goods);

		Press(row.goodsItem[1]);
		equip.UnfixGoods();
		Assert.True(Run(() => GameData.BBGoods.Exists(x => x.baseId == "1201101")));
		Assert.Equal(def - 15, Hero(hero.id).def);
		Assert.Null(row.goodsItem[1].goods);
		Assert.Equal(new[] { att - 26 + 40, def - 15, hp + 200 }, new[] { Number(heroOnServer, "att"), Number(heroOnServer, "def"), Number(heroOnServer, "hp") });
	}

	[Fact]
	public void GearStrengthensOneLevelAndInABatchAndABookFeedsABook()
	{
		Manor("smith");
		Resources.Prefabs["GUI/Strengthen/prefab/strengthen"] = BuildStrengthen();
		Resources.Prefabs["GUI/PopPanel/prefab/MsgPanel1"] = BuildMessage();
		GameServer.GameCommands.RoleInfo role = server.Commands.RoleOf("smith");
		StrengthenManager strengthen = Open<StrengthenManager>(BtnType.strengthen);
		HeroEquiItem row = FirstHeroRow(strengthen.proObj[0]);
		int gold = GameData.role.gd;

		Press(row.goodsItem[0]);
		Assert.True(Run(() => strengthen.labGoodsText[7].text == "4"));
		Assert.Equal("3", strengthen.labGoodsText[1].text);
		strengthen.StrengthenGoods();
		Assert.True(Run(() => GameData.SSGoods.Find(x => x.baseId == "1101101").itemLevel == 4));
		Assert.Equal(gold - 400, GameData.role.gd);
		Assert.Equal("4", strengthen.labGoodsText[1].text);

		strengthen.OneKey1();
		Assert.True(Run(() => GameData.SSGoods.Find(x => x.baseId == "1101101").itemLevel == 9));
		Assert.Equal(gold - 400 - 100 * (5 + 6 + 7 + 8 + 9), GameData.role.gd);
		Assert.Equal(20 + 9 * 2, GameData.SSGoods.Find(x => x.baseId == "1101101").att);

		Press(row.goodsItem[3]);
		strengthen.StrengthenGoods();
		Assert.Contains("Choose a book", Message());
		Press(CellOf(strengthen.proObj[1], "1401101"));
		strengthen.StrengthenGoods();
		Assert.True(Run(() => !GameData.BBGoods.Exists(x => x.baseId == "1401101")));
		Assert.Equal(51, GameData.SSGoods.Find(x => x.baseId == "1401101").exp);
		Assert.DoesNotContain(role.items, x => x["baseId"].ToString() == "1401101" && Number(x.AsObject(), "location") == 2);
	}

	[Fact]
	public void AWeaponIsWashed()
	{
		Manor("washer");
		Resources.Prefabs["GUI/Wash/prefab/wash"] = BuildWash();
		WashManager wash = Open<WashManager>(BtnType.Wash);
		HeroEquiItem row = FirstHeroRow(wash.panel[0]);
		Assert.Equal("2", wash.textUI[8].text);

		Press(row.goodsItem[3]);
		Assert.Null(wash.SelectItem);
		Press(row.goodsItem[0]);
		Assert.Equal("26", wash.textUI[3].text);
		wash.WashGoods();
		Assert.True(Run(() => wash.textUI[6].text == "28"));
		Assert.Equal("1", wash.textUI[8].text);
		Assert.True(wash.sprite[5].gameObject.activeSelf);
		Assert.Equal("NewUI_v001_rw_jtx", wash.sprite[5].spriteName);
		Assert.Equal(2, GameData.SSGoods.Find(x => x.baseId == "1101101").growType);
		Assert.Same(GameData.SSGoods.Find(x => x.baseId == "1101101"), wash.SelectItem.goods);
	}

	/// <summary>
	/// Enters the manor with a new role; the manor's buildings (MainUI.szUpDatas) are none here. The
	/// UI systems are singletons of the process, and a manor entered by an earlier test left them open.
	/// </summary>
	void Manor(string account)
	{
		foreach (UIInterface system in new UIInterface[] { RoleItemSystem.getInstance(), MeltingSystem.getInstance(), WorkshopSystem.getInstance() })
		{
			if (system.getIsOpen())
				system.close(true);
		}
		EnterManor(account, account).szUpDatas = new SZUpData[0];
	}

	static int Number(JsonObject o, string key)
	{
		return int.Parse(o[key].ToString());
	}

	/// <summary>Presses the button of BtnType type that a building's menu holds, and waits for its screen.</summary>
	static T Open<T>(BtnType type) where T : Component
	{
		GameObject button = new GameObject("Button" + (int)type);
		BtnTypeManager manager = button.AddComponent<BtnTypeManager>();
		manager.info = GameData.btnTypeData[((int)type).ToString()];
		manager.OpenPrefab();
		T screen = null;
		Assert.True(Run(() => (screen = UnityEngine.Object.FindObjectOfType<T>()) != null), typeof(T).Name + " never opened");
		return screen;
	}

	/// <summary>A press and release on an item cell, as NGUI sends it.</summary>
	static void Press(Component cell)
	{
		cell.gameObject.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		Settle();
	}

	/// <summary>The cell under grid that shows goods of baseId.</summary>
	static GoodsItem CellOf(GameObject grid, string baseId)
	{
		GoodsItem cell = null;
		Assert.True(Run(() => (cell = grid.GetComponentsInChildren<GoodsItem>().FirstOrDefault(x => x.goods != null && x.goods.baseId == baseId)) != null), "no cell of " + baseId);
		return cell;
	}

	static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] all = new T[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Child(parent, name + i).AddComponent<T>();
		}
		return all;
	}

	static GameObject[] Objects(GameObject parent, string name, int count)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Child(parent, name + i);
		}
		return all;
	}

	/// <summary>An item cell: icon, the five state marks (1 is the selection), its level or count label.</summary>
	static GoodsItem Cell(GameObject parent, string name, ManagerBase manager, int goodsType)
	{
		GameObject go = Child(parent, name);
		GoodsItem cell = go.AddComponent<GoodsItem>();
		cell.mIcon = Child(go, "icon").AddComponent<UITexture>();
		cell.GoodsObj = Objects(go, "mark", 5);
		cell.labText = new UILabel[] { Child(go, "level").AddComponent<UILabel>() };
		cell.sprite = new UISprite[] { Child(go, "qual").AddComponent<UISprite>() };
		cell.manager = manager;
		cell.goodsType = goodsType;
		return cell;
	}

	/// <summary>A grid that scrolls in a clipped panel, as the lists of the item screens are.</summary>
	static GameObject Grid(GameObject parent, string name)
	{
		GameObject grid = Child(parent, name);
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UIPanel>();
		return grid;
	}

	/// <summary>The game's copy of the hero with id.</summary>
	static HeroObject Hero(string id)
	{
		return GameData.heros.First(x => x.id == id);
	}

	/// <summary>The first hero row of grid, once it shows a hero.</summary>
	static HeroEquiItem FirstHeroRow(GameObject grid)
	{
		HeroEquiItem row = null;
		Assert.True(Run(() => (row = grid.GetComponentsInChildren<HeroEquiItem>().FirstOrDefault(x => x.hero != null)) != null), "no hero row");
		Settle();
		return row;
	}

	/// <summary>The text of the message pop-up shown, which is then closed as its button would.</summary>
	static string Message()
	{
		MsgPanelManager panel = null;
		Assert.True(Run(() => (panel = UnityEngine.Object.FindObjectOfType<MsgPanelManager>()) != null), "no message");
		string text = panel.managers[0].GetComponent<GlobalPopWinManager>().labText.text;
		panel.Close();
		Settle();
		return text;
	}

	/// <summary>A hero's row: his portrait and a slot for each gear subType 1-4 (goodsType = subType).</summary>
	static GameObject HeroRow(GameObject parent, ManagerBase manager)
	{
		GameObject go = Child(parent, "heroRow");
		HeroEquiItem row = go.AddComponent<HeroEquiItem>();
		row.heroItem = Child(go, "hero").AddComponent<HeroItem>();
		row.heroItem.icon = Child(row.heroItem.gameObject, "icon").AddComponent<UITexture>();
		row.heroItem.sprite = Many<UISprite>(row.heroItem.gameObject, "mark", 3);
		row.goodsItem = new GoodsItem[4];
		for (int i = 0; i < 4; i++)
		{
			row.goodsItem[i] = Cell(go, "slot" + (i + 1), manager, i + 1);
		}
		go.SetActive(false);
		return go;
	}

	/// <summary>The equipment screen (BtnType 17): hero rows (proObj 0, from 12), the bag (proObj 1, from 11), wear (2) and take off (3).</summary>
	static GameObject BuildEquip()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Equip/prefab/equip");
		HeroEquiManager equip = root.AddComponent<HeroEquiManager>();
		equip.proObj = Objects(root, "obj", 15);
		equip.proObj[0] = Grid(root, "heroes");
		equip.proObj[1] = Grid(root, "bag");
		equip.proObj[8].AddComponent<UIGrid>();
		equip.proObj[11] = Cell(root, "cell", equip, 0).gameObject;
		equip.proObj[11].SetActive(false);
		equip.proObj[12] = HeroRow(root, equip);
		equip.proObj[14].AddComponent<UISprite>();
		equip.labText = Many<UILabel>(root, "lab", 10);
		equip.labText2 = Child(root, "bonus").AddComponent<UILabel2>();
		equip.currSelectItem = Cell(root, "current", null, 0);
		return root;
	}

	/// <summary>The strengthen screen (BtnType 18): hero rows (proObj 0, from 7), the bag's books (proObj 1, from 8), gear (panel 1) and book (panel 0) views.</summary>
	static GameObject BuildStrengthen()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Strengthen/prefab/strengthen");
		StrengthenManager strengthen = root.AddComponent<StrengthenManager>();
		strengthen.labGoodsText = Many<UILabel>(root, "gearLab", 13);
		strengthen.labBookText = Many<UILabel>(root, "bookLab", 12);
		strengthen.labText2 = Many<UILabel2>(root, "caption", 2);
		strengthen.goods = Cell(root, "preview", null, 0);
		strengthen.panel = Objects(root, "panel", 2);
		strengthen.proObj = Objects(root, "obj", 9);
		strengthen.proObj[0] = Grid(root, "heroes");
		strengthen.proObj[1] = Grid(root, "bag");
		strengthen.proObj[7] = HeroRow(root, strengthen);
		strengthen.proObj[8] = Cell(root, "cell", strengthen, 0).gameObject;
		strengthen.proObj[8].SetActive(false);
		strengthen.slider = Child(root, "exp").AddComponent<UISlider>();
		return root;
	}

	/// <summary>The wash screen (BtnType 19): hero rows (panel 0, from panel 1), the item before (textUI 0-3) and after (4-6) with arrows (sprite 2-5), the stones held (textUI 8).</summary>
	static GameObject BuildWash()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Wash/prefab/wash");
		WashManager wash = root.AddComponent<WashManager>();
		wash.obj = Child(root, "details");
		wash.item = Cell(root, "item", null, 0);
		wash.sprite = Many<UISprite>(root, "sprite", 6);
		wash.textUI = Many<UILabel>(root, "text", 9);
		wash.panel = new GameObject[] { Grid(root, "heroes"), null };
		wash.panel[1] = HeroRow(root, wash);
		return root;
	}

	/// <summary>The common message pop-up (MsgPanel1): its first manager shows the text.</summary>
	static GameObject BuildMessage()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/MsgPanel1");
		MsgPanelManager panel = root.AddComponent<MsgPanelManager>();
		panel.managers = new GameObject[] { Child(root, "common") };
		GlobalPopWinManager common = panel.managers[0].AddComponent<GlobalPopWinManager>();
		common.labText = Child(panel.managers[0], "text").AddComponent<UILabel2>();
		common.panel = Child(panel.managers[0], "panel");
		return root;
	}

	/// <summary>The backpack (BtnType 22): the bag grid (proObj 6) of cells made from proObj 9, and the item's details.</summary>
	static GameObject BuildBackpack()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Backpack/prefab/backpack");
		BackpackManager bag = root.AddComponent<BackpackManager>();
		bag.labText = Many<UILabel>(root, "lab", 19);
		bag.labText2 = Many<UILabel2>(root, "bonus", 1);
		bag.proObj = Objects(root, "obj", 17);
		bag.proObj[5].AddComponent<UIGrid>();
		bag.proObj[6] = Grid(root, "bag");
		bag.proObj[9] = Cell(root, "cell", bag, 0).gameObject;
		bag.proObj[9].SetActive(false);
		bag.proObj[15].AddComponent<UISprite>();
		bag.sprite = Many<UITexture>(root, "icon", 1);
		bag.goodsQual = Child(root, "qual").AddComponent<UISprite>();
		return root;
	}

	/// <summary>The buy pop-up of yuanbao messages (ChongZhiPoint) with its FirsCongzhiManager.</summary>
	static GameObject BuildPayPopup()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/ChongZhiPoint");
		FirsCongzhiManager pay = root.AddComponent<FirsCongzhiManager>();
		pay.labText = Child(root, "text").AddComponent<UILabel2>();
		pay.payPanel = Objects(root, "pay", 5);
		pay.panel = Child(root, "panel");
		pay.panel.AddComponent<UIGrid>();
		pay.manager = Child(root, "manager");
		return root;
	}
}
