/*
 * Plays the manor's task, gift, shop, store and recharge flows end to end against the server
 * object of the GameStart base. Each test enters the manor as its own account and registers
 * hand-built screens under the resource paths the game loads. It then presses buttons by sending
 * OnClick and waits on Run for the client to change. Results are checked on the client's
 * GameData.role and again on the server's RoleInfo for the account, so a change made on only one
 * side fails. The lookup helpers search whichever screen is open and return null until it exists,
 * which lets Run poll them.
 */
using System.Linq;
using GameServer;
using PlatformSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// From the manor: tasks and achievements, gifts, the shop and recharge with VIP. The
/// screens are built as their prefabs hold them (only the fields the code uses).
/// </summary>
public class ShopTests : GameStart
{
	[Fact]
	public void DailyTasksListTheirProgressAFinishedOneIsClaimedOnceAndGoOpensItsTarget()
	{
		Manor("task01", "Tasker");
		// Both category screens must be registered before the buttons are pressed; type 1 lists
		// the daily tasks and type 2 the achievements.
		Resources.Prefabs["GUI/task/prefab/task"] = BuildTaskPanel(1);
		Resources.Prefabs["GUI/task/prefab/achievement"] = BuildTaskPanel(2);
		int gold = GameData.role.gd;

		Press(BuildingButton(BtnType.task));
		// The list is awaited through its row 40002 before any row is checked.
		Assert.True(Run(() => TaskRow(40002) != null), "the daily tasks never listed");
		Assert.True(TaskRow(40001).button[0].activeSelf);
		Assert.True(TaskRow(40002).button[1].activeSelf);
		Assert.Equal("0/1", TaskRow(40002).label[2].text);

		GameObject claim = TaskRow(40001).button[0];
		Press(claim);
		// Pressed twice on purpose: gold must rise by 500 only once, and 40001 must appear once
		// among the server's claimed tasks.
		Press(claim);
		Assert.True(Run(() => TaskRow(40001) != null && TaskRow(40001).button[2].activeSelf), "the claimed task never showed received");
		Assert.Equal(gold + 500, GameData.role.gd);
		Assert.Equal(gold + 500, (int)server.Commands.RoleOf("task01").info["gd"]);
		Assert.Equal(new[] { 40001 }, server.Commands.RoleOf("task01").claimedTasks);

		Press(TaskRow(40002).button[1]);
		// The go button opens its target screen, seen through ToolManager.prefabPanel's name.
		Assert.Equal("UIPanel027", ToolManager.prefabPanel.name);

		Press(BuildingButton(BtnType.achievement));
		Assert.True(Run(() => TaskRow(40101) != null), "the achievements never listed");
		Assert.Equal("0/1", TaskRow(40101).label[2].text);
		Assert.Equal("10/20", TaskRow(40102).label[2].text);
	}

