using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// From the manor: the stage screen and its gates, the battle replay, the elite passes,
/// the tower, digging, the halls, the retainers and the duel. Screens are built as their prefabs hold
/// them (only the fields the code uses); the battle's blank clips get their events from the test.
/// </summary>
public class CombatTests : GameStart
{
	/// <summary>
	/// The battles' replays wait seconds on end; these tests step stand-in time by a tenth of a
	/// second a frame.
	/// </summary>
	public CombatTests()
	{
		CloseScreens();
		EngineLoop.FrameTime = 0.1f;
	}

	public override void Dispose()
	{
		CloseScreens();
		// What a gate's fight or a dig leaves in the game's statics, back to a new process's values.
		UIState.nowBuildID = 0;
		GameData.lastActId = 0;
		CensorshipSet.isNewBuild = 1;
		Resources.Prefabs.Clear();
		EngineLoop.FrameTime = 1f / 30f;
		base.Dispose();
	}

	/// <summary>
	/// The stage and result screens are singletons of the process: each test starts and ends with
	/// them closed.
	/// </summary>
	static void CloseScreens()
	{
		StageChooseSystem.getInstance().shutdownResource();
		BattleResultSystem.getInstance().close(true);
	}

	/// <summary>
	/// Enters the manor as account (role name) with the manor's buildings list empty, and registers
	/// the fighter models.
	/// </summary>
	MainUI Manor(string account, string name)
	{
		MainUI main = EnterManor(account, name);
		main.szUpDatas = new SZUpData[0];
		RegisterModels();
		return main;
	}

	/// <summary>How many of baseId the server's bag of account holds.</summary>
	int Held(string account, string baseId)
	{
		int held = 0;
		foreach (System.Text.Json.Nodes.JsonNode item in Role(account).items)
		{
			if (item["baseId"].ToString() == baseId)
				held += item["num"].GetValue<int>();
		}
		return held;
	}

	/// <summary>A prefab or template outside the scene.</summary>
	static GameObject Template(string name)
	{
		return Resources.Load<GameObject>("Templates/" + name);
	}

	/// <summary>Level digits (LevelImgManager with its three digit sprites).</summary>
	static LevelImgManager[] Levels(GameObject parent, string name, int count)
	{
		LevelImgManager[] levels = Many<LevelImgManager>(parent, name, count);
		foreach (LevelImgManager level in levels)
		{
			level.LvImg = Many<UISprite>(level.gameObject, "Digit", 3);
		}
		return levels;
	}

	/// <summary>Makes account a role named name over the wire, as another player would.</summary>
	void OtherPlayer(string account, string name)
	{
		Send("{\"c\":100001,\"accountId\":\"" + account + "\"}");
		Send("{\"c\":100005,\"select\":\"1,1\",\"name\":\"" + name + "\",\"resName\":\"10011\"}");
	}

	#region Stages

	/// <summary>The stage screen (StageChooseSystem's uiRoot) with its act cell template.</summary>
	static GameObject BuildStageChoose()
	{
		GameObject root = Resources.Load<GameObject>("GUI/StageChoose/prefab/uiRoot");
		CensorshipMange ui = root.AddComponent<CensorshipMange>();
		GameObject panel = Child(root, "Panel");
		panel.AddComponent<UIPanel>();
		ui.itemGrid = Add<UIScaleGrid>(panel, "Grid");
		ui.perant = ui.itemGrid.transform;
		ui.nameLable = Add<UITexture>(root, "Name");
		ui.waitingNode = Child(root, "Waiting").transform;
		ui.enterGate = Child(root, "EnterGate");
		ui.mEffectObject = Child(root, "Effect");
		ui.challengeSp = Add<UILabel>(root, "ChallengeSp");
		ui.challengeText = Add<UILabel>(root, "ChallengeText");
		ui.challengeNum = Add<UILabel>(root, "ChallengeNum");
		ui.challengeButton = Child(root, "Challenge");
		ui.canGetBox = Child(root, "CanGetBox");
		ui.getedBox = Child(root, "GetedBox");
		ui.cannotBox = Child(root, "CannotBox");
		ui.getBoxConfirm = Child(root, "BoxConfirm");
		ui.getBoxConfirmButton = Child(ui.getBoxConfirm, "Claim");
		ui.getBoxFalseButton = Child(ui.getBoxConfirm, "Close");
		ui.tgStoneIcon = Add<UITexture>(ui.getBoxConfirm, "StoneIcon");
		ui.tgStoneNum = Add<UILabel2>(ui.getBoxConfirm, "StoneNum");
		ui.tgStoneName = Add<UILabel2>(ui.getBoxConfirm, "StoneName");
		ui.tgStoneQual = Add<UISprite>(ui.getBoxConfirm, "StoneQual");
		ui.tgItemIcon = Add<UITexture>(ui.getBoxConfirm, "ItemIcon");
		ui.tgItemNum = Add<UILabel2>(ui.getBoxConfirm, "ItemNum");
		ui.tgItemName = Add<UILabel2>(ui.getBoxConfirm, "ItemName");
		ui.tgItemQual = Add<UISprite>(ui.getBoxConfirm, "ItemQual");
		ui.arrowItem = Add<ArrowsItem>(root, "Arrow");
		ui.arrowItem.obj = Child(ui.arrowItem.gameObject, "Obj");
		ui.arrowItem.sprite = Add<UISprite>(ui.arrowItem.obj, "Sprite");

		GameObject cell = Template("GuanKaCell");
		GuanKaCllrenderInfo info = cell.AddComponent<GuanKaCllrenderInfo>();
		info.panel = Children(cell, "Panel", 4);
		info.label = Many<UILabel>(cell, "Label", 4);
		info.xinxin = Many<UISprite>(cell, "Star", 5);
		info.sprite = Many<UISprite>(cell, "Sprite", 3);
		info.scheduleText = Add<UILabel>(cell, "Schedule");
		info.mSelectEffect = Child(cell, "Select");
		ui.mode2 = cell;
		return root;
	}

	/// <summary>
	/// The stage screen of the world building id in area, walked to on the world map, once its act
	/// cells are built.
	/// </summary>
	CensorshipMange OpenStageScreen(WorldShow world, int area, string id)
	{
		WalkTo(world, area, id);
		CensorshipMange screen = null;
		Assert.True(Run(() => (screen = Object.FindObjectOfType<CensorshipMange>()) != null && screen.acts != null
			&& screen.itemGrid.transform.childCount == screen.acts.Length + 2), "the acts were never listed");
		Settle();
		return screen;
	}

	[Fact]
	public void StageScreenListsTheActsRefusesALockedOneGivesAClearedActsChestOnceAndEntersAnAct()
	{
		MainUI main = EnterManor("stager", "Stager");
		Resources.Prefabs["GUI/StageChoose/prefab/uiRoot"] = BuildStageChoose();
		WorldShow world = EnterWorld(main);
		CensorshipMange screen = OpenStageScreen(world, 0, "1");

		// Building 1, in the first area: header, its act, cleared, footer.
		Assert.Equal(new[] { 2801 }, System.Array.ConvertAll(screen.acts, a => a.actId));
		Assert.Equal("10/10", screen.itemGrid.GetComponentsInChildren<GuanKaCllrenderInfo>()[1].scheduleText.text);

		// The cleared act's chest: claimed once; the second claim is refused and changes nothing.
		screen.onSelect(1);
		Assert.True(screen.canGetBox.activeSelf);
		int stone = GameData.role.qhs;
		screen.doOpenTgBox();
		Assert.True(Run(() => GameData.nowAceVO.getBox == 1));
		Settle();
		Assert.Equal(stone + 50, GameData.role.qhs);
		Assert.True(screen.getedBox.activeSelf);
		Assert.Contains(GameData.BBGoods, g => g.baseId == "2800002");
		screen.doOpenTgBox();
		Settle();
		Assert.Equal(stone + 50, Role("stager").info["qhs"].GetValue<int>());

		// Back on the map, building 2 in the next area: its acts, open and locked.
		screen.GoBack();
		screen = OpenStageScreen(world, 1, "2");
		GuanKaCllrenderInfo[] cells = screen.itemGrid.GetComponentsInChildren<GuanKaCllrenderInfo>();
		Assert.Equal(new[] { 2802, 2803 }, System.Array.ConvertAll(screen.acts, a => a.actId));
		Assert.Equal("0/10", cells[1].scheduleText.text);
		Assert.False(cells[2].isOpen);

		// The locked act is not entered: nothing is sent and the open act stays the current one.
		screen.onSelect(1);
		screen.onSelect(2);
		screen.SendAct();
		Settle();
		Assert.Equal(2802, GameData.nowAceVO.actId);
		Assert.Equal("shijie", Application.loadedLevelName);

		// The open act is entered: its gates from the first, in the scene of their path.
		screen.onSelect(1);
		screen.SendAct();
		Assert.True(Run(() => Application.loadedLevelName == "gate1"), "scene is " + Application.loadedLevelName);
		Assert.Equal(280201, GameData.nowGateVO[0].id);
		Assert.Equal(10, GameData.nowGateVO.Length);
	}

