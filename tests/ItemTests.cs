/*
 * Drives the item screens of the game client end to end against the test server: each test enters
 * the manor with a fresh role, registers a hand-built screen object under the path the game loads
 * it from, opens that screen, presses its cells and buttons, then checks the client's GameData and
 * the server's stored role agree. Run, Settle and the EnterManor and building helpers come from
 * GameStart. The private builders attach the game's own manager components and wire their label,
 * cell and grid arrays at the indices each manager reads. Press, Click, CellOf, Find and Message
 * wait for UI state and send NGUI's messages. Dispose closes the melting and workshop singletons
 * so no test inherits an open one.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// From the manor: backpack, equipment, strengthen, wash, evolve, melt, workshop and
/// skill-book pages. The role starts with the gear, bag and pages of NewRoleItems.
/// </summary>
public class ItemTests : GameStart
{
	[Fact]
	public void TheBackpackUsesSellsSettlesAndBuysPlaces()
	{
		// The screen object is registered after the manor is entered and before the button is
		// pressed, so the backpack manager is built from it when it opens.
		Manor("bagman");
		Resources.Prefabs["GUI/Backpack/prefab/backpack"] = BuildBackpack();
		GameCommands.RoleInfo role = server.Commands.RoleOf("bagman");
		// Gold is read before any action so each later check is an exact difference from it.
		int gold = GameData.role.gd;
		BackpackManager bag = Open<BackpackManager>(BtnType.Backpack);
		// labText[15] shows held count over places, for example 12 goods in 30 places reads
		// "12/30".
		Assert.True(Run(() => bag.labText[15].text == GameData.BBGoods.Count + "/" + GameData.role.bbsx), bag.labText[15].text);
		foreach (string scroll in new[] { "46001", "46105", "46106" })
		{
			// Each press selects one scroll; the details area must then show its name in
			// labText[5] and its sort's display name in labText[6].
			Press(CellOf(bag.proObj[6], scroll));
			Goods goods = GameData.BBGoods.Find(x => x.baseId == scroll);
			Assert.Equal(new[] { goods.name, GameData.sortNameData[goods.sort] }, new[] { bag.labText[5].text, bag.labText[6].text });
		}

		Press(CellOf(bag.proObj[6], "2101001"));
		// Using one 2101001 adds 1000 gold and lowers its stack by one, ending at 2, so the role
		// starts with three.
		bag.UseGoods();
		Assert.True(Run(() => GameData.role.gd == gold + 1000));
		Assert.Equal(2, GameData.BBGoods.Find(x => x.baseId == "2101001").num);
		Assert.Equal((gold + 1000).ToString(), bag.labText[14].text);

		Press(CellOf(bag.proObj[6], "1101101"));
		// Selling the unworn 1101101 from the bag is worth 100 gold: 1000 from the use plus 100
		// gives gold + 1100, checked on both client and server.
		bag.SellGoods();
		Assert.True(Run(() => GameData.role.gd == gold + 1100));
		Assert.DoesNotContain(GameData.BBGoods, x => x.baseId == "1101101");
		Assert.Equal(gold + 1100, Number(role.info, "gd"));

		// Settle lets the sale finish before sorting, so the sold goods are no longer in the list
		// being settled.
		Settle();
		bag.SettleGoods();
		// After settling, every goods' grid equals its position in BBGoods, so the bag has no
		// gaps.
		Assert.True(Run(() => GameData.BBGoods.Count > 0 && GameData.BBGoods.All(x => x.grid == GameData.BBGoods.IndexOf(x))));
		// The settled order is ascending by sort, checked by comparing the list with its own
		// sorted copy.
		Assert.Equal(GameData.BBGoods.Select(x => x.sort).OrderBy(x => x), GameData.BBGoods.Select(x => x.sort));
		// Server items in the bag (location 2), ordered by grid, must carry the same ids in the
		// same order as the client list.
		Assert.Equal(GameData.BBGoods.Select(x => x.id), role.items.Where(x => Number(x.AsObject(), "location") == 2).OrderBy(x => Number(x.AsObject(), "grid")).Select(x => x["id"].ToString()));

		int places = GameData.role.bbsx;
		bag.AddBackpackCount();
		FirsCongzhiManager pay = null;
		// Adding places opens a pay window rather than buying at once; it is found by type once it
		// exists.
		Assert.True(Run(() => (pay = UnityEngine.Object.FindObjectOfType<FirsCongzhiManager>()) != null));
		Assert.Contains("20", pay.labText.text);
		pay.Shopping();
		// One purchase adds four places, and the label's denominator follows it.
		Assert.True(Run(() => GameData.role.bbsx == places + 4));
		Assert.Equal(places + 4, Number(role.info, "bbsx"));
		Assert.Equal(GameData.BBGoods.Count + "/" + (places + 4), bag.labText[15].text);
	}

	[Fact]
	public void ARingIsWornASwordSwappedAndTheArmourTakenOff()
	{
		Manor("armourer");
		Resources.Prefabs["GUI/Equip/prefab/equip"] = BuildEquip();
		// The server's hero JSON is taken now and read again at the end, when it must hold the
		// changed stats.
		JsonObject heroOnServer = server.Commands.RoleOf("armourer").heros[0].AsObject();
		HeroEquiManager equip = Open<HeroEquiManager>(BtnType.equip);
		// The row of the first hero, the one dressed with gear, is the only row whose slots hold
		// the goods the test changes.
		HeroEquiItem row = GearedHeroRow(equip.proObj[0], "armourer");
		HeroObject hero = row.hero;
		// Stats are snapshotted so each change is checked as a difference from these values.
		int hp = hero.hp, att = hero.att, def = hero.def;

		// Slot index i holds gear of subType i + 1; pressing an empty slot and then a bag cell
		// picks what WearGoods puts on.
		Press(row.goodsItem[2]);
		Press(CellOf(equip.proObj[1], "1302101"));
		equip.WearGoods();
		Assert.True(Run(() => GameData.SSGoods.Exists(x => x.baseId == "1302101" && x.heroId == hero.id)));
		// Wearing 1302101 adds 200 hp to the game's copy of the hero.
		Assert.Equal(hp + 200, Hero(hero.id).hp);

		Press(row.goodsItem[0]);
		Press(CellOf(equip.proObj[1], "1102101"));
		// Wearing into an occupied slot swaps: the old goods return to the bag at their level 3,
		// and attack loses the old 26 and gains the new 40.
		equip.WearGoods();
		Assert.True(Run(() => GameData.SSGoods.Exists(x => x.baseId == "1102101")));
		Assert.Contains(GameData.BBGoods, x => x.baseId == "1101101" && x.itemLevel == 3);
		Assert.Equal(att - 26 + 40, Hero(hero.id).att);
		// The slot shows the very Goods object held in SSGoods, not a copy of it.
		Assert.Same(GameData.SSGoods.Find(x => x.baseId == "1102101"), row.goodsItem[0].goods);

		Press(row.goodsItem[1]);
		// Taking off the goods of slot index 1 sends 1201101 back to the bag and removes its 15
		// defence.
		equip.UnfixGoods();
		Assert.True(Run(() => GameData.BBGoods.Exists(x => x.baseId == "1201101")));
		Assert.Equal(def - 15, Hero(hero.id).def);
		Assert.Null(row.goodsItem[1].goods);
		// The server's hero holds the same three totals as the client after all three changes.
		Assert.Equal(new[] { att - 26 + 40, def - 15, hp + 200 }, new[] { Number(heroOnServer, "att"), Number(heroOnServer, "def"), Number(heroOnServer, "hp") });
	}

	[Fact]
	public void GearStrengthensOneLevelAndInABatchAndABookFeedsABook()
	{
		Manor("smith");
		Resources.Prefabs["GUI/Strengthen/prefab/strengthen"] = BuildStrengthen();
		GameCommands.RoleInfo role = server.Commands.RoleOf("smith");
		StrengthenManager strengthen = Open<StrengthenManager>(BtnType.strengthen);
		HeroEquiItem row = GearedHeroRow(strengthen.proObj[0], "smith");
		int gold = GameData.role.gd;

		Press(row.goodsItem[0]);
		// labGoodsText[7] is the next level and labGoodsText[1] the current one; the sword starts
		// at level 3.
		Assert.True(Run(() => strengthen.labGoodsText[7].text == "4"));
		Assert.Equal("3", strengthen.labGoodsText[1].text);
		strengthen.StrengthenGoods();
		// Strengthening costs 100 gold times the level reached: 3 to 4 costs 400.
		Assert.True(Run(() => GameData.SSGoods.Find(x => x.baseId == "1101101").itemLevel == 4));
		Assert.Equal(gold - 400, GameData.role.gd);
		Assert.Equal("4", strengthen.labGoodsText[1].text);

		// OneKey1 raises at most five levels a press: 4 to 9 costs 100 × (5 + 6 + 7 + 8 + 9) =
		// 3500 more.
		strengthen.OneKey1();
		Assert.True(Run(() => GameData.SSGoods.Find(x => x.baseId == "1101101").itemLevel == 9));
		Assert.Equal(gold - 400 - 100 * (5 + 6 + 7 + 8 + 9), GameData.role.gd);
		// The sword's attack grows by 2 a level from 20, so level 9 gives 20 + 18 = 38.
		Assert.Equal(20 + 9 * 2, GameData.SSGoods.Find(x => x.baseId == "1101101").att);

		Press(row.goodsItem[3]);
		// With the book slot selected but no book chosen, strengthening is refused with a message.
		strengthen.StrengthenGoods();
		Assert.Contains("Choose a book", Message());
		Press(CellOf(strengthen.proObj[1], "1401101"));
		// A book chosen for the book slot is left out when the sword is picked and strengthened.
		Press(row.goodsItem[0]);
		strengthen.StrengthenGoods();
		Assert.True(Run(() => GameData.SSGoods.Find(x => x.baseId == "1101101").itemLevel == 10));
		Assert.Contains(GameData.BBGoods, x => x.baseId == "1401101");
		Press(row.goodsItem[3]);
		// Choosing the bag book while the book slot is selected makes StrengthenGoods feed it to
		// the worn book.
		Press(CellOf(strengthen.proObj[1], "1401101"));
		strengthen.StrengthenGoods();
		Assert.True(Run(() => !GameData.BBGoods.Exists(x => x.baseId == "1401101")));
		// The fed book is gone from the bag and its experience went into the worn 1401101.
		Assert.Equal(51, GameData.SSGoods.Find(x => x.baseId == "1401101").exp);
		// The server has no copy of 1401101 left in the bag either.
		Assert.DoesNotContain(role.items, x => x["baseId"].ToString() == "1401101" && Number(x.AsObject(), "location") == 2);
	}

	[Fact]
	public void AWeaponIsWashed()
	{
		Manor("washer");
		Resources.Prefabs["GUI/Wash/prefab/wash"] = BuildWash();
		WashManager wash = Open<WashManager>(BtnType.Wash);
		HeroEquiItem row = GearedHeroRow(wash.panel[0], "washer");
		// textUI[8] counts the wash stones held; the role starts with two.
		Assert.Equal("2", wash.textUI[8].text);

		Press(row.goodsItem[3]);
		// Pressing the book slot selects nothing here, so only gear slots can be washed.
		Assert.Null(wash.SelectItem);
		Press(row.goodsItem[0]);
		// textUI[3] is the value before washing and textUI[6] the value after: 26 becomes 28.
		Assert.Equal("26", wash.textUI[3].text);
		wash.WashGoods();
		Assert.True(Run(() => wash.textUI[6].text == "28"));
		// One wash uses one stone, leaving 1, matching the server's stack of 4101301.
		Assert.Equal("1", wash.textUI[8].text);
		Assert.True(wash.sprite[5].gameObject.activeSelf);
		// sprite[5] is shown as the arrow beside the washed value, with the sprite name asserted.
		Assert.Equal("NewUI_v001_rw_jtx", wash.sprite[5].spriteName);
		Assert.Equal(2, GameData.SSGoods.Find(x => x.baseId == "1101101").growType);
		// After the wash the selection still points to the sword's Goods object in SSGoods.
		Assert.Same(GameData.SSGoods.Find(x => x.baseId == "1101101"), wash.SelectItem.goods);
		JsonArray items = server.Commands.RoleOf("washer").items;
		// The worn sword (location 1) on the server holds the new growProp as a string.
		Assert.Equal("1.1", items.First(x => x["baseId"].ToString() == "1101101" && Number(x.AsObject(), "location") == 1)["growProp"].ToString());
		Assert.Equal(1, Number(items.First(x => x["baseId"].ToString() == "4101301").AsObject(), "num"));
	}

	[Fact]
	public void StrengtheningPastTwiceTheRoleLevelIsRefused()
	{
		Manor("greedy");
		Resources.Prefabs["GUI/Strengthen/prefab/strengthen"] = BuildStrengthen();
		StrengthenManager strengthen = Open<StrengthenManager>(BtnType.strengthen);
		Press(GearedHeroRow(strengthen.proObj[0], "greedy").goodsItem[0]);
		Goods sword = GameData.SSGoods.Find(x => x.baseId == "1101101");
		// From level 3 each OneKey1 adds five levels until the cap of 20: 3, 8, 13, 18, then 20
		// with only two added.
		foreach (int level in new[] { 8, 13, 18, 20 })
		{
			strengthen.OneKey1();
			Assert.True(Run(() => sword.itemLevel == level));
			// Settle between presses so each press starts from the level the last one left.
			Settle();
		}
		int gold = GameData.role.gd;
		strengthen.StrengthenGoods();
		// A press at the cap shows a message naming the cap and changes neither the level nor gold
		// on client or server.
		Assert.Contains("cap", Message());
		Assert.Equal(20, sword.itemLevel);
		Assert.Equal(gold, GameData.role.gd);
		Assert.Equal(gold, Number(server.Commands.RoleOf("greedy").info, "gd"));
	}

	[Fact]
	public void TheWornSwordEvolves()
	{
		MainUI main = Manor("evolver");
		GameCommands.RoleInfo role = server.Commands.RoleOf("evolver");
		WorkShopShenJiangInfo evolve = OpenEvolve(main);
		// The evolve tab picks the worn sword first and shows panel 3 for it.
		Assert.Equal("1101101", evolve.CurrGoods.goods.baseId);
		Assert.True(evolve.panel[3].activeSelf);

		// Pressing the bag's 1201101 switches the tab to panel 4, showing a materials count of
		// 1/2.
		Press(CellOf(evolve.panel[0], "1201101"));
		Assert.True(evolve.panel[4].activeSelf);
		Assert.Equal("1/2", evolve.labText[0].text);
		// Pressing the worn 1101101 (location 1), not a bag copy, takes the tab back to the sword,
		// which needs 9 stones.
		Press(evolve.panel[0].GetComponentsInChildren<GoodsItem>().First(x => x.goods.baseId == "1101101" && x.goods.location == 1));
		Assert.Equal("9", evolve.needNum.text);
		evolve.onJinHua();
		Assert.True(Run(() => GameData.SSGoods.Exists(x => x.baseId == "1102101")));
		// The evolved 1102101 stays worn by the same hero as the sword it replaces.
		Assert.Equal(role.heros[0]["id"].ToString(), GameData.SSGoods.Find(x => x.baseId == "1102101").heroId);
		Assert.DoesNotContain(GameData.SSGoods, x => x.baseId == "1101101");
		// All goods of sort 4200 are used up from the bag by the evolve.
		Assert.DoesNotContain(GameData.BBGoods, x => x.sort == 4200);
		// qhs is checked against the value left after the 9 stones are spent.
		Assert.Equal(41, GameData.role.qhs);
		Assert.Contains(role.items, x => x["baseId"].ToString() == "1102101" && Number(x.AsObject(), "location") == 1);
	}

	[Fact]
	public void TheSpareSwordInTheBagEvolves()
	{
		MainUI main = Manor("bagsmith");
		GameCommands.RoleInfo role = server.Commands.RoleOf("bagsmith");
		WorkShopShenJiangInfo evolve = OpenEvolve(main);
		// Count copies of 1102101 already in the bag, so exactly one new copy can be checked for.
		int better = GameData.BBGoods.Count(x => x.baseId == "1102101");
		// The first cell in the list holding a bag goods (location 2) is the spare sword.
		GoodsItem spare = evolve.panel[0].GetComponentsInChildren<GoodsItem>().First(x => x.goods.location == 2);
		string id = spare.goods.id;
		Press(spare);
		// A bag goods shows its name in shuxing[0] and leaves shuxing[1] empty.
		Assert.Equal(new[] { spare.goods.name, "" }, new[] { evolve.shuxing[0].text, evolve.shuxing[1].text });
		Assert.True(evolve.panel[3].activeSelf);
		evolve.onJinHua();
		// The spare's id vanishes because the evolve replaces it with a new item.
		Assert.True(Run(() => !GameData.BBGoods.Exists(x => x.id == id)));
		Assert.Equal(better + 1, GameData.BBGoods.Count(x => x.baseId == "1102101"));
		// The worn sword is not touched when a bag copy evolves.
		Assert.Contains(GameData.SSGoods, x => x.baseId == "1101101");
		Assert.DoesNotContain(GameData.BBGoods, x => x.sort == 4200);
		Assert.DoesNotContain(role.items, x => x["id"].ToString() == id);
		// On the server the new copy is in the bag and worn by no hero, an empty heroId.
		Assert.Equal(better + 1, role.items.Count(x => x["baseId"].ToString() == "1102101" && Number(x.AsObject(), "location") == 2 && x["heroId"].ToString() == ""));
	}

	/// <summary>The workshop opened from the JuXianZhuang and its evolve tab shown, once the tab's list has picked its first item.</summary>
	static WorkShopShenJiangInfo OpenEvolve(MainUI main)
	{
		// Evolve is a tab inside the workshop, so the workshop screen is registered and opened
		// first.
		Resources.Prefabs["GUI/WorkShop/prefab/uiRoot"] = BuildWorkshop();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.casting);
		// The tab is built inactive and shown here directly, so its own start-up fills the list.
		GameObject tab = Find<WorkshopUI>().transform.FindChild("evolve").gameObject;
		tab.SetActive(true);
		WorkShopShenJiangInfo evolve = tab.GetComponent<WorkShopShenJiangInfo>();
		// Wait for three cells in the list and a chosen current goods before the test reads
		// either.
		Assert.True(Run(() => evolve.panel[0].transform.childCount == 3 && evolve.CurrGoods != null));
		return evolve;
	}

	[Fact]
	public void ThreeGreenPiecesMelt()
	{
		MainUI main = Manor("melter");
		Resources.Prefabs["GUI/MeltingPanel/prefab/MeltingPanel"] = BuildMelting();
		// The melting panel opens from the TieJiangPu building's forging button.
		PressBuildingsButton(BuildManor(main), BuildingType.TieJiangPu, BtnType.forging);
		MeltingShowUI melting = Find<MeltingShowUI>();
		MeltingGoosItem[] cells = null;
		// Only cells holding goods count; the hidden template cell is skipped because
		// GetComponentsInChildren leaves inactive objects out.
		Assert.True(Run(() => (cells = melting.panel.GetComponentsInChildren<MeltingGoosItem>().Where(x => x.goods != null).ToArray()).Length == 3));

		Press(cells[0]);
		Press(cells[1]);
		// The melt button stays hidden until three pieces are picked.
		Assert.False(melting.matingBut.activeSelf);
		Press(cells[2]);
		Assert.True(melting.matingBut.activeSelf);
		melting.meltingBut();
		// Melting the three pieces leaves two 4201101 in the bag, and no green gear (itemType 1,
		// qual 2) on client or server.
		Assert.True(Run(() => GameData.BBGoods.Find(x => x.baseId == "4201101").num == 2));
		Assert.DoesNotContain(GameData.BBGoods, x => x.itemType == 1 && x.qual == 2);
		Assert.True(melting.materialBox.activeSelf);
		Assert.DoesNotContain(server.Commands.RoleOf("melter").items, x => Number(x.AsObject(), "qual") == 2 && Number(x.AsObject(), "itemType") == 1);
	}

	[Fact]
	public void WorkshopPiecesAreExchangedAndASwordMade()
	{
		MainUI main = Manor("crafter");
		Resources.Prefabs["GUI/WorkShop/prefab/uiRoot"] = BuildWorkshop();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.casting);
		WorkshopUI workshop = Find<WorkshopUI>();
		UIWorkshopItem product = null;
		Assert.True(Run(() => (product = workshop.mEquipGrid.GetComponentInChildren<UIWorkshopItem>()) != null));
		// The first product of the grid is the one whose pieces the role holds.
		Assert.Equal("Dark Iron Sword", product.mName.text);
		// Clicking a product opens the recast view, showing counts of 3, 1 and 0 for its three
		// pieces.
		Click(product);
		WorkshopRecastUI recast = workshop.GetComponentInChildren<WorkshopRecastUI>();
		Assert.Equal(new[] { "3", "1", "0" }, recast.mEquipFragments.Select(x => x.mNumText.text));

		// A piece with a count of 0 cannot be put into an exchange slot.
		Click(recast.mEquipFragments[2]);
		Assert.True(recast.mDestFragments[0].isEmpty());
		Click(recast.mEquipFragments[0]);
		// Two clicks of the first piece fill both exchange slots and show the exchange button.
		Click(recast.mEquipFragments[0]);
		Assert.True(recast.mCreateBtn.activeSelf);
		// Clicking the product again clears the slots and hides the button, so the two pieces must
		// be put in once more.
		Click(product);
		Assert.False(recast.mCreateBtn.activeSelf);
		Click(recast.mEquipFragments[0]);
		Click(recast.mEquipFragments[0]);
		Assert.True(recast.mCreateBtn.activeSelf);
		// The exchange trades two of piece 0 for one of piece 2: counts 3, 1, 0 become 1, 1, 1.
		recast.exChange();
		Assert.True(Run(() => GameData.CPGoods.Exists(x => x.baseId == "4501103")));
		Assert.Equal(1, GameData.CPGoods.Find(x => x.baseId == "4501101").num);
		Assert.Equal(new[] { "1", "1", "1" }, recast.mEquipFragments.Select(x => x.mNumText.text));

		// RequireReceiver makes the switch to the create view an error if WorkshopUI has no
		// handler for it.
		workshop.SendMessage("showCreatePanel", SendMessageOptions.RequireReceiver);
		WorkshopCreateUI create = workshop.GetComponentInChildren<WorkshopCreateUI>();
		Assert.True(create.mCreateBtn.activeSelf);
		// With every piece held the create button is shown; making the item uses every piece of
		// sort 4500 and puts 1103101 in the bag.
		create.createEquip();
		Assert.True(Run(() => GameData.BBGoods.Exists(x => x.baseId == "1103101")));
		Assert.DoesNotContain(GameData.CPGoods, x => x.sort == 4500);
		Assert.Contains(server.Commands.RoleOf("crafter").items, x => x["baseId"].ToString() == "1103101");
	}

	[Fact]
	public void BooksAreCombinedAndCollectedAndAPageIsRobbed()
	{
		MainUI main = Manor("reader");
		Resources.Prefabs["GUI/Books/prefab/books"] = BuildBooks();
		Resources.Prefabs["GUI/Books/prefab/compoundBooks/robBooks"] = BuildRob();
		GameCommands.RoleInfo role = server.Commands.RoleOf("reader");
		// The selected book id is static and would carry over from an earlier test if not cleared.
		BooksPartManager.CurrSelectBookId = null;
		PressBuildingsButton(BuildManor(main), BuildingType.ChuanGongTa, BtnType.books);
		BooksPartManager books = Find<BooksPartManager>();

		Press(Book(books, "1401201"));
		Assert.True(books.btns[1].activeSelf);
		// BHTime1 combines the selected book, consuming each piece whose effect names it.
		books.BHTime1();
		Assert.True(Run(() => GameData.BBGoods.Exists(x => x.baseId == "1401201")));
		Assert.DoesNotContain(GameData.CPGoods, x => x.effect == "1401201");

		Press(Book(books, "1401301"));
		Assert.True(books.btns[0].activeSelf);
		// GetBook collects a book whose combine has run, which also removes its entry from
		// bookHcTime.
		books.GetBook();
		Assert.True(Run(() => GameData.BBGoods.Exists(x => x.baseId == "1401301")));
		Assert.False(GameData.role.bookHcTime.ContainsKey("1401301"));
		// Page 0 of the four-page row then holds none, and pressing it asks to hold a page.
		Assert.Equal("0", books.bookPart4[0].labTxt.text);
		Press(books.bookPart4[0]);
		Assert.Contains("Hold a page", Message());

		Press(Book(books, "1401101"));
		Press(books.bookPart4[0]);
		// For 1401101 the role already holds page 0, so pressing it only shows a message, and page
		// 1 opens the rivals.
		Assert.Contains("already hold", Message());
		Press(books.bookPart4[1]);
		RivalInfo rival = null;
		// Rival rows are found by scanning every RivalInfo for one with a role; the hidden
		// template row has none.
		Assert.True(Run(() => (rival = UnityEngine.Object.FindObjectsOfType(typeof(RivalInfo)).Cast<RivalInfo>().FirstOrDefault(x => x.roleItem != null)) != null));
		Assert.Equal("Robot", rival.labTxt[0].text);
		rival.Rob();
		// Robbing starts a battle; the level named zj loads and the result in warJson must be 1.
		Assert.True(Run(() => Application.loadedLevelName == "zj"));
		Assert.Equal(1, GameData.warJson.getInt("result"));
		Assert.Contains(GameData.CPGoods, x => x.baseId == "4301102");
		// The robbed page 4301102 is stored on the server at location 3, the place of CPGoods.
		Assert.Contains(role.items, x => x["baseId"].ToString() == "4301102" && Number(x.AsObject(), "location") == 3);
		// jl as the client holds it equals the server's value after the fight.
		Assert.Equal(GameData.role.jl, Number(role.info, "jl"));
	}

	/// <summary>Enters the manor with a new role; the manor's buildings (MainUI.szUpDatas) are none here.</summary>
	MainUI Manor(string account)
	{
		MainUI main = EnterManor(account, account);
		// Setting szUpDatas to an empty array means the manor has no building data to update.
		main.szUpDatas = new SZUpData[0];
		return main;
	}

	/// <summary>The melting and workshop systems are singletons of the process: a test that opened one closes it.</summary>
	public override void Dispose()
	{
		foreach (UIInterface system in new UIInterface[] { MeltingSystem.getInstance(), WorkshopSystem.getInstance() })
		{
			// Only an open system is closed, so a test that never opened it is left alone.
			if (system.getIsOpen())
				system.close(true);
		}
		// The base Dispose runs last, after both systems are closed.
		base.Dispose();
	}

	/// <summary>Presses the button of BtnType type that a building's menu holds, and waits for its screen.</summary>
	static T Open<T>(BtnType type) where T : Component
	{
		PressBuildingButton(type);
		T screen = null;
		// The assertion's message names the screen type, so a screen that never appears is clear
		// in the failure.
		Assert.True(Run(() => (screen = UnityEngine.Object.FindObjectOfType<T>()) != null), typeof(T).Name + " never opened");
		return screen;
	}

	/// <summary>A press and release on an item cell, as NGUI sends it.</summary>
	static void Press(Component cell)
	{
		// OnPress with false is the release half of a press, which is what the cells react to;
		// RequireReceiver makes a cell with no handler an error.
		cell.gameObject.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		// Settle after every press so the next step sees the effect of this one.
		Settle();
	}

	/// <summary>The cell under grid that shows goods of baseId.</summary>
	static GoodsItem CellOf(GameObject grid, string baseId)
	{
		GoodsItem cell = null;
		// The first matching cell is returned; the wait covers lists that fill after the screen
		// opens.
		Assert.True(Run(() => (cell = grid.GetComponentsInChildren<GoodsItem>().FirstOrDefault(x => x.goods != null && x.goods.baseId == baseId)) != null), "no cell of " + baseId);
		return cell;
	}

	/// <summary>An item cell: icon, the five state marks (1 is the selection), its level or count label.</summary>
	static GoodsItem Cell(GameObject parent, string name, ManagerBase manager, int goodsType)
	{
		GameObject go = Child(parent, name);
		GoodsItem cell = go.AddComponent<GoodsItem>();
		cell.mIcon = Child(go, "icon").AddComponent<UITexture>();
		cell.GoodsObj = Children(go, "mark", 5);
		// labText and sprite are one-element arrays because a cell reads only index 0 of each.
		cell.labText = new UILabel[] { Child(go, "level").AddComponent<UILabel>() };
		cell.sprite = new UISprite[] { Child(go, "qual").AddComponent<UISprite>() };
		cell.manager = manager;
		// goodsType tells the manager what kind of cell was pressed; slots use the gear subType
		// and plain cells 0.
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
		// First throws if no hero has the id, so a missing hero fails the test.
		return GameData.heros.First(x => x.id == id);
	}

	/// <summary>The row of grid that shows the role's first hero (the one NewRoleItems dresses).</summary>
	HeroEquiItem GearedHeroRow(GameObject grid, string account)
	{
		// The hero id comes from the server's role, so the row found is the one the server
		// dressed.
		string id = server.Commands.RoleOf(account).heros[0]["id"].ToString();
		HeroEquiItem row = null;
		Assert.True(Run(() => (row = grid.GetComponentsInChildren<HeroEquiItem>().FirstOrDefault(x => x.hero != null && x.hero.id == id)) != null), "no row of hero " + id);
		// Settle after finding the row so its slots are filled before they are pressed.
		Settle();
		return row;
	}

	/// <summary>The text of the message pop-up shown, which is then closed as its button would.</summary>
	static string Message()
	{
		MsgPanelManager panel = null;
		Assert.True(Run(() => (panel = UnityEngine.Object.FindObjectOfType<MsgPanelManager>()) != null), "no message");
		// The text comes from the first manager of the panel, read before the panel is closed.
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
		// The row is a hidden template; GetComponentsInChildren skips it, so only rows made from
		// it are found.
		go.SetActive(false);
		return go;
	}

	/// <summary>The equipment screen (BtnType 17): hero rows (proObj 0, from 12), the bag (proObj 1, from 11), wear (2) and take off (3).</summary>
	static GameObject BuildEquip()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Equip/prefab/equip");
		HeroEquiManager equip = root.AddComponent<HeroEquiManager>();
		// Fifteen placeholder objects fill proObj so every index the manager reads exists; the
		// ones given a role are replaced or extended next.
		equip.proObj = Children(root, "obj", 15);
		equip.proObj[0] = Grid(root, "heroes");
		equip.proObj[1] = Grid(root, "bag");
		equip.proObj[8].AddComponent<UIGrid>();
		equip.proObj[11] = Cell(root, "cell", equip, 0).gameObject;
		// The template cell is hidden so bag searches find only the cells made from it.
		equip.proObj[11].SetActive(false);
		equip.proObj[12] = HeroRow(root, equip);
		equip.proObj[14].AddComponent<UISprite>();
		equip.labText = Many<UILabel>(root, "lab", 10);
		equip.labText2 = Child(root, "bonus").AddComponent<UILabel2>();
		// currSelectItem has no manager, so presses on it are not routed back to the screen.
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
		strengthen.panel = Children(root, "panel", 2);
		// Nine placeholders keep every proObj index valid before slots 0, 1, 7 and 8 are given
		// their roles.
		strengthen.proObj = Children(root, "obj", 9);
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
		// The array is made with a null second element that is filled with the hero row template
		// just after.
		wash.panel = new GameObject[] { Grid(root, "heroes"), null };
		wash.panel[1] = HeroRow(root, wash);
		return root;
	}

	static T Find<T>() where T : Component
	{
		T found = null;
		// Like Open but without pressing anything, for screens opened another way.
		Assert.True(Run(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null), typeof(T).Name + " never shown");
		return found;
	}

	static void Click(Component button)
	{
		// OnClick is sent for buttons that react to clicks rather than to press and release.
		button.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Settle();
	}

	/// <summary>The tile of a book on the books screen.</summary>
	static BookInfo Book(BooksPartManager books, string baseId)
	{
		BookInfo book = null;
		// Book tiles are searched only under panel 0, the grid, not the template in panel 1.
		Assert.True(Run(() => (book = books.panel[0].GetComponentsInChildren<BookInfo>().FirstOrDefault(x => x.goods != null && x.goods.baseId == baseId)) != null), "no book " + baseId);
		return book;
	}

	/// <summary>A fragment slot of the workshop: its icon and count.</summary>
	static UIEquipFragmentItem Fragment(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		UIEquipFragmentItem fragment = go.AddComponent<UIEquipFragmentItem>();
		fragment.mIcon = Child(go, "icon").AddComponent<UITexture>();
		fragment.mNumText = Child(go, "num").AddComponent<UILabel2>();
		return fragment;
	}

	/// <summary>
	/// The workshop (BtnType 12): the products' grid (its item a prefab of its own), the create and
	/// recast views it makes in its content node, and the evolve tab (WorkShopShenJiangInfo), hidden.
	/// </summary>
	static GameObject BuildWorkshop()
	{
		GameObject root = Resources.Load<GameObject>("GUI/WorkShop/prefab/uiRoot");
		WorkshopUI workshop = root.AddComponent<WorkshopUI>();
		workshop.mEquipGrid = Child(root, "products").AddComponent<UIGrid>();
		workshop.mLeftArrow = Child(root, "left");
		workshop.mRightArraw = Child(root, "right");
		workshop.mContentNode = Child(root, "content").transform;
		// The product item is an object of its own that the workshop copies into its grid.
		GameObject item = Resources.Load<GameObject>("GUI/WorkShop/prefab/product");
		UIWorkshopItem product = item.AddComponent<UIWorkshopItem>();
		product.mIcon = Child(item, "icon").AddComponent<UITexture>();
		product.mName = Child(item, "name").AddComponent<UILabel2>();
		product.mSelectObj = Child(item, "select");
		product.mCanMakeObj = Child(item, "canMake");
		workshop.itemObj = item;

		workshop.creatObj = Child(root, "create");
		WorkshopCreateUI create = workshop.creatObj.AddComponent<WorkshopCreateUI>();
		create.mCreateBtn = Child(workshop.creatObj, "make");
		// The create view has six piece slots against the recast view's three.
		create.mEquipFragments = Enumerable.Range(0, 6).Select(i => Fragment(workshop.creatObj, "piece" + i)).ToArray();
		create.mRightObj = Child(workshop.creatObj, "details");
		create.mRightText = Child(workshop.creatObj, "hint");
		create.mEquipIcon = Many<UITexture>(workshop.creatObj, "icon", 2);
		UILabel2[] labels = Many<UILabel2>(workshop.creatObj, "lab", 8);
		create.mEquipName = labels[0];
		create.mEquipType = labels[1];
		create.mEquipLevel = labels[2];
		create.mEquipAddHp = labels[3];
		create.mEquipAddAttack = labels[4];
		create.mEquipAddDef = labels[5];
		create.mEquipReadme = labels[6];
		create.mLines = Children(workshop.creatObj, "line", 4);
		// Create and recast start hidden; the workshop shows one of them in its content area.
		workshop.creatObj.SetActive(false);

		workshop.recastObj = Child(root, "recast");
		WorkshopRecastUI recast = workshop.recastObj.AddComponent<WorkshopRecastUI>();
		recast.mCreateBtn = Child(workshop.recastObj, "exchange");
		recast.mCreateBtn.SetActive(false);
		recast.mEquipName = Child(workshop.recastObj, "name").AddComponent<UILabel2>();
		recast.mEquipFragments = Enumerable.Range(0, 3).Select(i => Fragment(workshop.recastObj, "piece" + i)).ToArray();
		recast.mDestFragments = Enumerable.Range(0, 2).Select(i => Fragment(workshop.recastObj, "put" + i)).ToArray();
		recast.mResultItem = Fragment(workshop.recastObj, "result");
		workshop.recastObj.SetActive(false);

		GameObject tab = Child(root, "evolve");
		WorkShopShenJiangInfo evolve = tab.AddComponent<WorkShopShenJiangInfo>();
		evolve.labText = Many<UILabel2>(tab, "need", 4);
		// The three material cells have no manager, so they show goods only.
		evolve.goodsItem = Enumerable.Range(0, 3).Select(i => Cell(tab, "material" + i, null, 0).gameObject).ToArray();
		GameObject current = Child(tab, "current");
		evolve.currTexture = Child(current, "icon").AddComponent<UITexture>();
		evolve.currBackground = Child(current, "qual").AddComponent<UISprite>();
		evolve.hasNum = Child(tab, "has").AddComponent<UILabel2>();
		evolve.needNum = Child(tab, "needStones").AddComponent<UILabel2>();
		evolve.shuxing = Many<UILabel2>(tab, "stat", 10);
		evolve.panel = Children(tab, "panel", 5);
		evolve.panel[0].AddComponent<UIGrid>();
		// panel[1] is the hidden cell template the evolve list is filled from.
		evolve.panel[1] = Cell(tab, "cell", null, 0).gameObject;
		evolve.panel[1].SetActive(false);
		tab.SetActive(false);
		return root;
	}

	/// <summary>The melting panel (BtnType 7): a grid of green gear (cells from wuPin), the three picked, the product shown, the melt button.</summary>
	static GameObject BuildMelting()
	{
		GameObject root = Resources.Load<GameObject>("GUI/MeltingPanel/prefab/MeltingPanel");
		MeltingShowUI melting = root.AddComponent<MeltingShowUI>();
		melting.panel = Child(root, "grid");
		melting.panel.AddComponent<UIGrid>();
		GameObject cell = Child(root, "cell");
		melting.wuPin = cell.AddComponent<MeltingGoosItem>();
		melting.wuPin.icon = Child(cell, "icon").AddComponent<UITexture>();
		melting.wuPin.selectKuan = Child(cell, "select");
		melting.wuPin.lab = Child(cell, "level").AddComponent<UILabel>();
		melting.wuPin.textBg = Child(cell, "levelBg").AddComponent<UISprite>();
		melting.wuPin.bg = Child(cell, "qual").AddComponent<UISprite>();
		// The wuPin cell is hidden so the grid count in the melt test sees only its copies.
		cell.SetActive(false);
		melting.icon = Many<UITexture>(root, "picked", 3);
		melting.materialBox = Child(root, "product");
		melting.materialIcon = Child(melting.materialBox, "icon").AddComponent<UITexture>();
		melting.matingBut = Child(root, "melt");
		return root;
	}

	/// <summary>
	/// The books screen (BtnType 10): the book tiles (panel 0, from panel 1), the page rows of 4, 5
	/// and 6 pages (panels 2-4), the combine pop-up's place (panel 5), collect/combine/rob buttons.
	/// </summary>
	static GameObject BuildBooks()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Books/prefab/books");
		BooksPartManager books = root.AddComponent<BooksPartManager>();
		books.panel = Children(root, "panel", 6);
		books.panel[0].AddComponent<UIGrid>();
		BookInfo tile = books.panel[1].AddComponent<BookInfo>();
		tile.panel = Children(books.panel[1], "state", 3);
		tile.labTxt = Child(books.panel[1], "name").AddComponent<UILabel2>();
		tile.texture = Child(books.panel[1], "icon").AddComponent<UITexture>();
		tile.goodsQual = Child(books.panel[1], "qual").AddComponent<UISprite>();
		tile.manager = books;
		books.panel[1].SetActive(false);
		// The three page rows hold 4, 5 and 6 pages for books of that many pages.
		books.bookPart4 = Pages(books.panel[2], books, 4);
		books.bookPart5 = Pages(books.panel[3], books, 5);
		books.bookPart6 = Pages(books.panel[4], books, 6);
		books.bookIcon = Child(root, "icon").AddComponent<UITexture>();
		books.Stars = Many<UISprite>(root, "star", 5);
		books.labTxt = Many<UILabel2>(root, "lab", 9);
		books.btns = Children(root, "button", 3);
		return root;
	}

	static BookPartInfo[] Pages(GameObject parent, ManagerBase manager, int count)
	{
		// Every page gets its number, icon, quality and held mark, and routes presses to the books
		// manager.
		BookPartInfo[] pages = Many<BookPartInfo>(parent, "page", count);
		foreach (BookPartInfo page in pages)
		{
			page.labTxt = Child(page.gameObject, "num").AddComponent<UILabel2>();
			page.texture = Child(page.gameObject, "icon").AddComponent<UITexture>();
			page.goodsQual = Child(page.gameObject, "qual").AddComponent<UISprite>();
			page.boxSelect = Child(page.gameObject, "held").AddComponent<UISprite>();
			page.manager = manager;
		}
		return pages;
	}

	/// <summary>The rivals to rob a page from (robBooks): their rows (panel 0, from panel 1) and the role's own figures.</summary>
	static GameObject BuildRob()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Books/prefab/compoundBooks/robBooks");
		PartRivalManager rob = root.AddComponent<PartRivalManager>();
		// panel[1] becomes the rival row template and panel[0] the grid its copies go in.
		rob.panel = Children(root, "panel", 2);
		rob.panel[0].AddComponent<UIGrid>();
		RivalInfo rival = rob.panel[1].AddComponent<RivalInfo>();
		rival.texture = Child(rob.panel[1], "face").AddComponent<UITexture>();
		rival.labTxt = Many<UILabel2>(rob.panel[1], "lab", 4);
		rival.manager = rob;
		rival.levelImg = Child(rob.panel[1], "level").AddComponent<LevelImgManager>();
		// The rival's level is drawn as up to three digit sprites.
		rival.levelImg.LvImg = Many<UISprite>(rival.levelImg.gameObject, "digit", 3);
		rival.sprite = Child(rob.panel[1], "chance").AddComponent<UISprite>();
		rob.labTxt = Many<UILabel2>(root, "lab", 9);
		return root;
	}

	/// <summary>The backpack (BtnType 22): the bag grid (proObj 6) of cells made from proObj 9, and the item's details.</summary>
	static GameObject BuildBackpack()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Backpack/prefab/backpack");
		BackpackManager bag = root.AddComponent<BackpackManager>();
		// Nineteen labels, so labText[15] for the places count and 14 for gold exist.
		bag.labText = Many<UILabel>(root, "lab", 19);
		bag.labText2 = Many<UILabel2>(root, "bonus", 1);
		bag.proObj = Children(root, "obj", 17);
		bag.proObj[5].AddComponent<UIGrid>();
		// proObj[6] is the bag grid the tests search with CellOf.
		bag.proObj[6] = Grid(root, "bag");
		bag.proObj[9] = Cell(root, "cell", bag, 0).gameObject;
		bag.proObj[9].SetActive(false);
		bag.proObj[15].AddComponent<UISprite>();
		bag.sprite = Many<UITexture>(root, "icon", 1);
		bag.goodsQual = Child(root, "qual").AddComponent<UISprite>();
		return root;
	}
}