	[Fact]
	public void AGiftIsBoughtATooDearOneRefusedWithTheRechargePopupALevelGiftClaimedAndGiftsAskingARechargeOrASecondDayNotReached()
	{
		Manor("gift01", "Giver");
		RegisterShopScreens();
		GameObject bar = new GameObject("FunctionButtons");
		FunctionButtonSystem buttons = bar.AddComponent<FunctionButtonSystem>();
		GameObject template = Resources.Load<GameObject>("GUI/MainUI/prefab/FunctionButton");
		template.AddComponent<FunctionButton>();
		// One template with a FunctionButton added fills all four slots, yet only two buttons are
		// expected to show.
		buttons.mBtObj = new[] { template, template, template, template };
		// Gold and yuanbao are read before any purchase; every sum below is counted from them.
		int gold = GameData.role.gd, point = GameData.role.yb;

		Assert.True(Run(() => bar.GetComponentsInChildren<FunctionButton>().Length == 2), "the gift buttons never showed");
		// The button whose data type is 3 opens the purchase gifts.
		Press(bar.GetComponentsInChildren<FunctionButton>().First(b => b.mData.type == 3).gameObject);
		Assert.True(Run(() => Present("Healer's bundle") != null), "the purchase gifts never listed");
		Press(Present("Healer's bundle").mButtnBuy);
		// Worked: the bundle costs 100 yuanbao and gives 1000 gold and five of goods 2901001.
		Assert.True(Run(() => GameData.role.yb == point - 100), "the gift was never bought");
		Assert.Equal(gold + 1000, GameData.role.gd);
		Assert.Equal(5, GameData.BBGoods.Find(g => g.baseId == "2901001").num);
		Assert.True(Run(() => Present("Healer's bundle") != null && Present("Healer's bundle").mButtonMask.gameObject.activeSelf));

		Press(Present("Jade chest").mButtnBuy);
		Assert.True(Run(() => GameData.MsgPanel != null && GameData.MsgPanel.GetComponent<FirsCongzhiManager>() != null), "no recharge popup");
		Assert.Contains("5000", GameData.MsgPanel.GetComponent<FirsCongzhiManager>().labText.text);
		// The refused gift takes nothing more: the server's yuanbao still stands at point - 100
		// from the bundle.
		Assert.Equal(point - 100, (int)server.Commands.RoleOf("gift01").info["yb"]);

		ShopPageManager frame = Object.FindObjectOfType<ShopPageManager>();
		// Left tab 1 holds the level gifts, tab 2 the limited ones and tab 0 the login gifts, as
		// the presses below use them.
		Press(frame.mLeftButton[1].gameObject);
		Assert.True(Run(() => Present("Level 20 gift") != null), "the level gifts never listed");
		Assert.False(Present("Level 20 gift").mButtnBuy.activeSelf);
		Press(Present("Level 1 gift").mButtnBuy);
		// Worked: 1000 gold from the bundle plus 500 from the Level 1 gift gives gold + 1500.
		Assert.True(Run(() => GameData.role.gd == gold + 1500), "the level gift was never claimed");

		// The Festival gift asks for a recharge (needRmb 6) and the second login gift for a second day
		// logged in on: neither is reached.
		Press(frame.mLeftButton[2].gameObject);
		Assert.True(Run(() => Present("Festival gift") != null), "the limited gifts never listed");
		Assert.False(Present("Festival gift").mButtnBuy.activeSelf);
		// Unreached, the row hides its buy button and shows the locked marker in its place.
		Assert.True(Present("Festival gift").mButtonH.activeSelf);
		Press(frame.mLeftButton[0].gameObject);
		Assert.True(Run(() => Present("Second day login gift") != null), "the login gifts never listed");
		Assert.True(Present("Daily login gift").mButtnBuy.activeSelf);
		Assert.False(Present("Second day login gift").mButtnBuy.activeSelf);
		// The server holds exactly these two claimed reward ids, in this order.
		Assert.Equal(new[] { "41201", "41101" }, server.Commands.RoleOf("gift01").info["sysRws"].AsArray().Select(n => n.ToString()));
	}

	[Fact]
	public void ShopGoodsAreBoughtForGoldAndForYuanbaoAShortBalanceIsRefusedAndTheDJSCStoreBuys()
	{
		MainUI main = Manor("shop01", "Buyer");
		RegisterShopScreens();
		Resources.Prefabs["GUI/shop/prefab/shopItems/uiRoot"] = BuildItemsPage();
		GameCommands.RoleInfo role = server.Commands.RoleOf("shop01");
		int gold = GameData.role.gd, point = GameData.role.yb;

		main.showVip();
		Assert.True(Run(() => Goods("Healing salve") != null), "the shop never listed its goods");
		Assert.Equal("200", Goods("Healing salve").priceNum[1].text);
		ShopManager page = Object.FindObjectOfType<ShopManager>();
		Press(Goods("Healing salve").gameObject);
		// Pressing a row selects it, and onBuy then buys the selected goods. Here it buys twice at
		// 200 gold each, leaving gold - 400 and two of 2901001 in the bag.
		page.onBuy();
		Assert.True(Run(() => GameData.role.gd == gold - 200), "the gold goods were never bought");
		page.onBuy();
		Assert.True(Run(() => GameData.role.gd == gold - 400), "the gold goods were never bought again");
		Assert.Equal(2, GameData.BBGoods.Find(g => g.baseId == "2901001").num);
		// The page's own gold label must come to show the same total as the role.
		Assert.True(Run(() => page.mGold.text == (gold - 400).ToString()));

		Press(Goods("Ore pack").gameObject);
		page.onBuy();
		// Yuanbao goods go through a pay note that must be confirmed with onSure before the 50
		// yuanbao are spent.
		Assert.True(Run(() => Object.FindObjectOfType<GamePayNoteUI>() != null), "no pay note");
		Assert.Contains("50", Object.FindObjectOfType<GamePayNoteUI>().mShowString.text);
		Object.FindObjectOfType<GamePayNoteUI>().gameObject.SendMessage("onSure", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.role.yb == point - 50), "the yuanbao goods were never bought");