	/// <summary>
	/// What the scene gate1 holds: the camera, the gate's UI and CensorshipSet with the hero,
	/// bubble and story templates.
	/// </summary>
	static GameObject BuildGateScene()
	{
		GameObject scene = Template("gate1");
		GameObject cameraGo = Child(scene, "Main Camera");
		cameraGo.tag = "MainCamera";
		cameraGo.AddComponent<Camera>();
		cameraGo.AddComponent<SmoothFollow>();

		GameObject uiGo = Child(scene, "GuanKaUI");
		GuanKaUIInfo ui = uiGo.AddComponent<GuanKaUIInfo>();
		ui.guanQiaName = Add<UILabel2>(uiGo, "Name");
		ui.GKJingdu = Add<UISprite>(uiGo, "Progress");
		ui.labJingdu = Add<UILabel2>(uiGo, "ProgressText");
		ui.mainUI = Child(uiGo, "MainUI");
		ui.tongGuanItem = Child(uiGo, "TongGuan");
		ui.tongGuanItem.AddComponent<StageComplateView>();
		ui.tgItem = Add<GuanKaItem>(uiGo, "GateItem");
		ui.tgItem.icon = Add<UITexture>(ui.tgItem.gameObject, "Icon");
		ui.tgItem.textList = Many<UILabel2>(ui.tgItem.gameObject, "Text", 12);
		ui.button = Children(uiGo, "Button", 4);
		foreach (GameObject button in ui.button)
		{
			Child(button, "icon");
		}
		ui.qianjingButton = Child(uiGo, "Forward");
		ui.jixuButton = Child(uiGo, "Continue");
		ui.returnButton_Enable = Child(uiGo, "ReturnOn");
		ui.returnButton_Disable = Child(uiGo, "ReturnOff");

		CensorshipSet gate = Child(scene, "CensorshipSet").AddComponent<CensorshipSet>();
		gate.ui = ui;
		ui.mange = gate;
		gate.myCamera = Add<Camera>(scene, "UICamera");
		gate.Parent = Child(scene, "NameParent").transform;
		gate.copyObj = Child(scene, "CopyObj").transform;
		gate.menPath = gate.wemenPath = "HeroObject/GateHero";
		gate.sayMode = Template("SayHill");
		SayHill say = gate.sayMode.AddComponent<SayHill>();
		say.isDeatry = false;
		say.sayText = Add<UILabel>(gate.sayMode, "Say");
		say.nameText = Add<UILabel>(gate.sayMode, "Name");
		say.attack = Child(gate.sayMode, "Attack");
		say.background = Child(gate.sayMode, "Background").transform;

		gate.flyPanel = Template("StoryPanel");
		JueQingMang story = gate.flyPanel.AddComponent<JueQingMang>();
		story.leftLabel = Add<UILabel>(gate.flyPanel, "LeftText");
		story.rightLabel = Add<UILabel>(gate.flyPanel, "RightText");
		story.leftNpcName = Add<UILabel>(gate.flyPanel, "LeftName");
		story.rightNpcName = Add<UILabel>(gate.flyPanel, "RightName");
		story.leftTexture = Add<UITexture>(gate.flyPanel, "LeftImg");
		story.rightTextrue = Add<UITexture>(gate.flyPanel, "RightImg");
		story.left = Add<FlyUI>(gate.flyPanel, "Left");
		story.right = Add<FlyUI>(gate.flyPanel, "Right");
		foreach (FlyUI side in new[] { story.left, story.right })
		{
			side.state = story;
			side.gameObject.AddComponent<Animation>();
		}
		return scene;
	}

	/// <summary>The walking hero of the gate scenes (CensorshipSet.menPath).</summary>
	static GameObject BuildGateHero()
	{
		GameObject root = Resources.Load<GameObject>("HeroObject/GateHero");
		AceVOObject hero = root.AddComponent<AceVOObject>();
		hero.lookAt = Child(root, "LookAt").transform;
		hero.statePo = Child(root, "StatePo").transform;
		hero.animctionMange = Add<AceVOAimction>(root, "Model");
		hero.animctionMange.hero = hero;
		hero.animctionMange.gameObject.AddComponent<Animation>();
		return root;
	}

	[Fact]
	public void AnActEnteredFromTheManorLoadsItsGateWhoseAdvanceTellsTheStoryAndStartsTheFight()
	{
		Manor("walker", "Walker");
		Object.FindObjectOfType<RoleItemUI>().GoScene();
		Assert.True(Run(() => Application.loadedLevelName == "gate1"), "scene is " + Application.loadedLevelName);
		Assert.Equal(2802, GameData.nowAceVO.actId);
		Assert.Equal(280201, GameData.nowGateVO[0].id);

		CensorshipSet gate = ((GameObject)Object.Instantiate(BuildGateScene())).GetComponentInChildren<CensorshipSet>();
		Assert.True(Run(() => gate.hero != null && gate.eventObjects != null), "the gate never set its hero and bandit");
		Settle();
		Assert.Equal("Act 2", gate.ui.guanQiaName.text);
		int stamina = GameData.role.tl;

		// Forward: the hero walks to the gate's bandit, the gate is fought on the server and its story is told.
		gate.ui.ZhiXing();
		Assert.True(Run(() => GameData.CurrPlotPanel != null), "no story");
		JueQingMang story = GameData.CurrPlotPanel.GetComponent<JueQingMang>();
		Assert.Equal("Walker, you will not pass!", story.rightLabel.text);
		Assert.Equal(1, Role("walker").acts[2802]["nowAct"].GetValue<int>());
		Assert.Equal(stamina - 1, GameData.role.tl);

		// Closing the story starts the fight: the gate's fight is replayed in the battle scene.
		story.Onclick1();
		BattleManager battle = EnterBattle();
		Assert.Equal("gate1", GameData.warToScene);
		Assert.Equal(1, GameData.warJson.getInt("result"));
		Assert.True(Run(() => battle.mFormation.mObjePos[12].transform.childCount == 1), "the bandit never took its place");
	}

	#endregion

	#region Battle replay and result

	/// <summary>
	/// A fighter model (HeroObject/&lt;ModelTemplate.modeName&gt;): the fighter, its state node,
	/// and the animated model with its bones.
	/// </summary>
	static GameObject BuildFighter(string modeName)
	{
		GameObject root = Resources.Load<GameObject>("HeroObject/" + modeName);
		BattleObject fighter = root.AddComponent<BattleObject>();
		fighter.mStatePoUpNode = Child(root, "StatePo").transform;
		GameObject model = Child(root, "Model");
		model.AddComponent<Animation>();
		model.AddComponent<AnimationController>();
		Child(model, "Bip01");
		Child(model, "damageNode");
		return root;
	}

