/*
 * Runs each hero feature of the game from the manor against the in-process game server, as account
 * "hero". Each test calls Enter first, which logs in, places an empty building holder and records
 * the starting hero count in heroes. It then registers the screen it needs under the resource path
 * the game loads, opens that screen through a building button, a system call or a bare
 * SZBuildingManager, and acts on it with SendMessage or the screen's own methods. Run polls frames
 * until the client shows the expected state. Assertions compare the client's GameData with the
 * server's record of the role, read through Server.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The heroes, each from the manor against the server stand-in: formation, feeding,
/// lottery, hero wanted, souls, skill upgrade, talents, rebirth.
/// </summary>
public class HeroTests : GameStart
{
	/// <summary>
	/// Reads the server's record of the role on every access, so it reflects each request handled
	/// so far. The account name must match the one Enter logs in with.
	/// </summary>
	GameCommands.RoleInfo Server
	{
		get { return server.Commands.RoleOf("hero"); }
	}

	/// <summary>The role's heroes on entering the manor.</summary>
	int heroes;

	/// <summary>
	/// The client's hero at position 1, read again on each access. First throws
	/// InvalidOperationException when no hero holds that position.
	/// </summary>
	static HeroObject Placed
	{
		get { return GameData.heros.First(x => x.position == 1); }
	}

	/// <summary>
	/// Trace: benching the only placed hero is refused with a notice and the server keeps one
	/// placed hero. Dragging the second bench hero onto slot index 1 places it at position 2.
	/// Raising the place limit costs 10 yuanbao and adds 10 places.
	/// </summary>
	[Fact]
	public void AHeroIsPlacedInSlotTwoAndBenchingTheLastPlacedIsRefused()
	{
		MainUI main = Enter();
		// The roster prefab must be registered before the button is pressed, because the press
		// makes the game load it from this path.
		Resources.Prefabs["GUI/JoinFight/prefab/UIPanel016"] = BuildRoster();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.JoinFight);
		ShowHeroData roster = null;
		// The screen exists before its data arrives, so the wait also requires szsx to have text,
		// which shows the reply has been handled.
		Assert.True(Run(() => (roster = Object.FindObjectOfType<ShowHeroData>()) != null && roster.szsx.text.Length > 0));
		// Only cells that hold a hero count, which leaves out cells the grid shows with no heroObj
		// set. The role starts with exactly two such cells.
		HeroIconItem[] bench = roster.HerosPanle.GetComponentsInChildren<HeroIconItem>().Where(x => x.heroObj != null).ToArray();
		Assert.Equal(2, bench.Length);

		// Dropping slot 0's object onto a bench cell is the attempt to bench the only placed hero.
		// After Settle, the refusal shows only as the last notice, and the server still holds one
		// hero with a position above 0.
		Msg(bench[0], "OnDrop", roster.heroItem[0].gameObject);
		Settle();
		Assert.Equal("At least one hero must stay in the formation", NoticeText());
		Assert.Equal(1, Server.heros.Count(x => (int)x["position"] > 0));

		// Pressing a bench hero fills the details. The name goes to heroLab[7], attack to pros[3]
		// and hp to pros[1], matched against the hero's table row from GetHeroData. The exp line
		// reads 0 over the levelExp the server holds for that hero.
		Msg(bench[1], "OnPress", true);
		HeroObject row = GameData.GetHeroData(bench[1].heroObj.baseId);
		Assert.Equal(new[] { row.name, row.att.ToString(), row.hp.ToString() }, new[] { roster.heroLab[7].text, roster.pros[3].text, roster.pros[1].text });
		Assert.Equal("0/" + Server.heros.First(x => (string)x["id"] == bench[1].heroObj.id)["levelExp"], roster.ExpLab.text);
		// Press, drag 30 up, drop on slot index 1, release: the order in which NGUI delivers a
		// drag. The id is read before the reply, which may rebuild the cells.
		Msg(bench[1], "OnDrag", new Vector2(0, 30));
		Msg(roster.heroItem[1], "OnDrop", bench[1].gameObject);
		Msg(bench[1], "OnPress", false);
		string placedId = bench[1].heroObj.id;
		// szsx shows the placed count over the place limit. Slot index 1 has wz 2, so the client
		// and the server must both record position 2 for the hero.
		Assert.True(Run(() => roster.szsx.text == "2/3"));
		Assert.Equal(placedId, roster.heroItem[1].heroObj.id);
		Assert.Equal(2, GameData.heros.First(x => x.id == placedId).position);
		Assert.Equal(2, (int)Server.heros.First(x => (string)x["id"] == placedId)["position"]);

		// Both values are read before buying, so the checks below measure the change: 10 more
		// places and 10 fewer yuanbao, with the server's wjsx agreeing.
		int yuanbao = GameData.role.yb;
		int places = GameData.role.wjsx;
		roster.AddHeroMaxCount();
		FirsCongzhiManager offer = null;
		Assert.True(Run(() => (offer = Object.FindObjectOfType<FirsCongzhiManager>()) != null));
		offer.Shopping();
		Assert.True(Run(() => GameData.role.wjsx == places + 10));
		Assert.Equal(places + 10, (int)Server.info["wjsx"]);
		Assert.Equal(yuanbao - 10, GameData.role.yb);
	}

	/// <summary>
	/// Trace: feeding with nothing chosen changes nothing on the server. Quick select then picks
	/// two bench heroes, and feeding them raises the placed hero from level 1 to 2, removes both
	/// from the client and the server, and charges the gold the screen showed.
	/// </summary>
	[Fact]
	public void TwoBenchHeroesAreFedToThePlacedOne()
	{
		MainUI main = Enter();
		Resources.Prefabs["GUI/CG/prefab/UIPanel020"] = BuildFeeding();
		PressBuildingsButton(BuildManor(main), BuildingType.ChuanGongTa, BtnType.CG);
		CGManager cg = null;
		Assert.True(Run(() => (cg = Object.FindObjectOfType<CGManager>()) != null));
		// Pressing and releasing the cell of the hero at position 1 makes it the feed target. The
		// screen then holds the same object as Placed, and its exp line reads 0/100.
		CGHeroItem target = Cells(cg).First(x => x.heroObj.position == 1);
		target.OnPress(true);
		target.OnPress(false);
		Assert.Same(Placed, cg.SelectHero);
		Assert.Equal("EXP:0/100", cg.labText[15].text);

		// Sent with nothing selected: after Settle the server still has every hero it started
		// with.
		cg.SendMsg();
		Settle();
		Assert.Equal(heroes, Server.heros.Count);

		cg.SelectQuick();
		Assert.Equal(2, GameData.heros.Count(x => x.isSelect));
		Assert.Equal("2", cg.labText[0].text);
		// The gold expected after feeding is the current gold minus the cost shown in labText[16],
		// read before sending. The wait ends when two heroes are gone and the cost reads 0.
		int gold = GameData.role.gd - int.Parse(cg.labText[16].text);
		cg.SendMsg();
		Assert.True(Run(() => GameData.heros.Length == heroes - 2 && cg.labText[16].text == "0"));
		Assert.Equal(2, Placed.level);
		Assert.Equal(gold, GameData.role.gd);
		Assert.Equal(heroes - 2, Server.heros.Count);
		// Server.heros[0] is taken as the placed hero, so this depends on the server keeping it
		// first in its list.
		Assert.Equal(2, (int)Server.heros[0]["level"]);
		Assert.Equal(GameData.role.gd, (int)Server.info["gd"]);
	}

	/// <summary>
	/// The feed screen's hero cells in grid gameObj[0] that hold a hero; cells without one are left
	/// out.
	/// </summary>
	static CGHeroItem[] Cells(CGManager cg)
	{
		return cg.gameObj[0].GetComponentsInChildren<CGHeroItem>().Where(x => x.heroObj != null).ToArray();
	}

	/// <summary>The feeding screen (UIPanel020): the hero grid, its cell, the target's details and the cost.</summary>
	static GameObject BuildFeeding()
	{
		// The ten children of gameObj stand at the indexes the screen reads. Index 0 is the
		// scrolling grid, and indexes 2 and 7 each carry a hero cell wired to this manager, with
		// index 7 hidden.
		GameObject root = Resources.Load<GameObject>("GUI/CG/prefab/UIPanel020");
		CGManager ui = root.AddComponent<CGManager>();
		ui.gameObj = Children(root, "obj", 10);
		ui.gameObj[0].AddComponent<UIPanel>();
		ui.gameObj[0].AddComponent<UIGrid>();
		ui.gameObj[0].AddComponent<UIDraggablePanel>();
		FeedCell(ui.gameObj[2], ui);
		FeedCell(ui.gameObj[7], ui);
		ui.gameObj[7].SetActive(false);
		ui.labText = Many<UILabel>(root, "lab", 18);
		ui.labText2 = Child(root, "lab2").AddComponent<UILabel2>();
		ui.sprite = Many<UISprite>(root, "sprite", 4);
		ui.xin = Many<UISprite>(root, "xin", 6);
		ui.zdl = Many<UISprite>(root, "zdl", 4);
		ui.xingXiang = Child(root, "xingXiang").AddComponent<UITexture>();
		ui.heroSkillItemInfo = SkillInfo(root);
		ui.levelImg = LevelImg(root);
		ui.slider = Child(root, "slider").AddComponent<UISlider>();
		ui.slider1 = Child(root, "slider1").AddComponent<UISlider>();
		ui.quickSprite = Many<UISprite>(root, "quick", 4);
		return root;
	}

	/// <summary>
	/// One hero cell of the feed screen, pointing back at its manager, with eight sprites, two
	/// labels, six stars, a selected marker and a level display.
	/// </summary>
	static void FeedCell(GameObject go, CGManager manager)
	{
		CGHeroItem cell = go.AddComponent<CGHeroItem>();
		cell.manager = manager;
		cell.sprite = Many<UISprite>(go, "sprite", 8);
		cell.icon = Child(go, "icon").AddComponent<UITexture>();
		cell.labText = Many<UILabel>(go, "lab", 2);
		cell.xin = Many<UISprite>(go, "xin", 6);
		cell.gameObj = new[] { Child(go, "selected") };
		cell.levelImg = LevelImg(go);
	}

	/// <summary>
	/// Trace: book 1 is opened free. Book 3 costs the 10 yuanbao that mBooks[2] shows and is
	/// confirmed on the pay note. After continuing, three picks add heroes 90003 to 90005, and the
	/// server holds the same count and the same yuanbao.
	/// </summary>
	[Fact]
	public void TheLotterysPaidBookAndThreePicksAddHeroes()
	{
		Enter();
		Resources.Prefabs["GUI/HeroLotteryEffect/prefab/main/HeroLotteryPanel"] = BuildLottery();
		int yuanbao = GameData.role.yb;
		// Opens the lottery directly through its system rather than through a building, so no
		// manor buildings are needed for this test.
		HeroLotterySystem.getInstance().open(111001, 0);
		HeroLottery lottery = null;
		Assert.True(Run(() => (lottery = Object.FindObjectOfType<HeroLottery>()) != null));
		Assert.Equal("10", lottery.mBooks[2].mUIMoney.text);
		lottery.selectBook_1();
		// endAnimate is called by hand for each book, because no animation in the test ends by
		// itself.
		lottery.endAnimate(0);
		lottery.selectBook_3();
		GamePayNoteUI note = null;
		Assert.True(Run(() => (note = Object.FindObjectOfType<GamePayNoteUI>()) != null));
		note.SendMessage("onSure", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.role.yb == yuanbao - 10));
		lottery.endAnimate(1);
		Assert.True(Run(() => lottery.mContinueObj.activeSelf));
		lottery.SendMessage("onButtonContinue", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => lottery.mSelectNumUIObject[2].activeSelf));
		lottery.selectHero_1();
		lottery.selectHero_2();
		lottery.selectHero_3();
		// New heroes are taken as the ones after the starting count. Their base ids are sorted
		// because the order of the picks is not checked.
		Assert.True(Run(() => GameData.heros.Length == heroes + 3));
		Assert.Equal(new[] { 90003, 90004, 90005 }, GameData.heros.Skip(heroes).Select(x => x.baseId).OrderBy(x => x));
		Assert.Equal(heroes + 3, Server.heros.Count);
		Assert.Equal(GameData.role.yb, (int)Server.info["yb"]);
	}

	/// <summary>The lottery panel: three books, six hero slots, the continue button, the pick counters.</summary>
	static GameObject BuildLottery()
	{
		// The panel's root is its own mSender. The three books and six hero slots each get an
		// Animation the panel plays, along with their labels, icons and five stars.
		GameObject root = Resources.Load<GameObject>("GUI/HeroLotteryEffect/prefab/main/HeroLotteryPanel");
		root.AddComponent<Animation>();
		HeroLottery ui = root.AddComponent<HeroLottery>();
		ui.mSender = root;
		ui.mSelectNumUIObject = Children(root, "pick", 3);
		ui.mSelectNumUI = Children(root, "left", 3);
		ui.mSelectNumUI_Dis = Children(root, "used", 3);
		ui.mBooks = new HeroBook[3];
		for (int i = 0; i < 3; i++)
		{
			ui.mBooks[i] = Child(root, "book" + i).AddComponent<HeroBook>();
			ui.mBooks[i].gameObject.AddComponent<Animation>();
			ui.mBooks[i].mUISelectNum = Child(ui.mBooks[i].gameObject, "num").AddComponent<UISprite>();
			ui.mBooks[i].mUIMoney = Child(ui.mBooks[i].gameObject, "money").AddComponent<UILabel>();
		}
		ui.mHeroObj = Child(root, "heros");
		ui.mHeros = new HeroSlot[6];
		for (int i = 0; i < 6; i++)
		{
			HeroSlot slot = ui.mHeros[i] = Child(ui.mHeroObj, "slot" + i).AddComponent<HeroSlot>();
			slot.gameObject.AddComponent<Animation>();
			slot.mName = Child(slot.gameObject, "name").AddComponent<UILabel>();
			slot.mLevel = Child(slot.gameObject, "level").AddComponent<UILabel>();
			slot.mHeadIcon = Child(slot.gameObject, "head").AddComponent<UITexture>();
			slot.mAddStar = Child(slot.gameObject, "addStar").AddComponent<UISprite>();
			slot.mStars = Many<UISprite>(slot.gameObject, "star", 5);
		}
		ui.mCloseObj = Child(root, "close");
		ui.mBlackBGObj = Child(root, "black");
		ui.mContinueObj = Child(root, "continue");
		ui.mEffectAnimation = Child(root, "effect");
		ui.mEffectAnimation.AddComponent<Animation>();
		ui.mSlotsEffect = Children(root, "slotsEffect", 2);
		ui.meshRender = Child(root, "book").AddComponent<Renderer>();
		return root;
	}

	/// <summary>
	/// Trace: two quick presses of the first slot give a single free draw, hero 90001, and the free
	/// count goes from 2/2 to 1/2. The third slot costs 10 yuanbao after the pay note. Converting
	/// with the first button then adds hero 90004, leaving the server with score 10 and draw counts
	/// 1, 1, 0.
	/// </summary>
	[Fact]
	public void HeroWantedDrawsFreeThenPaidThenConvertsAndTheSlotShowsItsCount()
	{
		MainUI main = Enter();
		Resources.Prefabs["GUI/HeroWanted/prefab/uiRoot"] = BuildWanted();
		Resources.Prefabs["GUI/PopPanel/prefab/HuoDeXK"] = BuildHeroShown();
		int yuanbao = GameData.role.yb;
		PressBuildingsButton(BuildManor(main), BuildingType.JiuGuan, BtnType.activity);
		HeroWantedUI ui = null;
		Assert.True(Run(() => (ui = Object.FindObjectOfType<HeroWantedUI>()) != null && ui.mShowCardTimes[0].text.Length > 0));
		Assert.Equal("今日2/2次免费", ui.mShowCardTimes[0].text);

		// The second press lands while the first draw is pending. The wait for exactly one new
		// hero, with isCdToWanted cleared, shows that it adds no hero.
		ui.SendMessage("onSelected_1", SendMessageOptions.RequireReceiver);
		ui.SendMessage("onSelected_1", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.heros.Length == heroes + 1 && !ui.isCdToWanted));
		Assert.Equal("今日1/2次免费", ui.mShowCardTimes[0].text);
		Assert.Equal("hero90001", Object.FindObjectOfType<ShowXiaKeInfo>().itemLabel[1].text);

		ui.SendMessage("onSelected_3", SendMessageOptions.RequireReceiver);
		GamePayNoteUI note = null;
		Assert.True(Run(() => (note = Object.FindObjectOfType<GamePayNoteUI>()) != null));
		note.SendMessage("onSure", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.heros.Length == heroes + 2 && !ui.isCdToWanted));
		Assert.Equal(yuanbao - 10, GameData.role.yb);
		Assert.Equal((yuanbao - 10).ToString(), ui.mShowPoint.text);

		// Converting adds a third hero. Skip(heroes) relies on new heroes being appended after the
		// starting ones, in the order they were gained.
		ui.SendMessage("onConvertHero_1", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.heros.Length == heroes + 3));
		Assert.Equal(new[] { 90001, 90003, 90004 }, GameData.heros.Skip(heroes).Select(x => x.baseId));
		Assert.Equal(heroes + 3, Server.heros.Count);
		Assert.Equal(10, Server.wantedScore);
		Assert.Equal(new[] { 1, 1, 0 }, Server.wantedNum);
	}

	/// <summary>The hero-wanted panel: three slots with their free counts and prices, the score bars.</summary>
	static GameObject BuildWanted()
	{
		// Three labels for each slot's free count, three money displays, four switch buttons and
		// four score sliders, sized to the indexes the panel reads.
		GameObject root = Resources.Load<GameObject>("GUI/HeroWanted/prefab/uiRoot");
		HeroWantedUI ui = root.AddComponent<HeroWantedUI>();
		ui.mShowCardTimes = Many<UILabel2>(root, "times", 3);
		ui.mShowPoint = Child(root, "point").AddComponent<UILabel2>();
		ui.mShowHeroBagNum = Child(root, "bag").AddComponent<UILabel2>();
		ui.mSwitchBtn = Many<SwitchButton>(root, "switch", 4);
		ui.mMoneyShowObj = Children(root, "money", 3);
		ui.mMoneyShowIcon = Many<UISprite>(root, "moneyIcon", 3);
		ui.mMoneyShowText = Many<UILabel2>(root, "moneyText", 3);
		ui.mCreditSlider = Many<UISlider>(root, "credit", 4);
		ui.mFirstRefrushObj = Children(root, "first", 2);
		ui.mShowObject = Child(root, "show");
		return root;
	}

	/// <summary>
	/// Trace: group 90004 has enough soul to recruit and group 503 enough to break through.
	/// Recruiting adds hero 90004 and removes its card. The breakthrough preview shows specialLv 1
	/// + 0 going to 1 + 1, and confirming it raises the placed hero's specialLv and attack and
	/// removes card 503, leaving two soul groups.
	/// </summary>
	[Fact]
	public void ASoulGroupRecruitsAHeroAndABreakthroughRaisesSpecialLv()
	{
		MainUI main = Enter();
		Resources.Prefabs["GUI/Soul/prefab/UIPanel021"] = BuildSouls();
		Resources.Prefabs["GUI/PopPanel/prefab/HuoDeXK"] = BuildHeroShown();
		Resources.Prefabs["GUI/MainUI/panel(突破)"] = BuildBreakthrough();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.Soul);
		// The souls screen fills its grid after a reply, so the wait is for a named card rather
		// than for the screen itself.
		Assert.True(Run(() => SoulCell(90004) != null));
		Assert.Equal("魂魄达到10可招募", SoulCell(90004).heroItem[5].text);
		Assert.Equal("魂魄达到10可突破", SoulCell(503).heroItem[5].text);

		SoulCell(90004).getZhaoMu();
		Assert.True(Run(() => GameData.heros.Length == heroes + 1 && SoulCell(90004) == null));
		Assert.Equal(90004, GameData.heros[heroes].baseId);
		Assert.Equal("hero90004", Object.FindObjectOfType<ShowXiaKeInfo>().itemLabel[1].text);

		SoulCell(503).getTuPo();
		TuPoItemInfo preview = null;
		// The preview is complete once heroItem[4] has text. heroItem[9] must be larger than
		// heroItem[5], so both have to parse as whole numbers.
		Assert.True(Run(() => (preview = Object.FindObjectOfType<TuPoItemInfo>()) != null && preview.heroItem[4].text.Length > 0));
		Assert.Equal("1 + 0", preview.heroItem[3].text);
		Assert.Equal("1 + 1", preview.heroItem[4].text);
		Assert.True(int.Parse(preview.heroItem[9].text) > int.Parse(preview.heroItem[5].text));
		// Attack is read before confirming, so the check below proves the breakthrough raised it.
		int att = Placed.att;
		preview.getTuPo();
		Assert.True(Run(() => Placed.specialLv == 1 && SoulCell(503) == null));
		Assert.True(Placed.att > att);
		Assert.Equal(1, (int)Server.heros.First(x => (int)x["position"] == 1)["specialLv"]);
		Assert.Equal(2, GameData.role.heroSoulList.Count);
	}

	/// <summary>The shown soul card of hero group, or null.</summary>
	static HunPoItem SoulCell(int group)
	{
		// Returns null, without throwing, while the souls screen is not open, so Run can call it
		// before the screen exists and after a card is gone.
		HeroSoulManager souls = Object.FindObjectOfType<HeroSoulManager>();
		return souls == null ? null : souls.panel[0].GetComponentsInChildren<HunPoItem>().FirstOrDefault(x => x.heroSoulItem != null && x.heroSoulItem.id == group);
	}

	/// <summary>The souls screen (UIPanel021): pages of soul cards.</summary>
	static GameObject BuildSouls()
	{
		// panel[0] is the scrolling grid of cards and panel[1] the hidden card template. The
		// template's hero icon is a DuelRewardGoodsItem with an icon and two labels.
		GameObject root = Resources.Load<GameObject>("GUI/Soul/prefab/UIPanel021");
		HeroSoulManager ui = root.AddComponent<HeroSoulManager>();
		ui.labTxt = Child(root, "page").AddComponent<UILabel>();
		ui.panel = new[] { Child(root, "grid"), Child(root, "card") };
		ui.panel[0].AddComponent<UIGrid>();
		ui.panel[0].AddComponent<UIDraggablePanel>();
		ui.btn = Children(root, "btn", 4);
		HunPoItem card = ui.panel[1].AddComponent<HunPoItem>();
		card.cardState = Children(ui.panel[1], "state", 5);
		card.heroItem = Many<UILabel>(ui.panel[1], "lab", 6);
		card.xinxin = Many<UISprite>(ui.panel[1], "star", 7);
		card.HeroIcon = Child(ui.panel[1], "hero").AddComponent<DuelRewardGoodsItem>();
		card.HeroIcon.icon = Child(card.HeroIcon.gameObject, "icon").AddComponent<UITexture>();
		card.HeroIcon.labText = Many<UILabel>(card.HeroIcon.gameObject, "lab", 2);
		ui.panel[1].SetActive(false);
		return root;
	}

	/// <summary>The breakthrough pop-up: the hero now and after one more breakthrough.</summary>
	static GameObject BuildBreakthrough()
	{
		// Thirteen labels and six stars; the test reads labels 3, 4, 5 and 9 of the preview.
		GameObject root = Resources.Load<GameObject>("GUI/MainUI/panel(突破)");
		TuPoItemInfo ui = root.AddComponent<TuPoItemInfo>();
		ui.heroIcon = Child(root, "icon").AddComponent<UITexture>();
		ui.heroItem = Many<UILabel>(root, "lab", 13);
		ui.xinxin = Many<UISprite>(root, "star", 6);
		ui.heroType = Many<UISprite>(root, "type", 2);
		return root;
	}

	/// <summary>The pop-up of a hero gained (HuoDeXK).</summary>
	static GameObject BuildHeroShown()
	{
		// The test reads itemLabel[1], which holds the gained hero's name, such as hero90001.
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/HuoDeXK");
		ShowXiaKeInfo shown = root.AddComponent<ShowXiaKeInfo>();
		shown.icon = Child(root, "icon").AddComponent<UITexture>();
		shown.itemLabel = Many<UILabel2>(root, "lab", 7);
		shown.xing = Many<UISprite>(root, "xing", 6);
		shown.heroType = Many<UISprite>(root, "type", 2);
		shown.iconBG = Child(root, "iconBG").AddComponent<UISprite>();
		return root;
	}

	/// <summary>
	/// Trace: book 46106 is not taken into the own slot. Two presses of 46001 bring the success
	/// rate to 100%, and 46105 fills the own slot. Upgrading then takes the first skill from Lv.1
	/// to Lv.2 (normal skill 1105), spends 100 prestige and removes both books from the client bag
	/// and from the server's items.
	/// </summary>
	[Fact]
	public void ASkillGoesToLevelTwoWithItsBooks()
	{
		MainUI main = Enter();
		Resources.Prefabs["GUI/upSkill/prefab/UIPanel036"] = BuildSkillUpgrade();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.upSkill);
		SkillUpgradManager ui = null;
		// The books arrive in a reply, so the wait is for book 46105 to appear; Settle then lets
		// the skill labels fill in.
		Assert.True(Run(() => (ui = Object.FindObjectOfType<SkillUpgradManager>()) != null && Book(ui, "46105") != null));
		Settle();
		Assert.Equal("Lv.1", ui.skillBtnInfo[0].labTxt[0].text);
		int prestige = GameData.role.xw;

		Book(ui, "46106").SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		// Pressing 46106 leaves the own slot's goods null, which shows the book was not accepted.
		Assert.Null(ui.ownSkillUpgradBookInfo.goods);
		Book(ui, "46001").SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Book(ui, "46001").SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.Equal("成功率：100%", ui.labText[0].text);
		Book(ui, "46105").SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		ui.UpSkill();
		Assert.True(Run(() => ui.skillBtnInfo[0].labTxt[0].text == "Lv.2"));
		Assert.Equal("1105", Placed.normalSkill);
		Assert.Equal(prestige - 100, GameData.role.xw);
		Assert.DoesNotContain(GameData.BBGoods, x => x.baseId == "46105" || x.baseId == "46001");
		Assert.Equal("1105", (string)Server.heros[0]["normalSkill"]);
		Assert.Equal(GameData.role.xw, (int)Server.info["xw"]);
		Assert.DoesNotContain(Server.items, x => (string)x["baseId"] == "46105" || (string)x["baseId"] == "46001");
	}

	/// <summary>The bag book of baseId on the skill screen, or null.</summary>
	static GameObject Book(SkillUpgradManager ui, string baseId)
	{
		// Looks only in the book grid bookPanel[0], so the hidden template in bookPanel[1] is
		// never returned. Gives null while the book is not shown.
		SkillUpgradBookInfo book = ui.bookPanel[0].GetComponentsInChildren<SkillUpgradBookInfo>().FirstOrDefault(x => x.goods != null && x.goods.baseId == baseId);
		return book == null ? null : book.gameObject;
	}

	/// <summary>The skill screen (UIPanel036): heroes, their two skills, the book slots and the bag books.</summary>
	static GameObject BuildSkillUpgrade()
	{
		// bookPanel[1] and heroPanel[1] are hidden templates the screen copies into the grids
		// bookPanel[0] and heroPanel[0]. The book template's GoodsItem has five empty object slots
		// and a single count label.
		GameObject root = Resources.Load<GameObject>("GUI/upSkill/prefab/UIPanel036");
		SkillUpgradManager ui = root.AddComponent<SkillUpgradManager>();
		ui.currSkillIcon = Child(root, "icon").AddComponent<UITexture>();
		ui.labText = Many<UILabel2>(root, "lab", 3);
		ui.skillBtnInfo = Many<SkillBtnInfo>(root, "skill", 2);
		foreach (SkillBtnInfo skill in ui.skillBtnInfo)
		{
			skill.labTxt = Many<UILabel2>(skill.gameObject, "lab", 3);
			skill.texture = Child(skill.gameObject, "icon").AddComponent<UITexture>();
			skill.SelectBox = Child(skill.gameObject, "select");
		}
		ui.ownSkillUpgradBookInfo = BookSlot(root, "own");
		ui.otherSkillUpgradBookInfo = new[] { BookSlot(root, "other0"), BookSlot(root, "other1") };
		ui.bookPanel = new[] { Child(root, "books"), Child(root, "book") };
		ui.bookPanel[0].AddComponent<UIGrid>();
		ui.bookPanel[1].AddComponent<SkillUpgradBookInfo>();
		GoodsItem goods = ui.bookPanel[1].AddComponent<GoodsItem>();
		goods.mIcon = Child(ui.bookPanel[1], "icon").AddComponent<UITexture>();
		goods.GoodsObj = new GameObject[5];
		goods.labText = Many<UILabel>(ui.bookPanel[1], "num", 1);
		goods.sprite = new UISprite[0];
		ui.bookPanel[1].SetActive(false);
		ui.heroPanel = new[] { Child(root, "heros"), Child(root, "hero") };
		ui.heroPanel[0].AddComponent<UIGrid>();
		ui.heroPanel[1].AddComponent<SkillUpgradHeroInfo>();
		HeroItem hero = ui.heroPanel[1].AddComponent<HeroItem>();
		hero.icon = Child(ui.heroPanel[1], "icon").AddComponent<UITexture>();
		hero.sprite = Many<UISprite>(ui.heroPanel[1], "sprite", 7);
		ui.heroPanel[1].SetActive(false);
		ui.cwBut = Children(root, "cw", 2);
		return root;
	}

	/// <summary>
	/// One book slot of the skill screen, with its icon, rate label and selection sprite.
	/// </summary>
	static SkillUpgradBookInfo BookSlot(GameObject parent, string name)
	{
		SkillUpgradBookInfo slot = Child(parent, name).AddComponent<SkillUpgradBookInfo>();
		slot.texture = Child(slot.gameObject, "icon").AddComponent<UITexture>();
		slot.labText = Child(slot.gameObject, "rate").AddComponent<UILabel2>();
		slot.sele = Child(slot.gameObject, "sele").AddComponent<UISprite>();
		return slot;
	}

	/// <summary>
	/// Trace: raising talent 1 costs 100 prestige and sets jyInt[1] to 1012, and the hero's talent
	/// then goes from 2001 to 2002 for another 100. Reset7 returns both to their base and gives
	/// back 140 of the 200 spent. Reset10 costs 5 yuanbao each time until fewer than 5 remain,
	/// after which a recharge offer appears.
	/// </summary>
	[Fact]
	public void ATalentUpgradesAndResets()
	{
		Enter();
		Resources.Prefabs["Tools/Panel(绝学)"] = BuildTalents();
		// A bare SZBuildingManager named DownPanel opens the talents panel without the manor's
		// buildings or their panel being built.
		new GameObject("DownPanel").AddComponent<SZBuildingManager>().Practice();
		JueXueMange ui = null;
		// The panel is ready once it has a selected talent, which the opening reply sets.
		Assert.True(Run(() => (ui = Object.FindObjectOfType<JueXueMange>()) != null && ui.seleteJueXue != null));
		int prestige = GameData.role.xw;
		ui.jueXues[1].SeleteJueXue();
		Assert.Equal("100", ui.XhXw.text);
		ui.SendUpdate();
		Assert.True(Run(() => ui.lv.text == "2"));
		Assert.Equal(1012, GameData.role.jyInt[1]);
		Assert.Equal((prestige - 100).ToString(), ui.roleXw.text);

		ui.SeleteHero();
		ui.SendUpdate();
		Assert.True(Run(() => GameData.role.xkInt[0] == 2002 && GameData.role.xw == prestige - 200));
		Settle();
		// The server keeps the talents as a comma list in jytf, and the raised talent is its
		// second entry.
		Assert.Equal("1012", ((string)Server.info["jytf"]).Split(',')[1]);

		ui.Reset();
		ui.Reset7();
		Assert.True(Run(() => GameData.role.jyInt[1] == 1011));
		Assert.Equal(2001, GameData.role.xkInt[0]);
		Assert.Equal(prestige - 200 + 140, GameData.role.xw);
		Assert.False(ui.toast.activeSelf);

		// Each pass must spend exactly 5 yuanbao, or the wait inside it fails. This bounds the
		// loop, since yuanbao strictly falls until it is below 5.
		while (GameData.role.yb >= 5)
		{
			int yuanbao = GameData.role.yb;
			ui.Reset();
			ui.Reset10();
			Assert.True(Run(() => GameData.role.yb == yuanbao - 5));
		}
		// With fewer than 5 yuanbao left, this press opens the recharge offer. Its text keeps the
		// four leading spaces the game writes, and the server's jytf is back to 1001,1011.
		ui.Reset10();
		FirsCongzhiManager offer = null;
		Assert.True(Run(() => (offer = Object.FindObjectOfType<FirsCongzhiManager>()) != null));
		Assert.Equal("    Not enough yuanbao", offer.labText.text);
		Assert.Equal(GameData.role.yb, (int)Server.info["yb"]);
		Assert.Equal("1001,1011", (string)Server.info["jytf"]);
	}

	/// <summary>The talents panel: the three tabs and the talent slots of one tab.</summary>
	static GameObject BuildTalents()
	{
		// Two talent slots and three tabs are enough for the slots the test selects. Each slot has
		// its level label, icon, selection marker and backgrounds.
		GameObject root = Resources.Load<GameObject>("Tools/Panel(绝学)");
		JueXueMange ui = root.AddComponent<JueXueMange>();
		ui.toast = Child(root, "toast");
		ui.roleXw = Child(root, "xw").AddComponent<UILabel>();
		ui.lv = Child(root, "lv").AddComponent<UILabel>();
		ui.XhXw = Child(root, "cost").AddComponent<UILabel>();
		ui.readme = Child(root, "readme").AddComponent<UILabel>();
		ui.seleteName = Child(root, "name").AddComponent<UILabel>();
		ui.icon = Child(root, "icon").AddComponent<UITexture>();
		ui.Flash = Child(root, "flash");
		ui.befors = Children(root, "tab", 3);
		ui.seletes = Children(root, "tabOn", 3);
		ui.jueXues = Many<JueXueItem>(root, "talent", 2);
		foreach (JueXueItem item in ui.jueXues)
		{
			item.lv = Child(item.gameObject, "lv").AddComponent<UILabel>();
			item.icon = Child(item.gameObject, "icon").AddComponent<UITexture>();
			item.seleteIcon = Child(item.gameObject, "selete");
			item.bg = Child(item.gameObject, "bg");
			item.lvBG = Child(item.gameObject, "lvBG");
		}
		return root;
	}

	/// <summary>
	/// Trace: pressing the second hero shows the hint rightTS, and pressing the placed hero hides
	/// it and previews hero50305 for 500 gold. Sending rebirth turns the placed hero into base id
	/// 50305 at level 1, keeping its id and position 1, and charges 500 gold on both the client and
	/// the server.
	/// </summary>
	[Fact]
	public void AHeroIsRebornAsItsNextHero()
	{
		Enter();
		Resources.Prefabs["Tools/Panel(转生)"] = BuildRebirth();
		new GameObject("DownPanel").AddComponent<SZBuildingManager>().Rebirth();
		ZhangSheng ui = null;
		Assert.True(Run(() => (ui = Object.FindObjectOfType<ZhangSheng>()) != null && ui.selectHero != null));
		ZSItem[] cells = ui.objwk.GetComponentsInChildren<ZSItem>().Where(x => x.hero != null).ToArray();
		// Only the release (OnPress false) is sent, so selection is driven by the release alone.
		Msg(cells[1], "OnPress", false);
		Assert.True(ui.rightTS.activeSelf);
		Msg(cells[0], "OnPress", false);
		Assert.False(ui.rightTS.activeSelf);
		Assert.Equal("hero50305", ui.ZSMZ.text);
		Assert.Equal("500", ui.howMeny.text);
		int gold = GameData.role.gd;
		// The id is kept before sending, to show that rebirth changes the hero's base id and not
		// its identity.
		string id = ui.selectHero.id;

		ui.Send();
		Assert.True(Run(() => Placed.baseId == 50305));
		Assert.Equal(id, Placed.id);
		Assert.Equal("hero50305", Placed.name);
		Assert.Equal(1, Placed.level);
		Assert.Equal(gold - 500, GameData.role.gd);
		Assert.Equal(50305, (int)Server.heros[0]["baseId"]);
		Assert.Equal(1, (int)Server.heros[0]["position"]);
		Assert.Equal(GameData.role.gd, (int)Server.info["gd"]);
	}

	/// <summary>The rebirth panel: the heroes, the chosen one at level 1 beside the hero it becomes, the cost.</summary>
	static GameObject BuildRebirth()
	{
		// heroTemp is the hidden cell the screen copies into the grid objwk. Its ZSItem holds the
		// icon, level, gold marker, selection and type parts the screen sets.
		GameObject root = Resources.Load<GameObject>("Tools/Panel(转生)");
		ZhangSheng ui = root.AddComponent<ZhangSheng>();
		ui.objwk = Child(root, "heros");
		ui.objwk.AddComponent<UIGrid>();
		ui.heroTemp = Child(root, "hero");
		ZSItem cell = ui.heroTemp.AddComponent<ZSItem>();
		cell.heroIcon = Child(ui.heroTemp, "icon").AddComponent<UITexture>();
		cell.po = Child(ui.heroTemp, "po");
		cell.poLable = Child(ui.heroTemp, "poLable").AddComponent<UISprite>();
		cell.lv = Child(ui.heroTemp, "lv").AddComponent<UILabel>();
		cell.gd = Child(ui.heroTemp, "gd");
		cell.isSelset = Child(ui.heroTemp, "select");
		cell.type = Child(ui.heroTemp, "type");
		cell.levelImg = LevelImg(ui.heroTemp);
		ui.heroTemp.SetActive(false);
		ui.zsGoods = Many<ZSGoods>(root, "goods", 5);
		foreach (ZSGoods goods in ui.zsGoods)
		{
			goods.goodsIcon = Child(goods.gameObject, "icon").AddComponent<UITexture>();
			goods.countLable = Child(goods.gameObject, "count").AddComponent<UILabel>();
			goods.heiKuang = Child(goods.gameObject, "frame");
			goods.goodsName = Child(goods.gameObject, "name").AddComponent<UILabel>();
		}
		ui.labGold = Child(root, "gold").AddComponent<UILabel>();
		ui.howMeny = Child(root, "cost").AddComponent<UILabel>();
		ui.zsLv = Child(root, "zsLv").AddComponent<UILabel2>();
		ui.zsLv1 = Child(root, "zsLv1").AddComponent<UILabel2>();
		ui.zsCurrLv = Child(root, "currLv").AddComponent<UILabel2>();
		ui.zsNextLv = Child(root, "nextLv").AddComponent<UILabel2>();
		ui.right = Child(root, "right");
		ui.rightTS = Child(root, "rightTS");
		ui.leftType = Child(root, "leftType");
		ui.rightType = Child(root, "rightType");
		ui.leftPoBoomt = Child(root, "leftPoBoomt");
		ui.rigthPoBoomt = Child(root, "rigthPoBoomt");
		ui.leftPo = Child(root, "leftPo").AddComponent<UISprite>();
		ui.rigthPo = Child(root, "rigthPo").AddComponent<UISprite>();
		ui.leftStars = Many<UISprite>(root, "leftStar", 6);
		ui.rigthStars = Many<UISprite>(root, "rightStar", 6);
		ui.heroQuel = Many<UISprite>(root, "qual", 2);
		ui.heroIcon = Child(root, "heroIcon").AddComponent<UITexture>();
		ui.rightIcon = Child(root, "rightIcon").AddComponent<UITexture>();
		// Eleven labels created in one batch and handed out in the order the screen's fields are
		// listed; labels[10] is ZSMZ, the name of the hero to be reborn into.
		UILabel[] labels = Many<UILabel>(root, "lab", 11);
		ui.gongLable = labels[0];
		ui.fangLable = labels[1];
		ui.shuLable = labels[2];
		ui.hpLable = labels[3];
		ui.nameLable = labels[4];
		ui.lvLable = labels[5];
		ui.ZSG = labels[6];
		ui.ZSF = labels[7];
		ui.ZSS = labels[8];
		ui.ZSX = labels[9];
		ui.ZSMZ = labels[10];
		ui.rigthLable = Child(root, "rightLv").AddComponent<UILabel>();
		return root;
	}

	/// <summary>Into the manor, with no buildings in the scene (a test that presses one builds them: BuildManor).</summary>
	MainUI Enter()
	{
		// Every test logs in as "hero", the same account Server reads.
		MainUI main = EnterManor("hero", "Lin");
		// An SZBuilding with no buildings settles the manor scene's building holder. Tests that
		// press a building build the real ones with BuildManor.
		new GameObject("SZBuilding").AddComponent<SZBuilding>().szUpDatas = new SZUpData[0];
		Settle();
		// The starting hero count is taken only after Settle, so replies still pending from the
		// login do not skew the counts the tests compare against.
		heroes = GameData.heros.Length;
		return main;
	}

	/// <summary>Sends the player's input (OnPress, OnDrag, OnDrop) to the object of c, as NGUI does.</summary>
	static void Msg(Component c, string method, object value)
	{
		// Sent to the GameObject, so every component on that object that has the method receives
		// it, not only c.
		c.gameObject.SendMessage(method, value, SendMessageOptions.RequireReceiver);
	}

	/// <summary>The roster screen (UIPanel016): six slots, the bench grid, the hero details.</summary>
	static GameObject BuildRoster()
	{
		// Right[2] and HeroItem are hidden templates. Slot i has wz i + 1, which maps slot index 1
		// to position 2 in the roster test.
		GameObject root = Resources.Load<GameObject>("GUI/JoinFight/prefab/UIPanel016");
		ShowHeroData ui = root.AddComponent<ShowHeroData>();
		ui.HerosPanle = Child(root, "HerosPanle");
		ui.HerosPanle.AddComponent<UIPanel>();
		ui.HerosPanle.AddComponent<UIGrid>();
		ui.HerosPanle.AddComponent<UIDraggablePanel>();
		ui.Right = new[] { Child(root, "Right0"), Child(root, "Right1"), HeroIcon(root, "HeroTemp", ui, false) };
		ui.Right[2].SetActive(false);
		ui.HeroItem = HeroIcon(root, "HeroItem", ui, false);
		ui.HeroItem.SetActive(false);
		ui.heroItem = new HeroIconItem[6];
		for (int i = 0; i < 6; i++)
		{
			ui.heroItem[i] = HeroIcon(root, "Slot" + i, ui, true).GetComponent<HeroIconItem>();
			ui.heroItem[i].wz = i + 1;
		}
		ui.heroSkillItemInfo = SkillInfo(root);
		ui.xing = Many<UISprite>(root, "xing", 6);
		ui.zdl = Many<UISprite>(root, "zdl", 4);
		ui.pros = Many<UILabel>(root, "pro", 4);
		ui.heroLab = Many<UILabel>(root, "heroLab", 9);
		ui.heroParticular = Many<UILabel>(root, "particular", 6);
		ui.heroIcon = Many<UISprite>(root, "heroIcon", 3);
		ui.slider = Child(root, "slider").AddComponent<UISlider>();
		ui.szsx = Child(root, "szsx").AddComponent<UILabel>();
		ui.ExpLab = Child(root, "exp").AddComponent<UILabel>();
		ui.heroAttType = Child(root, "attType").AddComponent<UILabel2>();
		ui.levelImg = LevelImg(root);
		ui.xingXiang = Child(root, "xingXiang").AddComponent<UITexture>();
		return root;
	}

	/// <summary>A hero cell of the roster: a slot (with its lock) or a bench cell.</summary>
	static GameObject HeroIcon(GameObject parent, string name, ShowHeroData data, bool slot)
	{
		// Slots, the formation cells, also get a lock label, a lock image, an add marker and a
		// frame; bench cells have only the level display and a selection marker.
		GameObject go = Child(parent, name);
		HeroIconItem icon = go.AddComponent<HeroIconItem>();
		icon.heroData = data;
		icon.inBattlefield = slot;
		icon.levelImg = LevelImg(go);
		icon.seleteGame = Child(go, "selete");
		if (slot)
		{
			icon.labLock = Child(go, "labLock").AddComponent<UILabel>();
			icon.lockImg = Child(go, "lock");
			icon.addImg = Child(go, "add");
			icon.photoFrame = Child(go, "frame");
		}
		return go;
	}

	static LevelImgManager LevelImg(GameObject parent)
	{
		// A level display: three sprites lv0 to lv2 under a child named level.
		LevelImgManager level = Child(parent, "level").AddComponent<LevelImgManager>();
		level.LvImg = Many<UISprite>(level.gameObject, "lv", 3);
		return level;
	}

	/// <summary>The text of the last floating notice shown.</summary>
	static string NoticeText()
	{
		// Null when the notice strip is absent or shows no notice. Otherwise it is the text of the
		// MsgItemInfo last in child order.
		GlobalSmallTopWinManager shown = Object.FindObjectOfType<GlobalSmallTopWinManager>();
		MsgItemInfo[] items = shown == null ? new MsgItemInfo[0] : shown.GetComponentsInChildren<MsgItemInfo>();
		return items.Length == 0 ? null : items[items.Length - 1].labText.text;
	}
}