		Press(Goods("Jade token").gameObject);
		page.onBuy();
		Assert.True(Run(() => Object.FindObjectOfType<GamePayNoteUI>() != null), "no pay note");
		Object.FindObjectOfType<GamePayNoteUI>().gameObject.SendMessage("onSure", SendMessageOptions.RequireReceiver);
		// Confirming goods the balance cannot cover opens the recharge popup instead of buying.
		Assert.True(Run(() => GameData.MsgPanel != null && GameData.MsgPanel.GetComponent<FirsCongzhiManager>() != null), "no recharge popup");
		Assert.Contains("5000", GameData.MsgPanel.GetComponent<FirsCongzhiManager>().labText.text);
		Assert.Equal(point - 50, GameData.role.yb);
		Assert.Equal(point - 50, (int)role.info["yb"]);
		// Refused on both sides: yuanbao is unchanged since the ore pack, and the server holds no
		// 2901003 item.
		Assert.Null(role.items.FirstOrDefault(i => (string)i["baseId"] == "2901003"));

		// Bag places: the popup asks the bag places' own price, and buying them enlarges the bag.
		GameData.MsgPanel.GetComponent<FirsCongzhiManager>().Close();
		Settle();
		int places = GameData.role.bbsx;
		// buyMaxBoxs offers bag places priced by store entry 211025; once they are bought, bbsx
		// grows by that entry's goodsNum.
		page.buyMaxBoxs();
		FirsCongzhiManager offer = null;
		Assert.True(Run(() => (offer = Object.FindObjectOfType<FirsCongzhiManager>()) != null), "no bag place offer");
		Assert.Contains(GameData.storeDicList[211025].exp_price_subpoint.ToString(), offer.labText.text);
		offer.Shopping();
		Assert.True(Run(() => GameData.role.bbsx == places + GameData.storeDicList[211025].goodsNum), "no bag places bought");