	/// <summary>
	/// The prefabs the gate and battle scenes load: the walking hero and the fighter models of the
	/// heroes and mobs.
	/// </summary>
	static void RegisterModels()
	{
		Resources.Prefabs["HeroObject/GateHero"] = BuildGateHero();
		foreach (string modeName in new[] { "hero50304", "hero50204", "hero50104" })
		{
			Resources.Prefabs["HeroObject/" + modeName] = BuildFighter(modeName);
		}
	}

	/// <summary>
	/// What a battle map (battle_map002..004) holds: BattleManager with its camera, formation,
	/// round digits and the fighters' top bar, bubble and damage templates.
	/// </summary>
	static GameObject BuildBattleScene()
	{
		GameObject scene = Template("battle_map");
		BattleManager battle = scene.AddComponent<BattleManager>();
		GameObject cameraRoot = Child(scene, "CameraRoot");
		battle.mMainCamera = Child(cameraRoot, "Main Camera");
		battle.mMainCamera.tag = "MainCamera";
		battle.mMainCamera.AddComponent<Camera>();
		battle.mUICamera = Add<Camera>(scene, "UICamera");
		battle.mBattleCameraCtrl = Add<BattleCameraController>(scene, "CameraCtrl");
		battle.mFormation = Add<Formation>(scene, "Formation");
		battle.mFormation.mObjePos = Children(battle.mFormation.gameObject, "Pos", 20);
		for (int i = 0; i < 20; i++)
		{
			battle.mFormation.mObjePos[i].transform.localPosition = new Vector3(i < 10 ? -i : i, 0f, i % 2);
		}
		battle.mRoundUI = Add<NumberTools>(scene, "Round");
		battle.mRoundUI.prent = Child(battle.mRoundUI.gameObject, "Digits").transform;
		battle.mRoundUI.first = new[] { "round" };
		battle.mRoundUI.numberObject = Template("Digit");
		battle.mRoundUI.numberObject.AddComponent<UISprite>();
		battle.mRePlayBtn = Child(scene, "Replay");
		battle.mSkipBtn = Child(scene, "Skip");
		battle.mContinueBtn = Child(scene, "Continue");
		foreach (GameObject button in new[] { battle.mRePlayBtn, battle.mSkipBtn, battle.mContinueBtn })
		{
			button.SetActive(false);
		}
		battle.mTalkPanelParent = Child(scene, "Talk").transform;
		battle.mAngreEffect = Add<TextAnimate>(scene, "Angre");

		WarMainUI top = Add<WarMainUI>(scene, "WarMainUI");
		battle.mBattleMainUI = top;
		top.leftAttackValue = Add<NumberController>(top.gameObject, "LeftPower");
		top.rightAttackValue = Add<NumberController>(top.gameObject, "RightPower");
		GameObject digit = Template("PowerDigit");
		digit.AddComponent<UISprite>();
		top.leftAttackValue.mInitObj = top.rightAttackValue.mInitObj = digit;
		top.leftNameValue = Add<UILabel2>(top.gameObject, "LeftName");
		top.rightNameValue = Add<UILabel2>(top.gameObject, "RightName");
		top.leftIcon = Add<UITexture>(top.gameObject, "LeftIcon");
		top.rightIcon = Add<UITexture>(top.gameObject, "RightIcon");
		top.liftLvImg = Many<UISprite>(top.gameObject, "LeftLv", 3);
		top.rightLvImg = Many<UISprite>(top.gameObject, "RightLv", 3);

		battle.mTopState = Template("TopState");
		HeroTopState state = battle.mTopState.AddComponent<HeroTopState>();
		state.mBuffsUI = Many<UISprite>(battle.mTopState, "Buff", 3);
		state.mNameUI = Add<UILabel2>(battle.mTopState, "Name");
		state.mHpUI = Add<UISlider>(battle.mTopState, "Hp");
		state.mAttType = Add<UISprite>(battle.mTopState, "AttType");
		state.mAngerPowerUI = Add<UISlider>(battle.mTopState, "Anger");
		state.mAngerPowerSprite = Add<UISprite>(battle.mTopState, "AngerSprite");
		battle.mSayText = Template("BattleSay");
		SayHill say = battle.mSayText.AddComponent<SayHill>();
		say.sayText = Add<UILabel>(battle.mSayText, "Say");
		say.background = Child(battle.mSayText, "Background").transform;
		battle.mDamageObj = Template("Damage");
		return scene;
	}

	/// <summary>
	/// The battle result screen (BattleResultSystem's uiRoot): the shared buttons and one view per
	/// BattleType (normal, plunder, kicks, solicit, duel).
	/// </summary>
	static GameObject BuildBattleResult()
	{
		GameObject root = Resources.Load<GameObject>("GUI/BattleResult/prefab/uiRoot");
		BattleResultUI ui = root.AddComponent<BattleResultUI>();
		ui.mLeftButton = Child(root, "Left");
		ui.mRoleImg = Add<UITexture>(root, "Role");
		ui.mExtraButton = Child(root, "Extra");
		ui.mExtraButton.SetActive(false);
		ui.mExtraButtonImg = Add<UISprite>(ui.mExtraButton, "Img");

		BattleNormal normal = Add<BattleNormal>(root, "Normal");
		normal.star = new GameObject[0];
		normal.mWinObj = Child(normal.gameObject, "Win");
		normal.mLoseObj = Child(normal.gameObject, "Lose");
		normal.mFlagSprite = Add<UISprite>(normal.gameObject, "Flag");
		normal.panel = new[] { Child(normal.gameObject, "Items"), Template("ResultItem"), Child(normal.gameObject, "Numbers"), Template("ResultNumber") };
		normal.panel[0].AddComponent<UIGrid>();
		normal.panel[2].AddComponent<UIGrid>();
		foreach (string part in new[] { "heroMask", "itemBg" })
		{
			Add<UISprite>(normal.panel[1], part);
		}
		Add<UITexture>(normal.panel[1], "item");
		Add<UILabel2>(normal.panel[1], "itemName");
		Add<UILabel2>(normal.panel[1], "itemType");
		Add<UISprite>(normal.panel[3], "exp");
		Add<UILabel2>(normal.panel[3], "exp_text");

		BattlePlunder plunder = Add<BattlePlunder>(root, "Plunder");

		BattleKicks kicks = Add<BattleKicks>(root, "Kicks");
		kicks.star = new GameObject[0];
		kicks.mWinObj = Child(kicks.gameObject, "Win");
		kicks.mLoseObj = Child(kicks.gameObject, "Lose");
		kicks.mFlagSprite = Add<UISprite>(kicks.gameObject, "Flag");
		kicks.mMiniFlagSprite = Add<UISprite>(kicks.gameObject, "MiniFlag");
		kicks.m_win_AddExp = Add<UILabel2>(kicks.mWinObj, "Exp");
		kicks.m_win_AddStone = Add<UILabel2>(kicks.mWinObj, "Stone");
		kicks.m_lose_AddExp = Add<UILabel2>(kicks.mLoseObj, "Exp");
		kicks.m_lose_Stone = Add<UILabel2>(kicks.mLoseObj, "Stone");
		kicks.mItemObj = Child(kicks.mWinObj, "Item");
		kicks.mItemName = Add<UILabel2>(kicks.mItemObj, "Name");
		kicks.mLabelInfo = Add<UILabel2>(kicks.gameObject, "Info");

		BattleSolicit solicit = Add<BattleSolicit>(root, "Solicit");
		solicit.star = new GameObject[0];
		solicit.mFlagSprite = Add<UISprite>(solicit.gameObject, "Flag");
		solicit.mBefore = Add<UILabel2>(solicit.gameObject, "Before");
		solicit.mName = Add<UILabel2>(solicit.gameObject, "Name");
		solicit.mEnd = Add<UILabel2>(solicit.gameObject, "End");

		BattleJianShi duel = Add<BattleJianShi>(root, "Duel");
		duel.star = new GameObject[0];
		duel.panel = Children(duel.gameObject, "Panel", 3);
		duel.winJf = Add<UILabel2>(duel.gameObject, "WinScore");
		duel.winLsJf = Add<UILabel2>(duel.gameObject, "StreakScore");
		duel.lostNum = Add<UILabel2>(duel.gameObject, "LostNum");
		duel.mFlagSprite = Add<UISprite>(duel.gameObject, "Flag");

		ui.mContents = new BattleBase[] { normal, plunder, kicks, solicit, duel };
		return root;
	}

