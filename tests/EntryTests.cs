/*
 * Drives the game from a fresh account to its first steps: role creation in xuanren, SDK quit,
 * lost sessions, busy server and logins elsewhere, the settings panel, and a new role's first
 * story and guide. Each test registers hand-built prefabs in Resources.Prefabs before the game
 * code loads them, then steps the game through messages and the helpers inherited from GameStart.
 * Dispose undoes the global hooks a test may set, so the next test starts clean.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// From the start: creating a role in xuanren, staying connected, the game
/// settings, and a new role's first guide and story.
/// </summary>
public class EntryTests : GameStart
{
	/// <summary>
	/// Every line the game logs while WatchLog is active; tests clear it just before a step so that
	/// only that step's lines are checked.
	/// </summary>
	readonly List<string> logged = new List<string>();

	/// <summary>
	/// Resets the log callback, the held Escape key and the reply probe before the base teardown,
	/// since all three are global and would leak into the next test.
	/// </summary>
	public override void Dispose()
	{
		Application.RegisterLogCallback(null);
		Input.HoldKey(KeyCode.Escape, false);
		LoadDataBase.profilerPanel = null;
		base.Dispose();
	}

	/// <summary>From here on every line the game logs is kept.</summary>
	void WatchLog()
	{
		// Lines are added under a lock so that logging from more than one thread at a time cannot
		// corrupt the list.
		Application.RegisterLogCallback((text, trace, type) =>
		{
			lock (logged)
			{
				logged.Add(text);
			}
		});
	}

	[Fact]
	public void ANewAccountCreatesARoleInXuanrenAndReachesTheFirstGate()
	{
		// The role "Taken" exists before this account logs in, so that the duplicate-name branch
		// can be reached below.
		MakeRole("elder", "Taken");
		LoginAndReach("fresh", "xuanren");
		WatchLog();
		// Both prefabs are registered before BuildXuanren, because the scene activates at its end
		// and may load them straight away.
		Resources.Prefabs["GUI/WarData/prefab/uiRoot"] = BuildWarUI();
		Resources.Prefabs["GUI/PopPanel/prefab/MessageBox"] = BuildMessageBox();
		CreatePlayer player = BuildXuanren();
		CreateRole role = player.mObjects[3].GetComponent<CreateRole>();

		// The intro fight: its data comes from the table demoBattle (an earlier start's fight is gone).
		BattleManager.sResultData = null;
		// The result was cleared just before, so this can only pass on a result produced by this
		// start.
		Assert.True(Run(() => BattleManager.sResultData != null));
		Assert.Equal(1, ((BattleResultNormalData)BattleManager.sResultData).rs);
		Assert.Equal(3, ((BattleResultNormalData)BattleManager.sResultData).score);
		// Three steps go through the question panel, after which the hero-choice panel
		// (mObjects[1]) is shown; RequireReceiver makes a missing handler an error rather than a
		// silent no-op.
		for (int i = 0; i < 3; i++)
		{
			player.SendMessage("nextStep", SendMessageOptions.RequireReceiver);
		}
		Assert.True(player.mObjects[1].activeSelf);
		// The fight ends as BattleManager.GameOver ends a scripted fight (battle type 3): the stage
		// heroes come back.
		Assert.False(player.mMeshs.activeSelf);
		// After the intro fight the stage heroes are hidden until startSelectHero brings them
		// back, and the fight's screen reference is gone.
		player.startSelectHero();
		Assert.True(Run(() => player.mMeshs.activeSelf));
		Assert.True(player.warUI == null);

		// Clicking hero 0 opens the detail panel, returnChooseHero goes back, and clicking hero 1
		// shows its own name sprite, so the detail panel follows the clicked index.
		GameObject[] stage = { player.mMeshs.transform.GetChild(0).gameObject, player.mMeshs.transform.GetChild(1).gameObject };
		stage[0].SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => player.mObjects[2].activeSelf));
		player.SendMessage("returnChooseHero", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => player.mObjects[1].activeSelf));
		stage[1].SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => player.mObjects[2].activeSelf));
		Assert.Equal("mz1", player.mHeroName.spriteName);
		player.SendMessage("enterGame", SendMessageOptions.RequireReceiver);
		Settle();
		// Entering the game fills in a name, so the field is not empty.
		Assert.NotEqual("", role.mInput.text);
		logged.Clear();
		// A blank name must be stopped on the client: no line mentioning the request 100005 may
		// appear in the log.
		role.mInput.text = " ";
		role.CreatName();
		Settle();
		Assert.DoesNotContain(logged, line => line.Contains("100005"));

		// The taken name brings up the message box and leaves the account with no role on the
		// server.
		role.mInput.text = "Taken";
		role.CreatName();
		Assert.True(Run(() => Object.FindObjectOfType<sysMessageBox>() != null));
		Assert.Equal("对不起,您输入的名字已存在,请重新输入一个名字哟!", Object.FindObjectOfType<sysMessageBox>().mShowLabel.text);
		Assert.Null(server.Commands.RoleOf("fresh"));

		// A free name creates the role with hero index 1, the second stage hero clicked above, and
		// loads gate1.
		role.mInput.text = "Newcomer";
		role.CreatName();
		Assert.True(Run(() => Application.loadedLevelName == "gate1"), "scene is " + Application.loadedLevelName);
		Assert.Equal("Newcomer", server.Commands.RoleOf("fresh").name);
		Assert.Equal(1, server.Commands.RoleOf("fresh").heroIndex);
		Assert.True(Run(() => GameData.role != null && GameData.role.name == "Newcomer"));
	}

	[Fact]
	public void EscapeQuitsThroughTheSdkAndALostSessionLogsInAgainUntilAnUpdateNoticeLeadsBackToLogin1()
	{
		// The scene also needs an SZBuilding, given no upgrade data, alongside the manor.
		EnterManor("keeper", "Kee");
		new GameObject("SZBuilding").AddComponent<SZBuilding>().szUpDatas = new SZUpData[0];
		Resources.Prefabs["GUI/PopPanel/prefab/GlobalBigPopWin"] = BuildBigPopWin("GUI/PopPanel/prefab/GlobalBigPopWin");
		Resources.Prefabs["GUI/tools/UpdatePopWin"] = BuildBigPopWin("GUI/tools/UpdatePopWin");
		List<string> sdkCalls = new List<string>();
		// Every call the game makes to the platform service class is recorded instead of reaching
		// Java.
		AndroidJavaObject.RegisterNative(PlatformSDK.PlatformService.ClassName, (method, args) => { sdkCalls.Add(method); return null; });

		// Escape is held across exactly one frame, so the quit popup opens once.
		Input.HoldKey(KeyCode.Escape, true);
		EngineLoop.Frame();
		Input.HoldKey(KeyCode.Escape, false);
		Assert.Equal("Quit the game?", GlobalBigPopWinManager.manager.labText.text);
		GlobalBigPopWinManager.manager.Click_YES();
		Assert.Equal(new[] { "exit" }, sdkCalls);

		// The stand-in loses its sessions: the next request is answered rs -99, the client logs in
		// again and sends it once more.
		server.Commands.DropSessions();
		// The new version announced here is what the chat poll later reports as an update notice.
		server.Commands.AnnounceVersion("1.1");
		ReplyProbe probe = new GameObject("probe").AddComponent<ReplyProbe>();
		// The probe, set as profilerPanel, receives each reply the game hands on, so the relogin
		// can be observed.
		LoadDataBase.profilerPanel = probe;
		EEJson request = EEJsonCreator.createJson();
		request.setValue("c", 200001);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(request));
		Assert.True(Run(() => probe.replies.Contains(200002)));
		Settle();
		// Exactly one login reply (100002) comes before the resent request's reply (200002); other
		// codes are filtered out.
		Assert.Equal(new[] { 100002, 200002 }, probe.replies.FindAll(c => c == 100002 || c == 200002));
		// The login sent after the lost session is marked as a reconnect.
		Assert.True(HTTPNano.loginJson.getBool("reconnect"));

		// The chat poll likewise logs in to the chat (600005) and polls again; its update notice opens.
		MsgRoot.root.Polling();
		Assert.True(Run(() => GlobalBigPopWinManager.manager != null));
		Assert.Equal("A new version is out, please log in again", GlobalBigPopWinManager.manager.labText.text);
		GlobalBigPopWinManager.manager.Click_YES();
		// Accepting the notice returns to Login1 and the server records that the role has seen
		// version 1.1.
		Assert.True(Run(() => Application.loadedLevelName == "Login1"));
		Assert.Equal("1.1", server.Commands.RoleOf("keeper").noticedVersion);
	}

	[Fact]
	public void ABusyServerOrALoginElsewhereSendsThePlayerBackToLogin1WhoseLoginReachesTheManorAgain()
	{
		EnterManor("rover", "Rov");

		// The server gets busy: the session's next request answers rs -602, and OK leads back to Login1.
		server.Commands.SetBusy(true);
		// While busy, the next request of the session is answered rs -602.
		Request(200001);
		PressOk("The server is busy, please log in again");
		Assert.True(Run(() => Application.loadedLevelName == "Login1"));
		// While it stays busy, the login there is refused (rs -600) with the same message.
		LoginAndReach("rover", "Login1");
		// The login scene shows its refusal through this panel, so it is registered before PressOk
		// looks for it.
		Resources.Prefabs["GUI/PopPanel/prefab/MsgPanel1"] = BuildMessagePanel();
		PressOk("The server is busy, please log in again");
		server.Commands.SetBusy(false);
		// The login button takes a press again two seconds after the last one.
		float again = Time.time + 2f;
		Assert.True(Run(() => Time.time >= again));
		LoginToManor("rover");
		Assert.Equal("Rov", GameData.role.name);

		// The account logs in on another device; after the server lost its sessions, this client's
		// reconnect with its own sid fails (rs -1007), and OK leads back to Login1 and into the manor.
		Send("{\"c\":100001,\"accountId\":\"rover\",\"sid\":\"sid-elsewhere\"}");
		server.Commands.DropSessions();
		Request(200001);
		PressOk("Login failed, please log in again");
		Assert.True(Run(() => Application.loadedLevelName == "Login1"));
		LoginToManor("rover");
		Assert.Equal("Rov", GameData.role.name);
		// After three logins the duel ranking of the role's bracket lists it once.
		Assert.Single(DuelSystemInfo.Ranking[DuelSystemInfo.type], row => row.name == "Rov");
	}

	/// <summary>Sends a game request with code c.</summary>
	static void Request(int c)
	{
		// Sends a bare request with only its code; the reply goes through the normal handling, so
		// errors show up as the game's own popups.
		EEJson request = EEJsonCreator.createJson();
		request.setValue("c", c);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(request));
	}

	/// <summary>Waits for the common message showing text and presses its OK.</summary>
	static void PressOk(string text)
	{
		Assert.True(Run(() => GameData.MsgPanel != null), "no message");
		// The label shows the text after four leading spaces.
		Assert.Equal("    " + text, GameData.MsgPanel.GetComponentInChildren<GlobalPopWinManager>().labText.text);
		GameData.MsgPanel.GetComponent<MsgPanelManager>().Close();
	}

	[Fact]
	public void SettingsTurnThePayNoteOffAndSetTheQuality()
	{
		// The quality level is kept here and set back at the end, so later tests see the level
		// they started with.
		MainUI main = EnterManor("tuner", "Tun");
		Resources.Prefabs["GUI/PopPanel/prefab/panelSettings"] = BuildSettings();
		int quality = QualitySettings.GetQualityLevel();

		main.SendMessage("openSettingPanel", SendMessageOptions.RequireReceiver);
		GameSettingUI ui = Object.FindObjectOfType<GameSettingUI>();
		// Checkbox 2 is the pay note, on by default.
		Assert.True(ui.mCheckBoxSprite[2].enabled);
		// Turning the pay note off stores 0 under isNeedPayNote, and the low quality setting picks
		// Fastest and checks only the first quality sprite.
		ui.SendMessage("setPayNote", SendMessageOptions.RequireReceiver);
		ui.SendMessage("setQualatyLow", SendMessageOptions.RequireReceiver);
		Assert.False(ui.mCheckBoxSprite[2].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("isNeedPayNote", 1));
		Assert.Equal((int)QualityLevel.Fastest, QualitySettings.GetQualityLevel());
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(ui.mCheckQualityLevelSprite, sprite => sprite.enabled));
		bool confirmed = false;
		// With the note off, opening it calls the confirm callback at once.
		GamePayNoteSystem.getInstance().open((sender, e) => confirmed = true, "gift", "10");
		Assert.True(confirmed);

		// A second toggle turns the note back on, and onClose removes the panel.
		ui.SendMessage("setPayNote", SendMessageOptions.RequireReceiver);
		ui.SendMessage("onClose", SendMessageOptions.RequireReceiver);
		GameSettingSystem.getInstance().setGameQuality(quality);
		Settle();
		Assert.Null(Object.FindObjectOfType<GameSettingUI>());
		Assert.Equal(1, PlayerPrefs.GetInt("isNeedPayNote", 0));
	}

	static GameObject BuildSettings()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/panelSettings");
		GameSettingUI ui = root.AddComponent<GameSettingUI>();
		// Four checkboxes and three quality sprites are made; the tests use index 2 and all three
		// quality entries.
		ui.mCheckBoxSprite = Many<UISprite>(root, "Check", 4);
		ui.mCheckQualityLevelSprite = Many<UISprite>(root, "Quality", 3);
		return root;
	}

	[Fact]
	public void ANewRoleSeesItsFirstStoryAndGuideStepInTheWorldAndBothAdvanceAndClose()
	{
		MainUI main = EnterManor("novice", "Nov");
		// A new role starts on guide item 5, step 1, and on story item 4501.
		Assert.Equal("5,1", GameData.currIdtItem.id + "," + GameData.currIdtItem.stepId);
		Assert.Equal(4501, GameData.currPlotItem.id);

		main.SendMessage("ToWrold", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => Application.loadedLevelName == "shijie"));
		GameObject world = new GameObject("WrolMainUI");
		// The world UI is built inactive so that NewBox and its sprite exist before its Awake
		// runs, which Unity delays until the object is activated.
		world.SetActive(false);
		WrolMainUI worldUI = world.AddComponent<WrolMainUI>();
		worldUI.NewBox = Child(world, "NewBox");
		Child(worldUI.NewBox, "newText").AddComponent<UISprite>();
		world.SetActive(true);
		Assert.True(Run(() => GameData.PlotPanel != null && GameData.IdtPanel != null));

		JueQingMang story = GameData.PlotPanel.GetComponent<JueQingMang>();
		Assert.Equal("Nov, the roads are no longer safe. The world needs a new master.", story.leftLabel.text);
		// The story has two lines; the second click ends it, clearing both the current story item
		// and its panel.
		story.Onclick1();
		Assert.Equal("Then I ride out and make a name for myself.", story.rightLabel.text);
		story.Onclick1();
		Assert.Null(GameData.currPlotItem);
		Assert.Null(GameData.PlotPanel);

		IdtManager guide = GameData.IdtPanel.GetComponent<IdtManager>();
		Assert.Equal("This is the world. Your manor waits for you: head back to it.", guide.labText[0].text);
		// The guide's first step in the world sends the player back to the manor, where the main
		// UI has to be built again for the next step.
		guide.NextStep();
		Assert.True(Run(() => Application.loadedLevelName == "shanZhuang"));
		main = BuildMainUI();
		Assert.True(Run(() => GameData.IdtPanel != null));
		guide = GameData.IdtPanel.GetComponent<IdtManager>();
		Assert.Equal("Build up your manor, then ride out into the world.", guide.labText[0].text);
		// With no guide item left, the next step closes the guide and the server marks the role as
		// entered.
		Assert.Null(GameData.currIdtItem);
		guide.NextStep();
		Settle();
		Assert.Null(GameData.IdtPanel);
		Assert.Null(Object.FindObjectOfType<IdtManager>());
		Assert.True(server.Commands.RoleOf("novice").entered);
	}

	/// <summary>A screen that counts the replies the game hands it, by reply code.</summary>
	class ReplyProbe : ManagerBase
	{
		public readonly List<int> replies = new List<int>();

		public override void UpDataPanel(DataBase data)
		{
			replies.Add(data.C);
		}
	}

	/// <summary>
	/// Both the global and the update popups are built the same way: one label child read as
	/// labText.
	/// </summary>
	static GameObject BuildBigPopWin(string path)
	{
		GameObject root = Resources.Load<GameObject>(path);
		root.AddComponent<GlobalBigPopWinManager>().labText = Child(root, "Label").AddComponent<UILabel>();
		return root;
	}

	/// <summary>
	/// The scene xuanren: the camera rig, the question, hero, detail and name panels, the three
	/// stage heroes and the intro fight loaded by a PrefabLoad.
	/// </summary>
	static CreatePlayer BuildXuanren()
	{
		// The camera is tagged MainCamera so that Camera.main finds it under the rig.
		GameObject rig = new GameObject("CameraRig");
		GameObject camera = Child(Child(rig, "Holder"), "MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject go = new GameObject("CreatePlayer");
		// The object stays inactive while every field is set, so that CreatePlayer's startup sees
		// them all; only Panel0, the questions, is shown at first.
		go.SetActive(false);
		CreatePlayer player = go.AddComponent<CreatePlayer>();
		player.mObjects = new GameObject[4];
		for (int i = 0; i < player.mObjects.Length; i++)
		{
			player.mObjects[i] = Child(go, "Panel" + i);
			player.mObjects[i].SetActive(i == 0);
		}
		GameObject questions = player.mObjects[0];
		player.mLeftTexture = Tweened(questions, "Left");
		player.mRightTexture = Tweened(questions, "Right");
		player.mLeftText = Child(questions, "LeftText").AddComponent<UISprite>();
		player.mRightText = Child(questions, "RightText").AddComponent<UISprite>();
		player.mTitleTexture = Child(questions, "Title").AddComponent<UISprite>();
		player.mPrevBtn = Child(questions, "Prev");
		player.mNextBtn = Child(questions, "Next");

		GameObject detail = player.mObjects[2];
		player.mHeroName = Child(detail, "Name").AddComponent<UISprite>();
		player.mHeroAttackType = Child(detail, "AttackType").AddComponent<UISprite>();
		player.mHeroInfo = Child(detail, "Info").AddComponent<UILabel2>();
		player.mSkill_normal_Name = Child(detail, "NormalName").AddComponent<UILabel2>();
		player.mSkill_normal_Info = Child(detail, "NormalInfo").AddComponent<UILabel2>();
		player.mSkill_normal_Icon = Child(detail, "NormalIcon").AddComponent<UITexture>();
		player.mSkill_Anger_Name = Child(detail, "AngerName").AddComponent<UILabel2>();
		player.mSkill_Anger_Info = Child(detail, "AngerInfo").AddComponent<UILabel2>();
		player.mSkill_Anger_Icon = Child(detail, "AngerIcon").AddComponent<UITexture>();
		player.mMaskObj = Child(go, "Mask");
		player.mHeroCameraPos = new Transform[3];
		player.mMeshs = Child(go, "Meshs");
		// Each stage hero gets a click handler with its own index, a camera position, and a model
		// with an Animation.
		for (int i = 0; i < 3; i++)
		{
			player.mHeroCameraPos[i] = Child(go, "CameraPos" + i).transform;
			GameObject hero = Child(player.mMeshs, "Hero" + i);
			hero.AddComponent<CreatePlayerClick>().index = i;
			Child(hero, "Model").AddComponent<Animation>();
		}

		GameObject naming = player.mObjects[3];
		CreateRole role = naming.AddComponent<CreateRole>();
		role.mInput = Child(naming, "Name").AddComponent<UIInput>();
		role.mRoleImg = Child(naming, "Portrait").AddComponent<UITexture>();
		role.mRoleImg.gameObject.AddComponent<Animation>();
		// Eight head boxes, each with its own image.
		for (int i = 0; i < 8; i++)
		{
			Child(naming, "Head" + i).AddComponent<HeadResBox>().mHeadImg = Child(naming, "HeadImg" + i).AddComponent<UITexture>();
		}

		// The intro fight's screen is set to load the prefab registered under testPrefabName and
		// report to onWarUILoadOK on the player object.
		PrefabLoad war = Child(go, "WarUI").AddComponent<PrefabLoad>();
		war.prefabResPath = "WXQY/assets/ui/WarData.ui";
		war.prefabName = "uiRoot";
		war.isTest = true;
		war.testPrefabName = "GUI/WarData/prefab/uiRoot";
		war.reciver = go;
		war.functionName = "onWarUILoadOK";
		// The test later expects this reference to be cleared once the fight is over.
		player.warUI = war.gameObject;
		go.SetActive(true);
		return player;
	}

	/// <summary>
	/// A texture with alpha and scale tweens, used for the left and right question images.
	/// </summary>
	static UITexture Tweened(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<TweenAlphaAll>();
		go.AddComponent<TweenScale>();
		return go.AddComponent<UITexture>();
	}

	/// <summary>The intro fight's screen: its camera under the fight's rig.</summary>
	static GameObject BuildWarUI()
	{
		// The fight's camera sits under WarCamera in the loaded prefab.
		GameObject root = Resources.Load<GameObject>("GUI/WarData/prefab/uiRoot");
		Child(Child(root, "WarCamera"), "Camera").AddComponent<Camera>();
		return root;
	}

	static GameObject BuildMessageBox()
	{
		// The box shown for a taken name: its OK and Cancel buttons and the label the test reads.
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/MessageBox");
		sysMessageBox box = root.AddComponent<sysMessageBox>();
		box.mBtnOK = Child(root, "OK");
		box.mBtnCannel = Child(root, "Cancel");
		box.mShowLabel = Child(root, "Label").AddComponent<UILabel2>();
		return root;
	}
}
