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

	/// <summary>Enters the manor with a new role; the manor's buildings (MainUI.szUpDatas) are none here.</summary>
	void Manor(string account)
	{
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