	/// <summary>
	/// What the scene zj holds: the battle's intro (FlyMange, warStart), whose two portraits fly in,
	/// then the two small ones, before it loads the battle map.
	/// </summary>
	static GameObject BuildIntroScene()
	{
		GameObject scene = Template("zj");
		FlyMange intro = scene.AddComponent<FlyMange>();
		scene.AddComponent<warStart>();
		FlyUI[] flights = Many<FlyUI>(scene, "Fly", 4);
		foreach (FlyUI fly in flights)
		{
			fly.state = intro;
			fly.speed1 = 100f;
			fly.gameObject.AddComponent<UITexture>();
		}
		intro.leftBig = flights[0];
		intro.rigthBig = flights[1];
		intro.left = flights[2];
		intro.rigth = flights[3];
		intro.min1 = Children(scene, "Min1_", 2);
		intro.min2 = Children(scene, "Min2_", 2);
		return scene;
	}

	/// <summary>The two big portraits of the last battle's intro: left the role, right its foe.</summary>
	UITexture[] portraits;

	/// <summary>
	/// Registers the battle's prefabs; once the intro (scene zj) and then the battle map are loaded,
	/// builds what each holds.
	/// </summary>
	BattleManager EnterBattle()
	{
		Resources.Prefabs["GUI/BattleResult/prefab/uiRoot"] = BuildBattleResult();
		Assert.True(Run(() => Application.loadedLevelName == "zj"), "scene is " + Application.loadedLevelName);
		FlyMange intro = ((GameObject)Object.Instantiate(BuildIntroScene())).GetComponent<FlyMange>();
		portraits = new[] { intro.leftBig.GetComponent<UITexture>(), intro.rigthBig.GetComponent<UITexture>() };
		Assert.True(Run(() => Application.loadedLevelName == BattleManager.sBattleMapName), "scene is " + Application.loadedLevelName);
		return ((GameObject)Object.Instantiate(BuildBattleScene())).GetComponent<BattleManager>();
	}

	/// <summary>The result screen, once the replay has reached it.</summary>
	static BattleResultUI Result()
	{
		return Object.FindObjectOfType<BattleResultUI>();
	}

	/// <summary>Skips the replay with the skip button, once it shows, to the result screen.</summary>
	static BattleResultUI SkipBattle(BattleManager battle)
	{
		Assert.True(Run(() => battle.mSkipBtn.activeSelf), "the skip button never showed");
		battle.quikeGame();
		Assert.True(Run(() => Result() != null), "no result screen");
		return Result();
	}

	/// <summary>
	/// Plays the replay to its result screen, sending each fighter's clip events as the art would:
	/// Jump1 ends in jumpToAttack, the attack clip ends in jumpBack.
	/// </summary>
	static BattleResultUI PlayReplay()
	{
		// Per fighter: 0 standing, 1 jumped (Jump1's event sent), 2 struck (the attack clip's end sent).
		Dictionary<AnimationController, int> clips = new Dictionary<AnimationController, int>();
		Assert.True(Run(() =>
		{
			foreach (AnimationController ani in Object.FindObjectsOfType(typeof(AnimationController)))
			{
				int clip;
				clips.TryGetValue(ani, out clip);
				if (!ani.mIsActing)
				{
					clips[ani] = 0;
				}
				else if (clip == 0)
				{
					ani.SendMessage("jumpToAttack", 1.5f, SendMessageOptions.RequireReceiver);
					clips[ani] = 1;
				}
				else if (clip == 1)
				{
					ani.SendMessage("jumpBack", SendMessageOptions.RequireReceiver);
					clips[ani] = 2;
				}
			}
			return Result() != null;
		}), "the replay never reached its result");
		return Result();
	}

	[Fact]
	public void TheBossReplayReachesItsResultPlaysAgainAndGoesBackToTheStageScreen()
	{
		MainUI main = Manor("boss", "Boss");
		Resources.Prefabs["GUI/StageChoose/prefab/uiRoot"] = BuildStageChoose();
		CensorshipMange screen = OpenStageScreen(EnterWorld(main), 0, "1");
		screen.onSelect(1);
		Assert.Equal("0/3", screen.challengeNum.text);
		screen.doChallengeBoss();
		BattleManager battle = EnterBattle();
		Assert.Equal(1, Role("boss").acts[2801]["challengeBoss"].GetValue<int>());

		// The boss's fight to its end, then once more from the start.
		BattleResultUI result = PlayReplay();
		BattleNormal normal = (BattleNormal)result.mContents[0];
		Assert.True(normal.mWinObj.activeSelf);
		Assert.Equal("NewUI_v001_battalMainUI_SL", normal.mFlagSprite.spriteName);
		Assert.Equal(1, GameData.nowAceVO.challengeBoss);
		BattleObject chief = battle.mFormation.mObjePos[12].transform.GetChild(0).GetComponent<BattleObject>();
		Assert.False(chief.gameObject.activeSelf);
		result.onLeftButton();
		Assert.True(Run(() => chief.gameObject.activeSelf && Result() == null));
		result = PlayReplay();

		// Back: the stage screen opens again on the boss's act.
		result.onRightButton();
		Assert.True(Run(() => Object.FindObjectOfType<CensorshipMange>() != null), "the stage screen never came back");
		Assert.Equal(1, GameData.nowAceVO.challengeBoss);
	}

	#endregion

	#region Elite dungeon

