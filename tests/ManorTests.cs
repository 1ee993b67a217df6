using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// From the manor: the world map and back, a building's upgrade, the levy, the big meal,
/// the profile with stamina, energy and gold bought.
/// </summary>
public class ManorTests : GameStart
{
	MainUI Enter(string account)
	{
		return EnterManor(account, account);
	}

	GameCommands.RoleInfo RoleOf(string account)
	{
		return server.Commands.RoleOf(account);
	}

	/// <summary>A prefab root holding component T, registered at path.</summary>
	static T Prefab<T>(string path) where T : Component
	{
		return Prefab(path).AddComponent<T>();
	}

	/// <summary>
	/// From the manor into scene shijie, a locked building ignored, the opened one in the next
	/// area walked to point by point (202001 each), its stages opened, then back to the manor.
	/// </summary>
	[Fact]
	public void TheRoleWalksTheWorldMapToABuildingAndReturnsToTheManor()
	{
		WorldShow show = EnterWorld(Enter("walker"));
		WroldChangeScreen screens = show.screenChange;
		// The map opens on the area of the newest building (2, in the second area).
		Assert.True(Run(() => show.builds != null && show.builds.worldBuild.Count == 2));
		Assert.Equal(1, screens.X);
		CameraLook locked = show.builds.worldBuild.Find(b => b.name == "3");
		CameraLook opened = show.builds.worldBuild.Find(b => b.name == "2");
		Assert.False(locked.mIsOpen);
		locked.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Assert.Equal(0, show.id);
		opened.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => show.seletc.activeSelf));
		show.Send();
		Assert.True(Run(() => StageChooseSystem.getInstance().getIsOpen()));
		Assert.True(Run(() => GameData.role.loc == "6,1"));
		Assert.Equal("6,1", RoleOf("walker").info["loc"].ToString());
		Assert.Equal(2, GameData.gateBuildId);

		Object.FindObjectOfType<RoleItemUI>().GoScene();
		Assert.True(Run(() => Application.loadedLevelName == "shanZhuang"));
		Assert.Equal(RoleOf("walker").builds.Count, GameData.MyBuilds.Count);
	}

	/// <summary>
	/// The tavern's upgrade spends gold and starts the build timer, the timer is finished for
	/// yuanbao after the pay note, and the next upgrade without the gold is refused with its message.
	/// </summary>
	[Fact]
	public void ABuildingUpgradesFinishesForYuanbaoAndIsRefusedWithoutGold()
	{
		MainUI main = Enter("builder");
		SZUpData tavern = BuildManor(main)[1];
		GameCommands.RoleInfo role = RoleOf("builder");
		int gold = Number(role.info, "gd");
		int point = Number(role.info, "yb");

		tavern.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		SZBuildingManager panel = SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>();
		Assert.Equal("1500", panel.sjLabel[0].text);
		Press(panel.btnFunctionName[0]);
		Assert.True(Run(() => GameData.MyBuilds[BuildingType.JiuGuan].level == 2));
		Assert.Equal(gold - 1500, GameData.role.gd);
		Assert.Equal((gold - 1500).ToString(), role.info["gd"].ToString());
		RoleItemUI bar = Object.FindObjectOfType<RoleItemUI>();
		Assert.Equal(bar.ChangeNo(gold - 1500), bar.labText[5].text);
		Assert.Matches("^00:(30:00|29:5[0-9])$", panel.sjLabel[1].text);
		Assert.Equal("QUpLevel", panel.btnFunctionName[0].functionName);

		Press(panel.btnFunctionName[0]);
		Assert.True(Run(() => Object.FindObjectOfType<GamePayNoteUI>() != null));
		Assert.Contains(" 6 ", Object.FindObjectOfType<GamePayNoteUI>().mShowString.text);
		ConfirmPayNote();
		Assert.True(Run(() => panel.btnFunctionName[0].functionName == "UpLevel"));
		Settle();
		Assert.Equal(point - 6, GameData.role.yb);
		Assert.Equal((point - 6).ToString(), role.info["yb"].ToString());
		Assert.Equal(0, GameData.MyBuilds[BuildingType.JiuGuan].cdEnd);

		Assert.True(gold - 1500 < GameData.buildLocaData[BuildingType.JiuGuan][2].exp_upgrade_subgold);
		Press(panel.btnFunctionName[0]);
		Assert.True(Run(() => Object.FindObjectOfType<GlobalPopWinManager>() != null));
		Assert.Contains("Not enough gold", Object.FindObjectOfType<GlobalPopWinManager>().labText.text);
		Assert.Equal(2, GameData.MyBuilds[BuildingType.JiuGuan].level);
		Assert.Equal("2", Build(role, 2)["level"].ToString());
		Assert.Equal(gold - 1500, GameData.role.gd);
	}

	/// <summary>
	/// Tavern, smithy and bureau each levy (gold, stone, prestige), cool down, are hurried for
	/// yuanbao after the pay note and levy again; the tavern's forced levy after its fifth is bought,
	/// and one past it refused.
	/// </summary>
	[Fact]
	public void EachProducingBuildingLeviesCoolsDownIsHurriedAndLeviesAgainAndTheTavernsForcedLevyIsBoughtOnce()
	{
		MainUI main = Enter("levier");
		SZUpData[] builds = BuildManor(main);
		GameCommands.RoleInfo role = RoleOf("levier");
		RoleItemUI bar = Object.FindObjectOfType<RoleItemUI>();
		string[] keys = { "gd", "qhs", "xw" };
		for (int type = 2; type <= 4; type++)
		{
			string key = keys[type - 2];
			int before = Number(role.info, key);
			int point = Number(role.info, "yb");
			builds[type - 1].SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
			SZBuildingManager panel = SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>();
			Assert.Equal("5/5", panel.zsUILabel[0].text);
			int amount = int.Parse(panel.zsUILabel[1].text);

			Press(panel.btnFunctionName[1]);
			Assert.True(Run(() => panel.btnFunctionName[1].functionName == "QCollect"));
			Assert.Equal(before + amount, Number(role.info, key));
			Assert.Equal(bar.ChangeNo(before + amount), bar.labText[3 + type].text);
			Assert.Matches("^00:(10:00|09:5[0-9])$", panel.zsUILabel[2].text);
			Assert.Equal("2", panel.zsUILabel[3].text);

			Press(panel.btnFunctionName[1]);
			ConfirmPayNote();
			Assert.True(Run(() => panel.btnFunctionName[1].functionName == "Collect"));
			Settle();
			Assert.Equal("4/5", panel.zsUILabel[0].text);
			Assert.Equal(point - 2, Number(role.info, "yb"));
			Assert.Equal(point - 2, GameData.role.yb);

			Press(panel.btnFunctionName[1]);
			Assert.True(Run(() => panel.btnFunctionName[1].functionName == "QCollect"));
			Settle();
			Assert.Equal(before + 2 * amount, Number(role.info, key));
			Assert.Equal(2, GameData.MyBuilds[(BuildingType)type].reapTimes);
		}

		// The tavern levies to its fifth, each cooldown hurried; then the panel offers a forced levy
		// for yuanbao, which is bought; past it the server refuses.
		builds[1].SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		SZBuildingManager tavern = SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>();
		for (int levies = 2; levies <= 5; levies++)
		{
			Press(tavern.btnFunctionName[1]);
			ConfirmPayNote();
			Assert.True(Run(() => tavern.btnFunctionName[1].functionName == "Collect"));
			if (levies < 5)
			{
				Press(tavern.btnFunctionName[1]);
				Assert.True(Run(() => GameData.MyBuilds[BuildingType.JiuGuan].reapTimes == levies + 1));
			}
		}
		Settle();
		Assert.True(tavern.zsItem[2].activeSelf);
		Assert.Equal("10", tavern.zsUILabel[4].text);
		// 400 gold with the role's bonus of 25%.
		Assert.Equal("500", tavern.zsUILabel[5].text);
		int gold = Number(role.info, "gd"), yuanbao = Number(role.info, "yb");
		Press(tavern.btnFunctionName[1]);
		ConfirmPayNote();
		Assert.True(Run(() => GameData.MyBuilds[BuildingType.JiuGuan].reapTimes == 6), "the forced levy was never made");
		Settle();
		Assert.Equal(gold + 500, Number(role.info, "gd"));
		Assert.Equal(yuanbao - 10, Number(role.info, "yb"));
		Assert.Equal(yuanbao - 10, GameData.role.yb);
		Assert.True(tavern.zsItem[3].activeSelf);
		Press(tavern.btnFunctionName[1]);
		Assert.True(Run(() => Object.FindObjectOfType<GlobalPopWinManager>() != null));
		Assert.Contains("No levies left", Object.FindObjectOfType<GlobalPopWinManager>().labText.text);
		Assert.Equal("6", Build(role, 2)["reapTimes"].ToString());
		Assert.Equal(gold + 500, Number(role.info, "gd"));
	}

	/// <summary>
	/// The tavern's big meal: noon eaten, reopened for the evening meal, the wine taken, and
	/// reopened with nothing offered again.
	/// </summary>
	[Fact]
	public void BothMealsAreEatenAndTheWineTakenNoneOfferedTwice()
	{
		MainUI main = Enter("diner");
		SZUpData tavern = BuildManor(main)[1];
		BigMealPanel();
		GameCommands.RoleInfo role = RoleOf("diner");
		int stamina = Number(role.info, "tl");
		tavern.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Settle();
		GameObject eatRice = SZBuildingManager.DownPanel.transform.FindChild("ListView").FindChild("Panel").FindChild("02eatRice").gameObject;

		BigMealUI meal = OpenMeal(eatRice);
		Press(meal.mEatBtn[1]);
		Assert.True(Run(() => meal.mEatCountLable.text == "1/2"));
		Assert.False(meal.mEatBtn[1].activeSelf);
		Assert.Equal(stamina + 30, GameData.role.tl);

		meal = ReopenMeal(eatRice);
		Assert.Equal("赶紧吃哦", meal.mAfternoonLable.text);
		Press(meal.mEatBtn[1]);
		Assert.True(Run(() => meal.mMineBtn[1].activeSelf));
		Assert.Equal("2/2", meal.mEatCountLable.text);
		Press(meal.mMineBtn[1]);
		Assert.True(Run(() => GameData.BBGoods.Exists(g => g.baseId == "213003")));
		Assert.Equal("Wine", GameData.BBGoods.Find(g => g.baseId == "213003").name);

		meal = ReopenMeal(eatRice);
		Assert.False(meal.mEatBtn[1].activeSelf);
		Assert.False(meal.mMineBtn[1].activeSelf);
		Assert.Equal(stamina + 60, Number(role.info, "tl"));
		Assert.Equal(stamina + 60, GameData.role.tl);
		Assert.Equal(new List<int> { 1, 2, 3 }, role.meals);
	}

	/// <summary>Presses the building's meal button and waits for the meal screen's first sync.</summary>
	static BigMealUI OpenMeal(GameObject eatRice)
	{
		Press(eatRice);
		Assert.True(Run(() => Object.FindObjectOfType<BigMealUI>() != null && Object.FindObjectOfType<BigMealUI>().mContent.activeSelf));
		Settle();
		return Object.FindObjectOfType<BigMealUI>();
	}

	/// <summary>The meal button pressed again closes the screen; pressed once more it opens it anew.</summary>
	static BigMealUI ReopenMeal(GameObject eatRice)
	{
		Press(eatRice);
		Assert.True(Run(() => Object.FindObjectOfType<BigMealUI>() == null));
		Settle();
		return OpenMeal(eatRice);
	}

	/// <summary>The big meal screen: two meal labels, the count, the eat and wine buttons (index 1 pressable, hidden until a sync offers it).</summary>
	static void BigMealPanel()
	{
		BigMealUI meal = Prefab<BigMealUI>("GUI/BigMeal/prefab/uiRoot");
		GameObject root = meal.gameObject;
		meal.mEatBtn = new[] { Child(root, "eat0"), Child(root, "eat1") };
		meal.mMineBtn = new[] { Child(root, "wine0"), Child(root, "wine1") };
		Button(meal.mEatBtn[1], root, "sendEatFood");
		Button(meal.mMineBtn[1], root, "sendGetMine");
		meal.mEatBtn[1].SetActive(false);
		meal.mMineBtn[1].SetActive(false);
		meal.mEatCountLable = Add<UILabel2>(root, "count");
		meal.mAfternoonLable = Add<UILabel2>(root, "evening");
		meal.mMorningLable = Add<UILabel2>(root, "noon");
		meal.mRoleTexture = Add<UITexture>(root, "role");
		meal.mContent = Child(root, "content");
		meal.mContent.SetActive(false);
	}

	/// <summary>
	/// The profile opens from the top bar; stamina is bought (none owned: using sends
	/// nothing) and used, energy and a gold pack are bought, and the bar and profile labels follow.
	/// </summary>
	[Fact]
	public void TheProfileOpensStaminaIsBoughtAndUsedEnergyAndGoldAreBought()
	{
		Enter("buyer");
		ProfilePanels();
		GameCommands.RoleInfo role = RoleOf("buyer");
		RoleItemUI bar = Object.FindObjectOfType<RoleItemUI>();
		int stamina = Number(role.info, "tl");
		int energy = Number(role.info, "jl");
		int point = Number(role.info, "yb");
		int gold = Number(role.info, "gd");

		bar.SendMessage("ShowMenPaiInfo", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => Object.FindObjectOfType<MenPaiItemInfo>() != null));
		MenPaiItemInfo profile = Object.FindObjectOfType<MenPaiItemInfo>();
		Settle();
		Assert.Equal("体力" + stamina + "/" + GameData.role.tlsx, profile.roleLabel[5].text);
		Assert.Equal("5/5", profile.num[0].text);

		profile.SendMessage("AddTL", SendMessageOptions.RequireReceiver);
		InterimShop shop = OpenShop();
		Assert.Equal("0", shop.panel[0].GetComponentInChildren<InterimShopItem>().labText[0].text);
		shop.SendMessage("UseGoods", SendMessageOptions.RequireReceiver);
		Settle();
		Assert.Equal(stamina, Number(role.info, "tl"));
		shop.SendMessage("Shopping", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => shop.panel[0].GetComponentInChildren<InterimShopItem>().labText[0].text == "1"));
		Assert.Equal(point - 10, GameData.role.yb);
		Assert.Equal(bar.ChangeNo(point - 10), bar.labText[4].text);
		shop.SendMessage("UseGoods", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.role.tl == stamina + 20));
		Assert.Equal(stamina + 20, Number(role.info, "tl"));
		Assert.Equal((stamina + 20) + "/" + GameData.role.tlsx, bar.labText[1].text);
		Assert.Equal("0", shop.panel[0].GetComponentInChildren<InterimShopItem>().labText[0].text);
		shop.SendMessage("Close", SendMessageOptions.RequireReceiver);
		Assert.Equal("体力" + (stamina + 20) + "/" + GameData.role.tlsx, profile.roleLabel[5].text);

		profile.SendMessage("AddJL", SendMessageOptions.RequireReceiver);
		shop = OpenShop();
		Assert.Equal("Energy pill", shop.panel[0].GetComponentInChildren<InterimShopItem>().goods.name);
		shop.SendMessage("Shopping", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => shop.panel[0].GetComponentInChildren<InterimShopItem>().labText[0].text == "1"));
		Assert.Equal(point - 20, Number(role.info, "yb"));
		Assert.Equal(energy, GameData.role.jl);
		shop.SendMessage("Close", SendMessageOptions.RequireReceiver);

		bar.SendMessage("addMoney", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => Object.FindObjectOfType<FirsCongzhiManager>() != null));
		Object.FindObjectOfType<FirsCongzhiManager>().SendMessage("Shopping", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.role.gd == gold + 10000));
		Assert.Equal(gold + 10000, Number(role.info, "gd"));
		Assert.Equal(point - 40, GameData.role.yb);
		Assert.Equal(bar.ChangeNo(gold + 10000), bar.labText[5].text);
	}

	/// <summary>Waits for the small shop a stamina or energy message opens.</summary>
	static InterimShop OpenShop()
	{
		Assert.True(Run(() => Object.FindObjectOfType<InterimShop>() != null && Object.FindObjectOfType<InterimShopItem>() != null));
		Settle();
		return Object.FindObjectOfType<InterimShop>();
	}

	/// <summary>The profile and the small shop (goods grid, goods template, use panel).</summary>
	static void ProfilePanels()
	{
		GameObject profile = Prefab("GUI/PopPanel/prefab/MenPaiItemInfos");
		profile.AddComponent<RoleManager>();
		MenPaiItemInfo info = profile.AddComponent<MenPaiItemInfo>();
		info.roleLabel = Many<UILabel>(profile, "role", 7);
		info.timeLabel = Many<UILabel>(profile, "time", 10);
		info.num = Many<UILabel>(profile, "num", 3);

		InterimShop shop = Prefab<InterimShop>("GUI/PopPanel/prefab/InterimShop");
		GameObject root = shop.gameObject;
		shop.labText = Many<UILabel>(root, "label", 7);
		shop.labText2 = Add<UILabel2>(root, "readme");
		shop.sprite = Add<UISprite>(root, "price");
		shop.panel = new[] { Add<UIGrid>(root, "grid").gameObject, Child(root, "goods"), Child(root, "use") };
		shop.panel[1].SetActive(false);
		InterimShopItem goods = shop.panel[1].AddComponent<InterimShopItem>();
		goods.labText = Many<UILabel>(shop.panel[1], "num", 1);
		goods.sprite = Many<UISprite>(shop.panel[1], "sprite", 3);
		goods.icon = Add<UITexture>(shop.panel[1], "icon");
		goods.manager = shop;
	}

	static JsonObject Build(GameCommands.RoleInfo role, int type)
	{
		foreach (JsonNode build in role.builds)
		{
			if (build["type"].ToString() == type.ToString())
				return build.AsObject();
		}
		return null;
	}

	/// <summary>The player's press on a button: NGUI sends it OnClick.</summary>
	static void Press(Component button)
	{
		Press(button.gameObject);
	}

	static void Press(GameObject button)
	{
		button.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	/// <summary>The pay note's "sure", once it is shown.</summary>
	static void ConfirmPayNote()
	{
		Assert.True(Run(() => Object.FindObjectOfType<GamePayNoteUI>() != null));
		Object.FindObjectOfType<GamePayNoteUI>().SendMessage("onSure", SendMessageOptions.RequireReceiver);
	}
}