		StoreMang.toScen = "shanZhuang";
		NavLoading.NavToScene("DJSC", false);
		Assert.True(Run(() => Application.loadedLevelName == "DJSC"), "the store scene never loaded");
		StoreMang store = BuildStore();
		Assert.True(Run(() => store.grid.GetComponentsInChildren<StoreItem>().Any(i => i.isShow)), "the store never selected its first goods");
		// Each row's gold marker shows exactly when its goods have a gold price.
		Assert.All(store.grid.GetComponentsInChildren<StoreItem>(), i => Assert.Equal(i.st.exp_price_subgold > 0, i.jq.activeSelf));
		store.SendGet();
		// Worked: after the two 200-gold shop buys, the store sells one more for 200, leaving gold
		// - 600, and the server then holds three of 2901001.
		Assert.True(Run(() => GameData.role.gd == gold - 600), "the store never sold");
		Assert.Equal((gold - 600).ToString(), store.moeny.text);
		Assert.Equal(3, (int)role.items.First(i => (string)i["baseId"] == "2901001")["num"]);
	}

	[Fact]
	public void ARechargeUnpaidOrOfAnUnpaidTradeCreditsNothingAPaidOneRaisesVipItsRewardIsClaimedAndTheFestivalGiftReached()
	{
		MainUI main = Manor("pay01", "Payer");
		RegisterShopScreens();
		Resources.Prefabs["GUI/shop/prefab/shopRecharge/uiRoot"] = BuildRechargePage();
		// Installed with this server's server list URL and the same account as the role checked
		// below.
		PlatformService sdk = PlatformService.Install("pay01", "sid-pay01", 3, server.BaseUrl + GameServerHost.ServerListPath);
		GameCommands.RoleInfo role = server.Commands.RoleOf("pay01");
		int point = GameData.role.yb, gold = GameData.role.gd;

		main.addPoint();
		Assert.True(Run(() => PayButton(6) != null), "the recharge tiers never listed");
		Press(PayButton(6));
		// The first payment is unpaid: one notice with the failure text, and no yuanbao, pointAdd
		// or VIP change.
		Assert.True(Run(() => Notices().Count(n => n.Contains("返回失败")) == 1), "no unpaid notice");
		Assert.Equal(point, GameData.role.yb);
		Assert.Equal(point, (int)role.info["yb"]);
		Assert.Equal(0, (int)role.info["pointAdd"]);

		// The SDK answers paid, but no trade counts as paid with the pay server: its notify is refused.
		sdk.AnswerNextPaymentPaidForTest();
		Press(PayButton(6));
		Assert.True(Run(() => Notices().Count(n => n.Contains("返回失败")) == 2), "the notify of an unpaid trade was not refused");
		Assert.Equal(point, GameData.role.yb);
		Assert.Equal(point, (int)role.info["yb"]);
		Assert.Equal(0, (int)role.info["pointAdd"]);

		sdk.AnswerNextPaymentPaidForTest();
		// Both the SDK and the pay server must answer paid before anything is credited.
		server.Commands.AnswerNextTradePaidForTest();
		Press(PayButton(6));
		Assert.True(Run(() => GameData.role.vip == 1), "the paid recharge never raised VIP");
		// Worked: the tier of 6 credits 60 yuanbao and 60 VIP points, and the role reaches VIP 1.
		Assert.Equal(point + 60, GameData.role.yb);
		Assert.Equal(point + 60, (int)role.info["yb"]);
		Assert.Equal(60, (int)role.info["vipPoint"]);
		// The page is drawn anew for the role's tier: it now offers the next one.
		PayManager page = Object.FindObjectOfType<PayManager>();
		Assert.Equal("41012", page.currRewardSystem.id);

		// UpPage steps back to the tier just reached, whose reward claim button is panel[10].
		page.UpPage();
		Assert.Equal("41011", page.currRewardSystem.id);
		Assert.True(page.panel[10].activeSelf);
		Press(page.panel[10]);
		// Worked: claiming the 41011 reward gives 2000 gold and records 41011 among the server's
		// claimed rewards.
		Assert.True(Run(() => GameData.role.gd == gold + 2000), "the VIP reward was never claimed");
		Assert.Contains("41011", role.info["sysRws"].AsArray().Select(n => n.ToString()));

		// Recharged, the role reaches the Festival gift (needRmb 6) and claims it.
		main.ShowGift();
		ShopPageManager frame = null;
		// The gifts open as the shop frame holding its gift page, so both are awaited before a tab
		// is pressed.
		Assert.True(Run(() => (frame = Object.FindObjectOfType<ShopPageManager>()) != null && Object.FindObjectOfType<PresentManager>() != null), "the gifts never opened");
		Press(frame.mLeftButton[2].gameObject);
		Assert.True(Run(() => Present("Festival gift") != null && Present("Festival gift").mButtnBuy.activeSelf), "the Festival gift was never reached");
		Press(Present("Festival gift").mButtnBuy);
		// Worked: 60 yuanbao from the recharge plus 20 from the Festival gift gives point + 80.
		Assert.True(Run(() => GameData.role.yb == point + 80), "the Festival gift was never claimed");
		Assert.Contains("41301", role.info["sysRws"].AsArray().Select(n => n.ToString()));
	}

	/// <summary>Enters the manor; the scene's MainUI holds its buildings' SZUpData (none are pressed here).</summary>
	MainUI Manor(string account, string name)
	{
		MainUI main = EnterManor(account, name);
		main.szUpDatas = new SZUpData[0];
		return main;
	}

	/// <summary>The shop frame (pay, gift and shop buttons open it on pages 2, 1 and 0) and its gift page.</summary>
	static void RegisterShopScreens()
	{
		Resources.Prefabs["GUI/shop/prefab/shop"] = BuildShopFrame();
		Resources.Prefabs["GUI/shop/prefab/shopPresent/uiRoot"] = BuildPresentPage();
	}

	/// <summary>
	/// Builds three top tabs and five left tabs, each a SwitchButton with text and disabled-text
	/// sprites, plus the content node.
	/// </summary>
	static GameObject BuildShopFrame()
	{
		GameObject root = Resources.Load<GameObject>("GUI/shop/prefab/shop");
		ShopPageManager frame = root.AddComponent<ShopPageManager>();
		frame.mTopButton = Tabs(root, "top", 3);
		frame.mLeftButton = Tabs(root, "left", 5);
		frame.mContentNode = Child(root, "content").transform;
		return root;
	}

	/// <summary>
	/// Tab i is the child name+i with mIndex i, so array position and index agree.
	/// </summary>
	static SwitchButton[] Tabs(GameObject root, string name, int count)
	{
		SwitchButton[] tabs = new SwitchButton[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = Child(root, name + i);
			tabs[i] = go.AddComponent<SwitchButton>();
			tabs[i].mIndex = i;
			tabs[i].mText = Child(go, "text").AddComponent<UISprite>();
			tabs[i].mDisText = Child(go, "disText").AddComponent<UISprite>();
		}
		return tabs;
	}

	/// <summary>The gift page: a clipped list whose row template stays active under a hidden holder.</summary>
	static GameObject BuildPresentPage()
	{
		GameObject root = Resources.Load<GameObject>("GUI/shop/prefab/shopPresent/uiRoot");
		PresentManager page = root.AddComponent<PresentManager>();
		GameObject view = Child(root, "view");
		view.AddComponent<UIPanel>();
		page.mGrid = Child(view, "grid").AddComponent<UIGrid>();
		GameObject holder = Child(root, "holder");
		holder.SetActive(false);
		GameObject row = Child(holder, "row");
		PresentItem item = row.AddComponent<PresentItem>();
		item.mTitleImg = Child(row, "title").AddComponent<UISprite>();
		item.mName = Child(row, "name").AddComponent<UILabel2>();
		item.mLimitText = Child(row, "limit").AddComponent<UILabel2>();
		item.mProcessText = Child(row, "process").AddComponent<UILabel2>();
		item.mItemName = new[] { Child(row, "item0").AddComponent<UILabel2>(), Child(row, "item1").AddComponent<UILabel2>() };
		item.mButtnBuy = Button(row, "buy", row, "onBuy");
		item.mButtonH = Child(row, "locked");
		item.mButtonMask = Child(row, "mask").AddComponent<UISprite>();
		item.mButtonImg = Child(row, "buttonImg").AddComponent<UISprite>();
		item.mbg = Child(row, "bg").AddComponent<UISprite>();
		item.mMoneyObj = Child(row, "money");
		item.mMoneyText = Child(item.mMoneyObj, "text").AddComponent<UILabel2>();
		page.mItemObj = row;
		return root;
	}

	/// <summary>The open gift page's row named name, or null.</summary>
	static PresentItem Present(string name)
	{
		PresentManager page = Object.FindObjectOfType<PresentManager>();
		if (page == null)
			return null;
		// Rows are matched by their shown name, so a row counts only once its name label is
		// filled.
		return page.mGrid.GetComponentsInChildren<PresentItem>().FirstOrDefault(row => row.mName.text == name);
	}

	/// <summary>The goods page: a dragged list whose row template stays active under a hidden holder.</summary>
	static GameObject BuildItemsPage()
	{
		GameObject root = Resources.Load<GameObject>("GUI/shop/prefab/shopItems/uiRoot");
		ShopManager page = root.AddComponent<ShopManager>();
		page.mGold = Child(root, "gold").AddComponent<UILabel2>();
		page.mPoint = Child(root, "point").AddComponent<UILabel2>();
		page.mStone = Child(root, "stone").AddComponent<UILabel2>();
		page.mBagNum = Child(root, "bag").AddComponent<UILabel2>();
		page.mRoleBagNum = Child(root, "heroes").AddComponent<UILabel2>();
		GameObject view = Child(root, "view");
		view.AddComponent<UIDraggablePanel>();
		page.mGrid = Child(view, "grid").AddComponent<UIGrid>();
		GameObject holder = Child(root, "holder");
		holder.SetActive(false);
		GameObject row = Child(holder, "row");
		ShopItem item = row.AddComponent<ShopItem>();
		item.mIcon = Child(row, "icon").AddComponent<UITexture>();
		item.mName = Child(row, "name").AddComponent<UILabel2>();
		item.mItemNum = Child(row, "num").AddComponent<UILabel2>();
		item.priceObj = new[] { Child(row, "price0"), Child(row, "price1") };
		item.currency = new[] { Child(item.priceObj[0], "currency").AddComponent<UISprite>(), Child(item.priceObj[1], "currency").AddComponent<UISprite>() };
		// Price slots 0 and 1 each carry a currency sprite and a number; the shop test reads slot
		// 1 for the salve's 200.
		item.priceNum = new[] { Child(item.priceObj[0], "num").AddComponent<UILabel2>(), Child(item.priceObj[1], "num").AddComponent<UILabel2>() };
		item.mVip = Child(row, "vip");
		item.mSelectObj = Child(row, "selected");
		item.mItemBg = Child(row, "bg").AddComponent<UISprite>();
		page.mItemObj = row;
		return root;
	}

	/// <summary>The open goods page's row named name, or null.</summary>
	static ShopItem Goods(string name)
	{
		ShopManager page = Object.FindObjectOfType<ShopManager>();
		if (page == null)
			return null;
		return page.mGrid.GetComponentsInChildren<ShopItem>().FirstOrDefault(row => row.mName.text == name);
	}

	/// <summary>The store scene DJSC's StoreMang: purses, page tabs and the goods list with its row.</summary>
	static StoreMang BuildStore()
	{
		GameObject go = new GameObject("StoreMang");
		// Kept inactive while its fields are wired. In Unity, a component added to an inactive
		// object does not wake until the object is activated at the end.
		go.SetActive(false);
		StoreMang store = go.AddComponent<StoreMang>();
		store.moeny = Child(go, "gold").AddComponent<UILabel>();
		store.yb = Child(go, "point").AddComponent<UILabel>();
		store.xk = Child(go, "heroes").AddComponent<UILabel>();
		store.bb = Child(go, "bag").AddComponent<UILabel>();
		store.befors = new GameObject[4];
		store.seletes = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			store.befors[i] = Child(go, "tab" + i);
			store.seletes[i] = Child(go, "tabOn" + i);
		}
		store.mainPanel = new[] { Child(go, "goods"), Child(go, "vip") };
		GameObject grid = Child(store.mainPanel[0], "grid");
		grid.AddComponent<UIPanel>();
		store.grid = grid.AddComponent<UIGrid>();
		store.tips = Child(go, "tips");
		store.moveName = Child(store.tips, "name").AddComponent<UILabel>();
		store.moveTips = Child(store.tips, "text").AddComponent<UILabel>();
		store.mainCamera = Child(go, "camera").AddComponent<Camera>();
		GameObject row = Resources.Load<GameObject>("GUI/DJSC/storeItem");
		StoreItem item = row.AddComponent<StoreItem>();
		item.isSelete = new[] { Child(row, "off"), Child(row, "on") };
		item.icon = Child(row, "icon").AddComponent<UITexture>();
		item.dz = Child(row, "discount");
		item.rm = Child(row, "hot");
		item.tips = Child(row, "name").AddComponent<UILabel>();
		item.jq = Child(row, "gold");
		item.yb = Child(row, "point");
		item.sl = Child(row, "price").AddComponent<UILabel>();
		item.VIPPanel = Child(row, "vip");
		store.mode = row;
		go.SetActive(true);
		return store;
	}

	/// <summary>The recharge page: the tiers' list and row, the first-recharge and VIP views with their reward list and claim buttons.</summary>
	static GameObject BuildRechargePage()
	{
		GameObject root = Resources.Load<GameObject>("GUI/shop/prefab/shopRecharge/uiRoot");
		PayManager page = root.AddComponent<PayManager>();
		// Of the 17 panels, 2 and 4 hold grids, 3 is the hidden tier row, 5 and 6 are hidden
		// reward items, and 10 is made the reward claim button.
		page.panel = Children(root, "panel", 17);
		page.panel[2].AddComponent<UIGrid>();
		page.panel[4].AddComponent<UIGrid>();
		page.panel[3].SetActive(false);
		PayItem row = page.panel[3].AddComponent<PayItem>();
		row.labTxt = new[] { Child(row.gameObject, "rmb").AddComponent<UILabel2>(), Child(row.gameObject, "point").AddComponent<UILabel2>(), Child(row.gameObject, "present").AddComponent<UILabel2>() };
		Button(row.gameObject, "pay", row.gameObject, "Pay");
		for (int i = 5; i <= 6; i++)
		{
			page.panel[i].SetActive(false);
			page.panel[i].AddComponent<DuelRewardGoodsItem>().icon = Child(page.panel[i], "icon").AddComponent<UITexture>();
		}
		Button(page.panel[10], root, "GetReward");
		page.labTxt = new[] { Child(root, "need").AddComponent<UILabel2>(), Child(root, "vip").AddComponent<UILabel2>(), Child(root, "notes").AddComponent<UILabel2>() };
		page.vipSprite = Many<UISprite>(root, "vip", 4);
		page.slider = Child(root, "slider").AddComponent<UISlider>();
		return root;
	}

	/// <summary>The pay button of the open recharge page's tier of rmb yuan, or null.</summary>
	static GameObject PayButton(int rmb)
	{
		PayManager page = Object.FindObjectOfType<PayManager>();
		if (page == null)
			return null;
		// Rows without info are skipped, and the match is on the tier's rmb. The returned object
		// is the row's pay child.
		PayItem row = page.panel[2].GetComponentsInChildren<PayItem>().FirstOrDefault(item => item.info != null && item.info.rmb == rmb);
		return row == null ? null : row.transform.FindChild("pay").gameObject;
	}

	/// <summary>The texts of the notices shown so far.</summary>
	static string[] Notices()
	{
		if (GameData.GlobalSmallTopWinManagerPanel == null)
			return new string[0];
		return GameData.GlobalSmallTopWinManagerPanel.GetComponentsInChildren<MsgItemInfo>().Select(n => n.labText.text).ToArray();
	}

	static void Press(GameObject button)
	{
		// RequireReceiver makes Unity report an error when no component on the object handles
		// OnClick, so pressing a button with no handler is not passed over silently.
		button.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	/// <summary>The open task screen's row of task id, or null.</summary>
	static DayTaskinfo TaskRow(int id)
	{
		TaskManager screen = Object.FindObjectOfType<TaskManager>();
		if (screen == null)
			return null;
		// Only the grid, panel[0], is searched, so the hidden template panel[1] is not under it.
		// Rows whose task is still null are skipped.
		return screen.panel[0].GetComponentsInChildren<DayTaskinfo>().FirstOrDefault(row => row.task != null && row.task.id == id);
	}

	/// <summary>The task screen of one category: the list and its row (claim, go and received buttons).</summary>
	static GameObject BuildTaskPanel(int type)
	{
		GameObject root = Resources.Load<GameObject>(type == 1 ? "GUI/task/prefab/task" : "GUI/task/prefab/achievement");
		TaskManager screen = root.AddComponent<TaskManager>();
		screen.type = type;
		GameObject grid = Child(root, "grid");
		grid.AddComponent<UIGrid>();
		GameObject row = Child(root, "row");
		row.SetActive(false);
		DayTaskinfo info = row.AddComponent<DayTaskinfo>();
		info.Image = new[] { Child(row, "icon").AddComponent<UISprite>() };
		info.label = Many<UILabel2>(row, "label", 4);
		// The order matters: callers index 0 as claim, 1 as go and 2 as received.
		info.button = new[] { Button(row, "get", row, "GetReward"), Button(row, "go", row, ""), Child(row, "received") };
		Child(info.button[1], "background").AddComponent<UISprite>();
		Child(info.button[1], "title").AddComponent<UISprite>();
		screen.panel = new[] { grid, row };
		return root;
	}
}