	/// <summary>
	/// The elite dungeon (BtnType pve): the region cards, the four passes of a region and the
	/// pass's details and buttons.
	/// </summary>
	static GameObject BuildBackcopy()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Backcopy/prefab/Backcopy");
		BackcopyManage manage = root.AddComponent<BackcopyManage>();
		BackcopyUI ui = root.AddComponent<BackcopyUI>();
		manage.ui = ui;
		ui.mContent = Children(root, "Content", 2);
		ui.mRealShowObj = Children(root, "RealShow", 2);
		ui.mUIGrid = Add<UIGrid>(Child(ui.mContent[0], "Cities"), "Grid");
		ui.mBackcopyCard = Template("CityCard");
		BackcopyCityItem card = ui.mBackcopyCard.AddComponent<BackcopyCityItem>();
		card.mName = Add<UILabel2>(ui.mBackcopyCard, "Name");
		card.mLockObj = Child(ui.mBackcopyCard, "Lock");
		card.mUnLockObj = Child(ui.mBackcopyCard, "Unlock");
		card.mSelectObj = Child(ui.mBackcopyCard, "Select");
		card.mPassObj = Child(ui.mBackcopyCard, "Pass");
		ui.mCityChildClickItems = Many<BackcopyCityChildClickItem>(ui.mContent[0], "Pass", 4);
		foreach (BackcopyCityChildClickItem pass in ui.mCityChildClickItems)
		{
			pass.mSelectObj = Child(pass.gameObject, "Select");
			pass.mPassObj = Child(pass.gameObject, "Passed");
			pass.mUnlockObj = Child(pass.gameObject, "Unlock");
			pass.mLockObj = Child(pass.gameObject, "Lock");
			pass.mTextObj = Add<UILabel2>(pass.gameObject, "Name");
			pass.mUnlockText = Add<UILabel2>(pass.gameObject, "Progress");
		}
		ui.mBackcopyItems = Many<BackcopyItem>(ui.mContent[1], "Enemy", 5);
		foreach (BackcopyItem enemy in ui.mBackcopyItems)
		{
			enemy.mName = Add<UILabel2>(enemy.gameObject, "Name");
			enemy.mPassObj = Child(enemy.gameObject, "Passed");
			enemy.button = Child(enemy.gameObject, "Fight");
			enemy.disButton = Child(enemy.gameObject, "Done");
		}
		ui.mMoneyText = Add<UILabel2>(root, "Money");
		ui.mMoneyImg = Child(root, "MoneyImg");
		ui.mCDText = Add<UILabel2>(root, "CD");
		ui.mCDImg = Child(root, "CDImg");
		ui.mBossText = Add<UILabel>(root, "BossText");
		ui.mResetBt = Child(root, "Reset");
		ui.mEnterBt = Child(root, "Enter");
		ui.mTitleLevel = Add<UILabel2>(root, "TitleLevel");
		ui.mTitleTexture = Add<UITexture>(root, "TitleImg");
		ui.mContent2TitleTexture = Add<UITexture>(ui.mContent[1], "TitleImg");
		ui.mTitleInfo = Add<UILabel2>(root, "TitleInfo");
		ui.mTitleItem = Add<UILabel2>(root, "TitleItem");
		ui.mTitleItemImg = Child(root, "TitleItemImg");
		ui.mLeftArrow = Child(root, "LeftArrow");
		ui.mRightArrow = Child(root, "RightArrow");
		ui.mLeftLine = Child(root, "LeftLine");
		ui.mMidLine = Child(root, "MidLine");
		ui.mRightLine = Child(root, "RightLine");
		ui.mLeftLineDis = Child(root, "LeftLineDis");
		ui.mMidLineDis = Child(root, "MidLineDis");
		ui.mRightLineDis = Child(root, "RightLineDis");
		return root;
	}

	/// <summary>The chest pop-up of a won elite enemy (BattleNormal's popWinPass).</summary>
	static GameObject BuildEliteChest()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/popWinPass");
		BattleBox box = root.AddComponent<BattleBox>();
		box.mBoxFreeName = Add<UILabel2>(root, "FreeName");
		box.mBoxName = Add<UILabel2>(root, "Name");
		box.mBeforeMoney = Add<UILabel2>(root, "Before");
		box.mNowMoney = Add<UILabel2>(root, "Now");
		box.mItemIcon = Add<UITexture>(root, "Icon");
		return root;
	}

	[Fact]
	public void AnEliteEnemyIsFoughtItsChestOpenedAndTheReopenedDungeonListsItsPassesOnceAPassIsFoughtThroughResetAndFoughtAgain()
	{
		MainUI main = Manor("elite", "Elite");
		Resources.Prefabs["GUI/Backcopy/prefab/Backcopy"] = BuildBackcopy();
		Resources.Prefabs["GUI/PopPanel/prefab/popWinPass"] = BuildEliteChest();
		main.showAtivity();
		BackcopyUI ui = null;
		Assert.True(Run(() => (ui = Object.FindObjectOfType<BackcopyUI>()) != null && ui.mCityItems.Count == 1), "no region listed");
		Settle();
		Assert.True(ui.mCityChildClickItems[0].mUnlockObj.activeSelf);
		Assert.True(ui.mCityChildClickItems[1].mLockObj.activeSelf);

		// A locked pass is refused with its message, and nothing is sent.
		ui.mCityChildClickItems[1].SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		ui.SendMessage("onEnter", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.MsgPanel != null), "no message");
		Assert.Equal("    This pass is not open yet", GameData.MsgPanel.GetComponentInChildren<GlobalPopWinManager>().labText.text);
		Assert.Equal("shanZhuang", Application.loadedLevelName);

		// The open pass is fought; its chest is opened, free, once.
		ui.mCityChildClickItems[0].SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		ui.SendMessage("onEnter", SendMessageOptions.RequireReceiver);
		BattleResultUI result = SkipBattle(EnterBattle());
		Assert.Equal(0, Role("elite").elite[2811]);
		Assert.Equal(1, Role("elite").elite[2812]);
		BattleBox chest = null;
		Assert.True(Run(() => (chest = Object.FindObjectOfType<BattleBox>()) != null), "no chest");
		Assert.Equal("Elite token", chest.mBoxName.text);
		chest.SendMessage("onFree", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.BBGoods.Exists(g => g.baseId == "2800003")), "the chest's token never reached the bag");
		Assert.Empty(Role("elite").eliteChests);

		// Back: the dungeon opens again with its region's four passes listed once, the first cleared and the second open.
		result.onRightButton();
		Assert.True(Run(() => (ui = Object.FindObjectOfType<BackcopyUI>()) != null && ui.mCityItems.Count == 1), "the dungeon never came back");
		Settle();
		Assert.Equal(4, Assert.Single(GameData.fbData).temps.Count);
		Assert.True(ui.mCityChildClickItems[0].mPassObj.activeSelf);
		Assert.True(ui.mCityChildClickItems[1].mUnlockObj.activeSelf);

		// The second pass (resettable) lists its five enemies; each is fought in turn from the list,
		// and the last clears the pass.
		ui.mCityChildClickItems[1].SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.False(ui.mResetBt.activeSelf);
		ui.SendMessage("onEnter", SendMessageOptions.RequireReceiver);
		for (int enemy = 0; enemy < 5; enemy++)
		{
			Assert.True(ui.mBackcopyItems[enemy].button.activeSelf);
			Assert.Equal(enemy > 0, ui.mBackcopyItems[0].mPassObj.activeSelf);
			ui.SendMessage("onContent_2_Enter", SendMessageOptions.RequireReceiver);
			SkipBattle(EnterBattle()).onRightButton();
			Assert.True(Run(() => (ui = Object.FindObjectOfType<BackcopyUI>()) != null && ui.mCityItems.Count == 1), "the dungeon never came back");
			Settle();
			Assert.Equal(enemy < 4 ? enemy + 2 : 0, Role("elite").elite[2812]);
		}
		Assert.Equal(1, Role("elite").elite[2813]);
		Assert.True(ui.mCityChildClickItems[1].mPassObj.activeSelf);

		// Reset for its price (resetPoint), it opens on its first enemy, which is fought again.
		int point = Role("elite").info["yb"].GetValue<int>();
		Assert.True(ui.mResetBt.activeSelf);
		Assert.Equal("20", ui.mMoneyText.text);
		ui.SendMessage("onReset", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => ui.mCityChildClickItems[1].mUnlockObj.activeSelf && !ui.mResetBt.activeSelf), "the pass was never reset");
		Assert.Equal(point - 20, Role("elite").info["yb"].GetValue<int>());
		ui.SendMessage("onEnter", SendMessageOptions.RequireReceiver);
		Assert.True(ui.mBackcopyItems[0].button.activeSelf);
		ui.SendMessage("onContent_2_Enter", SendMessageOptions.RequireReceiver);
		SkipBattle(EnterBattle());
		Assert.Equal(2, Role("elite").elite[2812]);
	}

	#endregion

	#region Endless tower

	/// <summary>
	/// The tower (BtnType infiniteBattle): its start page (skip offer) and its fight page.
	/// </summary>
	static GameObject BuildTower()
	{
		GameObject root = Resources.Load<GameObject>("GUI/InfiniteBattle/prefab/InfiniteBattle");
		InfiniteBattleManager tower = root.AddComponent<InfiniteBattleManager>();
		tower.panel = Children(root, "Page", 2);
		ZhenXieStartInfo start = tower.panel[0].AddComponent<ZhenXieStartInfo>();
		ZhengXieContentInfo fights = tower.panel[1].AddComponent<ZhengXieContentInfo>();
		foreach (GameObject page in tower.panel)
		{
			page.SetActive(false);
		}
		start.panel = Children(start.gameObject, "Part", 7);
		start.panel[2] = fights.gameObject;
		start.Text = Many<UILabel2>(start.gameObject, "Text", 5);
		fights.text = Many<UILabel2>(fights.gameObject, "Text", 12);
		fights.LvImg = Many<UISprite>(fights.gameObject, "Wave", 3);
		return root;
	}

	/// <summary>The skip's reward pop-up (ZXLingJiang1).</summary>
	static GameObject BuildSkipReward()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/ZXLingJiang1");
		ZJLingJangInfo reward = root.AddComponent<ZJLingJangInfo>();
		reward.labText = Many<UILabel2>(root, "Text", 6);
		reward.texture = Add<UITexture>(root, "Stone");
		return root;
	}

	/// <summary>The buff pop-up offered after a won wave (ZXJiaCheng): three buff buttons.</summary>
	static GameObject BuildTowerBuffs()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/ZXJiaCheng");
		ZhanDouLiInfo buffs = root.AddComponent<ZhanDouLiInfo>();
		buffs.labText = Many<UILabel2>(root, "Text", 11);
		buffs.button = Children(root, "Buff", 3);
		foreach (GameObject button in buffs.button)
		{
			button.AddComponent<UIImageButton>();
			Add<UISprite>(button, "Sprite");
		}
		return root;
	}

	[Fact]
	public void TheTowerSkipsItsFirstWavesFightsTheNextAndSellsABuffOnlyForEnoughSouls()
	{
		MainUI main = Manor("climber", "Climber");
		Resources.Prefabs["GUI/InfiniteBattle/prefab/InfiniteBattle"] = BuildTower();
		Resources.Prefabs["GUI/PopPanel/prefab/ZXLingJiang1"] = BuildSkipReward();
		Resources.Prefabs["GUI/PopPanel/prefab/ZXJiaCheng"] = BuildTowerBuffs();
		int stone = GameData.role.qhs;
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.infiniteBattle);
		ZhenXieStartInfo start = null;
		Assert.True(Run(() => (start = Object.FindObjectOfType<ZhenXieStartInfo>()) != null), "no tower");
		Assert.True(start.panel[3].activeSelf);

		// Skip: the first 60 waves are cleared for their stones.
		start.onSkip();
		ZJLingJangInfo reward = null;
		Assert.True(Run(() => (reward = Object.FindObjectOfType<ZJLingJangInfo>()) != null), "no skip reward");
		Assert.Equal("60", reward.labText[1].text);
		Assert.Equal(stone + 60, GameData.role.qhs);
		reward.closeBut();
		ZhengXieContentInfo fights = Object.FindObjectOfType<ZhengXieContentInfo>();
		Assert.NotNull(fights);
		Assert.Equal(60, InfiniteBattleManager.currBattleCount);

		// The next wave (x3) is fought; back in the tower, its three buffs are offered for its souls.
		fights.Battle1();
		SkipBattle(EnterBattle()).onRightButton();
		ZhanDouLiInfo buffs = null;
		Assert.True(Run(() => (buffs = Object.FindObjectOfType<ZhanDouLiInfo>()) != null), "no buffs offered");
		Settle();
		Assert.Equal(61, Role("climber").tower["nowTower"].GetValue<int>());
		Assert.Equal("3", buffs.labText[0].text);

		// The hp buff wants 30 souls: nothing is sent. The attack buff takes the 3.
		buffs.addHp();
		Settle();
		Assert.Equal(0, Role("climber").tower["towerHp"].GetValue<int>());
		buffs.addAtt();
		Assert.True(Run(() => InfiniteBattleManager.att == 3), "the attack buff never came");
		Assert.Equal(0, InfiniteBattleManager.currBattleHoul);
		Assert.Equal(0, Role("climber").tower["towerSoul"].GetValue<int>());
	}

	#endregion

	#region Digging

	/// <summary>
	/// The dig screen (BtnType digger): the three hoes' dig buttons and counts, and its four find
	/// pop-ups.
	/// </summary>
	static GameObject BuildDigger()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Digger/prefab/Digger");
		DiggerPanelInfo dig = root.AddComponent<DiggerPanelInfo>();
		dig.labText = new UILabel2[10];
		for (int i = 0; i < dig.labText.Length; i++)
		{
			dig.labText[i] = Add<UILabel2>(Child(root, "Hoe" + i), "Count");
		}
		dig.objTemp = Children(root, "State", 12);
		foreach (int tip in new[] { 3, 7, 11 })
		{
			dig.objTemp[tip].AddComponent<UILabel>();
		}
		dig.msgPanel = new GameObject[4];
		dig.msgPanel[3] = Template("DigBoss");
		BossBattleInfo boss = dig.msgPanel[3].AddComponent<BossBattleInfo>();
		boss.name = Add<UILabel2>(dig.msgPanel[3], "Name");
		boss.labContent = Add<UILabel>(dig.msgPanel[3], "Content");
		return root;
	}

	[Fact]
	public void ADigWithTheCopperHoeAndItsMapMeetsItsBossAndTheSilverHoeWithoutItsMapFindsNothing()
	{
		MainUI main = Manor("digger", "Digger");
		Resources.Prefabs["GUI/Digger/prefab/Digger"] = BuildDigger();
		// On the world map, at building 2, the dig button.
		WorldShow world = EnterWorld(main);
		SelectBuilding(world, 1, "2");
		world.diggerBtn.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		DiggerPanelInfo dig = null;
		Assert.True(Run(() => (dig = Object.FindObjectOfType<DiggerPanelInfo>()) != null), "no dig screen");
		Settle();
		Assert.Equal("满足挖宝条件", dig.objTemp[3].GetComponent<UILabel>().text);
		Assert.Equal("缺少藏宝图", dig.objTemp[7].GetComponent<UILabel>().text);

		// The copper hoe and its map: both are used up, and the dig meets the tomb's keeper.
		dig.wbTong();
		BossBattleInfo boss = null;
		Assert.True(Run(() => (boss = Object.FindObjectOfType<BossBattleInfo>()) != null), "no encounter");
		Assert.Equal("Tomb keeper", boss.name.text);
		Assert.DoesNotContain(GameData.BBGoods, g => g.baseId == "2800011" || g.baseId == "4800201");
		Assert.Equal(0, Held("digger", "2800011") + Held("digger", "4800201"));
		Assert.Equal("0", dig.labText[3].text);
		// The dig refreshes the world map's name plates: building 2's keeps its title and loses
		// its dig mark, its last map spent.
		ShowNameUI plate = world.builds.worldBuild.Find(b => b.name == "2").GetComponentsInChildren<ShowNameUI>(true)[0];
		Assert.True(Run(() => !plate.diggerIcon.activeSelf), "the name plate never refreshed");
		Assert.Equal("build2", plate.nameString);

		// Fighting it: the keeper's fight, then back to the dig screen.
		boss.onBattle();
		BattleResultUI result = SkipBattle(EnterBattle());
		Assert.True(((BattleNormal)result.mContents[0]).mWinObj.activeSelf);
		result.onRightButton();
		Assert.True(Run(() => (dig = Object.FindObjectOfType<DiggerPanelInfo>()) != null), "the dig screen never came back");
		Settle();

		// The silver hoe without its map: the server refuses, the hoe is kept and nothing is found.
		dig.wbYin();
		Settle();
		Assert.Contains(GameData.BBGoods, g => g.baseId == "4800301");
		Assert.Equal(1, Held("digger", "4800301"));
		Assert.Null(Object.FindObjectOfType<BossBattleInfo>());
	}

	#endregion

	#region Rival halls

	/// <summary>
	/// What the scene TiGuan holds: TiGuanManager with its purse labels, the rivals' grid and the
	/// rival card template.
	/// </summary>
	static GameObject BuildHallsScene()
	{
		GameObject scene = Template("TiGuan");
		TiGuanManager halls = scene.AddComponent<TiGuanManager>();
		halls.labTxt = Many<UILabel2>(scene, "Text", 8);
		GameObject grid = Child(scene, "Rivals");
		grid.AddComponent<UIPanel>();
		grid.AddComponent<UIGrid>();
		GameObject card = Template("RivalCard");
		TGRoleItem item = card.AddComponent<TGRoleItem>();
		item.labTxt = Many<UILabel2>(card, "Text", 3);
		item.texture = Add<UITexture>(card, "Head");
		item.levelImg = Levels(card, "Level", 1)[0];
		halls.panel = new[] { grid, card };
		return scene;
	}

	[Fact]
	public void ARivalsHallIsRaidedItsOwnerSolicitedAndTheRaiderBecomesItsEnemy()
	{
		OtherPlayer("rival", "Rival");
		Manor("raider", "Raider");
		int energy = GameData.role.jl;
		NavLoading.NavToScene("TiGuan", false);
		Assert.True(Run(() => Application.loadedLevelName == "TiGuan"), "scene is " + Application.loadedLevelName);
		TiGuanManager halls = ((GameObject)Object.Instantiate(BuildHallsScene())).GetComponent<TiGuanManager>();
		TGRoleItem card = null;
		Assert.True(Run(() => (card = Object.FindObjectOfType<TGRoleItem>()) != null), "no rival listed");
		Assert.Equal("Rival", card.labTxt[0].text);

		// The raid: a fight against the rival's heroes, for energy; the rival now counts the raider an enemy.
		card.TiGuan();
		BattleResultUI result = SkipBattle(EnterBattle());
		Assert.Equal("role10010", portraits[0].aynascMainTexture[1]);
		Assert.Equal("role10011", portraits[1].aynascMainTexture[1]);
		Assert.Equal(energy - 2, GameData.role.jl);
		BattleKicks kicks = (BattleKicks)result.mContents[2];
		Assert.True(kicks.mWinObj.activeSelf);
		Assert.Equal("Rival玩家现在是自由身了，您可将其立即招入麾下！", kicks.mLabelInfo.text);
		Assert.Contains(Role("raider").id, Role("rival").enemies);

		// Soliciting the free rival: it joins at once, without a fight.
		Assert.True(result.mExtraButton.activeSelf);
		result.onExtraButton();
		BattleSolicit solicit = null;
		Assert.True(Run(() => Result() != null && (solicit = (BattleSolicit)Result().mContents[3]).gameObject.activeSelf), "no solicit result");
		Assert.Equal("Rival", solicit.mName.text);
		Assert.Equal(Role("raider").id, Role("rival").master);
		Assert.Equal(Role("rival").id, Assert.Single(Role("raider").retainers).id);
	}

	#endregion

	#region Retainers

	/// <summary>
	/// The retainers screen (BtnType menKe): the lord's card, three retainer places, their buttons
	/// and the purse labels.
	/// </summary>
	static GameObject BuildRetainers()
	{
		GameObject root = Resources.Load<GameObject>("GUI/MenKe/prefab/MenKe");
		MenKeManager screen = root.AddComponent<MenKeManager>();
		screen.labTxt = Many<UILabel2>(root, "Text", 11);
		screen.btnTemp = Children(root, "Button", 10);
		screen.menkePanel = Many<MenKeItem>(root, "Place", 4);
		foreach (MenKeItem place in screen.menkePanel)
		{
			place.manager = screen;
			place.panel = Children(place.gameObject, "Part", 7);
			place.labZG = Add<UILabel2>(place.gameObject, "Master");
			place.texture = Many<UITexture>(place.gameObject, "Head", 2);
			place.labMenke = Many<UILabel2>(place.gameObject, "Name", 2);
			place.labNotice = Many<UILabel2>(place.gameObject, "Notice", 2);
			place.labText = Many<UILabel2>(place.gameObject, "Text", 4);
			place.levelImg = Levels(place.gameObject, "Level", 2);
		}
		return root;
	}

	[Fact]
	public void ARetainerIsReapedOnceACooldownIsDismissedAndASecondPlaceBought()
	{
		// Before this start the lord won the servant as a retainer (a raid and a solicitation over the wire).
		OtherPlayer("servant", "Servant");
		OtherPlayer("lord", "Lord");
		string servant = Role("servant").id;
		Send("{\"c\":501003,\"id\":\"" + servant + "\"}");
		Send("{\"c\":501005,\"id\":\"" + servant + "\"}");
		MainUI main = Manor("lord", "Lord");
		Resources.Prefabs["GUI/MenKe/prefab/MenKe"] = BuildRetainers();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.menKe);
		MenKeManager screen = null;
		Assert.True(Run(() => (screen = Object.FindObjectOfType<MenKeManager>()) != null && screen.menkePanel[1].role != null), "no retainer shown");
		MenKeItem place = screen.menkePanel[1];
		Assert.Equal("Servant", place.labMenke[1].text);
		Assert.Equal(MenKeItemType.none, screen.menkePanel[2].type);

		// Gold reaped: once, then not again while its cooldown runs.
		place.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		int gold = GameData.role.gd;
		screen.Collect2();
		// 100 gold a level of the retainer.
		int reaped = 100 * (int)Role("servant").info["lv"];
		Assert.True(Run(() => GameData.role.gd == gold + reaped), "no gold reaped");
		Assert.Equal("1/3", place.labText[0].text);
		Assert.True(screen.btnTemp[6].activeSelf);
		screen.Collect2();
		Settle();
		Assert.Equal(gold + reaped, GameData.role.gd);
		Assert.Equal(1, Role("lord").retainers[0].reaps[2]);

		// Dismissed: the place is empty and the servant free.
		screen.GetOut();
		Assert.True(Run(() => screen.menkePanel[1].role == null), "the retainer stayed");
		Assert.Empty(Role("lord").retainers);
		Assert.Null(Role("servant").master);

		// A second place bought for yuanbao: it opens empty.
		int point = GameData.role.yb;
		screen.JieSuo();
		GamePayNoteUI prompt = Object.FindObjectOfType<GamePayNoteUI>();
		Assert.Equal("       你购买 购买门客位置 将消耗 100 个元宝\n是否继续？", prompt.mShowString.text);
		prompt.SendMessage("onSure", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => GameData.role.slaveCount == 2), "no second place");
		Assert.Equal(point - 100, GameData.role.yb);
		Assert.True(Run(() => screen.menkePanel[2].type == MenKeItemType.menke));
		Assert.Equal(2, Role("lord").slaveBox);
	}

	#endregion

	#region Duel

	/// <summary>A rival's card: name, level, power digits and six hero places.</summary>
	static DuelItem BuildDuelCard(GameObject parent, string name)
	{
		DuelItem card = Add<DuelItem>(parent, name);
		GameObject go = card.gameObject;
		card.labText = Many<UILabel>(go, "Text", 2);
		card.texture = Add<UITexture>(go, "Head");
		card.zdl = Many<UISprite>(go, "Power", 6);
		card.heroIcon = Many<UITexture>(go, "HeroIcon", 6);
		card.typeBg = Many<UISprite>(go, "HeroBg", 6);
		card.heroName = Many<UILabel>(go, "HeroName", 6);
		card.type = Children(go, "HeroType", 6);
		card.attType = Many<UISprite>(go, "AttType", 6);
		card.xkType = Many<UISprite>(go, "XkType", 6);
		card.xinxin = Many<UISprite>(go, "Star", 6);
		card.xinNum = Many<UILabel>(go, "StarNum", 6);
		card.leveImg = Levels(go, "HeroLevel", 6);
		return card;
	}

	/// <summary>
	/// The duel screen (BtnType duel): the streak, the tokens, the ranking chest's button, the
	/// rewards' list with its header and row templates, and the ranking with the role's own bracket
	/// and its row templates.
	/// </summary>
	static GameObject BuildDuel()
	{
		GameObject root = Resources.Load<GameObject>("GUI/Duel/prefab/Duel");
		DuelSystemInfo duel = root.AddComponent<DuelSystemInfo>();
		duel.panel = Children(root, "Panel", 5);
		duel.panel[0].SetActive(false);
		Add<UILabel2>(duel.panel[2], "name");
		Add<UILabel2>(duel.panel[3], "Text");
		Add<UILabel2>(duel.panel[3], "number");
		duel.tokenPanel = Children(root, "Token", 3);
		duel.labTxt = Add<UILabel2>(root, "Streak");
		duel.firstItem = Add<PaiHangInfo>(root, "First");
		duel.firstItem.roleIcon = Add<UITexture>(duel.firstItem.gameObject, "Icon");
		duel.firstItem.labText = Many<UILabel2>(duel.firstItem.gameObject, "Text", 8);
		duel.rankingItem = Children(root, "Ranking", 3);
		for (int i = 1; i < 3; i++)
		{
			PaiHangItem row = duel.rankingItem[i].AddComponent<PaiHangItem>();
			row.labText = Many<UILabel2>(row.gameObject, "Text", 4);
			row.sprite = Add<UISprite>(row.gameObject, "Badge");
		}
		duel.RewardText = Add<UISprite>(root, "RewardText");
		return root;
	}

	/// <summary>
	/// The rivals' screen (BtnType duelSelect): three rival cards, the morale bar and the duel
	/// button.
	/// </summary>
	static GameObject BuildDuelSelect()
	{
		GameObject root = Resources.Load<GameObject>("GUI/DuelSelect/prefab/DuelSelect");
		DuelManager select = root.AddComponent<DuelManager>();
		select.duelItems = new[] { BuildDuelCard(root, "Rival0"), BuildDuelCard(root, "Rival1"), BuildDuelCard(root, "Rival2") };
		select.sprite = Many<UISprite>(root, "Sprite", 4);
		select.labCount = Add<UILabel>(root, "Count");
		select.labNumber = Add<UILabel>(root, "Price");
		select.objTemp = Children(root, "Part", 6);
		select.icoTemp = Add<UISprite>(root, "PriceIcon");
		select.duelBtnTitle = Add<UISprite>(root, "DuelTitle");
		return root;
	}

	/// <summary>The duel result pop-up the manor shows (GUI/MainUI/Panel(决斗结果)).</summary>
	static GameObject BuildDuelResult()
	{
		GameObject root = Resources.Load<GameObject>("GUI/MainUI/Panel(决斗结果)");
		DuelResult result = root.AddComponent<DuelResult>();
		result.duelItem = BuildDuelCard(root, "Rival");
		result.sprite = Many<UISprite>(root, "Streak", 4);
		result.labText = Add<UILabel>(root, "Text");
		result.panel = Children(root, "Panel", 4);
		return root;
	}

	[Fact]
	public void ADuelIsFoughtItsResultShownAndEachRewardClaimedOnce()
	{
		OtherPlayer("duelist1", "Duelist1");
		OtherPlayer("duelist2", "Duelist2");
		OtherPlayer("duelist3", "Duelist3");
		// Before this start Duelist1 won a duel against Duelist2 (over the wire): it leads the ranking.
		Send("{\"c\":100001,\"accountId\":\"duelist1\"}");
		Send("{\"c\":702003,\"roleId\":\"" + Role("duelist2").id + "\"}");
		Assert.Equal(10, Role("duelist1").duel["nowScore"].GetValue<int>());
		MainUI main = Manor("challenger", "Challenger");
		Resources.Prefabs["GUI/Duel/prefab/Duel"] = BuildDuel();
		Resources.Prefabs["GUI/DuelSelect/prefab/DuelSelect"] = BuildDuelSelect();
		Resources.Prefabs["GUI/MainUI/Panel(决斗结果)"] = BuildDuelResult();
		PressBuildingsButton(BuildManor(main), BuildingType.JuXianZhuang, BtnType.duel);
		DuelSystemInfo duel = null;
		Assert.True(Run(() => (duel = Object.FindObjectOfType<DuelSystemInfo>()) != null), "no duel screen");
		Settle();

		// The rewards of FightingWinReward by streak and by place, each row with its notes; the
		// ranking by the roles' duels, the challenger fourth.
		string[] rewards = duel.panel[1].GetComponentsInChildren<UILabel2>().Select(label => label.text).ToArray();
		Assert.Contains("连胜次数：3", rewards);
		Assert.Contains("0-30级排名奖励：", rewards);
		Assert.Contains("排名：4以下", rewards);
		Transform threeWins = duel.panel[1].GetComponentsInChildren<UILabel2>().First(label => label.text == "连胜次数：3").transform.parent;
		Assert.Equal("3 wins in a row", threeWins.FindChild("Text").GetComponent<UILabel2>().text);
		Assert.Equal(new[] { "Duelist1", "Duelist2", "Duelist3", "Challenger" }, duel.panel[4].GetComponentsInChildren<PaiHangItem>().Select(row => row.labText[1].text));
		Assert.Equal("Duelist1", duel.firstItem.labText[0].text);
		Assert.Equal("10", duel.firstItem.labText[2].text);
		Assert.Equal("4", duel.firstItem.labText[5].text);

		// The ranking chest pays the row of the fourth place: claimed once; pressed again, it only
		// shows the rewards.
		int gold = GameData.role.gd, stone = GameData.role.qhs;
		duel.ShowAwardPanel();
		Assert.True(Run(() => GameData.role.gd == gold + 400), "no ranking chest");
		Assert.Equal(stone + 10, GameData.role.qhs);
		Assert.Equal("NewUI_v001_hd_ck", duel.RewardText.spriteName);
		duel.ShowAwardPanel();
		Assert.True(duel.panel[0].activeSelf);
		Assert.False(Role("challenger").rankChest);

		// The rivals, a point of morale for 1000 gold, the duel.
		duel.StartDuel();
		DuelManager select = null;
		Assert.True(Run(() => (select = Object.FindObjectOfType<DuelManager>()) != null), "no rivals");
		Settle();
		Assert.Equal("Duelist1", select.duelItems[0].labText[0].text);
		gold = GameData.role.gd;
		select.DuelDefault();
		Assert.True(Run(() => GameData.role.mo == 1), "no morale");
		Assert.Equal(gold - 1000, GameData.role.gd);
		Assert.Equal("10", select.labNumber.text);
		select.Duel();
		BattleResultUI result = SkipBattle(EnterBattle());
		Assert.True(((BattleJianShi)result.mContents[4]).panel[1].activeSelf);
		Assert.Equal(1, Role("challenger").duel["winTimes"].GetValue<int>());

		// The right button claims the duel's reward and goes back to the manor, which shows the result.
		gold = GameData.role.gd;
		result.onRightButton();
		Assert.True(Run(() => Application.loadedLevelName == "shanZhuang"), "scene is " + Application.loadedLevelName);
		BuildMainUI();
		Assert.True(Run(() => DuelResult.duelResult != null), "no duel result");
		Assert.True(DuelResult.duelResult.panel[1].activeSelf);
		Assert.True(Run(() => GameData.role.gd == gold + 200), "the duel's reward never came");
		Assert.Equal(1, Held("challenger", "2800003"));

		// Claimed again from the result: refused, nothing more.
		DuelResult.duelResult.GetReward();
		Settle();
		Assert.Equal(gold + 200, GameData.role.gd);
		Assert.Equal(gold + 200, Role("challenger").info["gd"].GetValue<int>());
	}

	#endregion
}
