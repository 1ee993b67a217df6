using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the player runs it, in process, against the game-server stand-in: Login1 and the
/// MsgRoot prefab built, SDK login, the login press, 100001 and the scene its reply leads to. A job's
/// test derives from it, enters the manor and builds its screen's objects as the prefab holds them.
/// </summary>
public class GameStart : IDisposable
{
	protected readonly GameServerHost server = new GameServerHost();

	public GameStart()
	{
		server.Start(0, Path.Combine(TablesFolder(), "Data"));
		// A new process: the start scene instantiates MsgRoot once per process.
		typeof(preLoadMsgRootAndNano).GetField("isLoadMsgRoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		EngineLoop.Reset();
		UnityEngine.Debug.Exceptions.Clear();
		PlayerPrefs.DeleteAll();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("login").FullName;
		ServerData.sServerList.Clear();
		ServerData.sCurServerData = null;
		ServerData.sInitFlag = false;
		LaucherUI.mUpdateLogin = false;
		// A singleton of the game: left open by an earlier start, it would build no top bar in the manor.
		RoleItemSystem.getInstance().close(true);
		// A panel an earlier start asked to open once back in the manor.
		ToolManager.CallBackOpenPanel = null;
		// The loading chain adds the treasure table to these once per process and throws on a repeat.
		DiggerTempInfo.dicList.Clear();
		DiggerTempInfo.list.Clear();
	}

	/// <summary>Fails the test when the game logged an exception while it ran.</summary>
	public virtual void Dispose()
	{
		EngineLoop.Reset();
		server.Stop();
		Assert.Empty(UnityEngine.Debug.Exceptions);
	}

	protected static string TablesFolder()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources", "Data")))
		{
			dir = dir.Parent;
		}
		return Path.Combine(dir.FullName, "src", "Resources");
	}

	/// <summary>Starts the game for account, presses login once it is enabled, and runs until the scene is reached.</summary>
	protected void LoginAndReach(string account, string scene)
	{
		PlayerSettings settings = new PlayerSettings { serverUrl = server.BaseUrl, resourcesFolder = TablesFolder(), account = account, sid = "sid-" + account, channel = 3 };
		// Login1 is built on each load of the scene; a login refused there is pressed again on it.
		LaucherUI laucherUI = UnityEngine.Object.FindObjectOfType<LaucherUI>() ?? Login1.Build(settings);
		// A new role's guide and story may start on any reply.
		Resources.Prefabs["GUI/GuanKaGuoChang/prefab/uiRoot"] = BuildStoryPanel();
		Resources.Prefabs["GUI/PopPanel/prefab/IdtPanel"] = BuildGuidePanel();
		Assert.True(Run(() => laucherUI.mLoginMessage.enabled), "login button never enabled");
		laucherUI.mLoginMessage.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => Application.loadedLevelName == scene), "scene is " + Application.loadedLevelName);
	}

	/// <summary>Sends a message to the game's URL as another client would (a role made over the wire).</summary>
	protected void Send(string message)
	{
		using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
		{
			http.PostAsync(server.BaseUrl + GameServerHost.GamePath, new StringContent("message=" + message)).Result.EnsureSuccessStatusCode();
		}
	}

	/// <summary>Makes account a role named name over the wire (it is then the account that logged in last).</summary>
	protected void MakeRole(string account, string name)
	{
		Send("{\"c\":100001,\"accountId\":\"" + account + "\"}");
		Send("{\"c\":100005,\"select\":\"2,0\",\"name\":\"" + name + "\",\"resName\":\"10010\"}");
	}

	/// <summary>The role of account as the server stand-in keeps it.</summary>
	protected GameCommands.RoleInfo Role(string account)
	{
		return server.Commands.RoleOf(account);
	}

	/// <summary>
	/// Makes account a role named name over the wire and plays its hidden first gate (111001), as the
	/// game leads a new role through it, then starts the game into the manor.
	/// </summary>
	protected MainUI EnterManor(string account, string name)
	{
		MakeRole(account, name);
		Send("{\"c\":700003,\"actId\":111001}");
		Send("{\"c\":700005,\"gateId\":111001}");
		return LoginToManor(account);
	}

	/// <summary>
	/// Starts the game (Login1 built, as on each load of the scene) for account into the manor, with
	/// the scene's MainUI and the common pop-ups of PopPanel.
	/// </summary>
	protected MainUI LoginToManor(string account)
	{
		LoginAndReach(account, "shanZhuang");
		Resources.Prefabs["GUI/RoleItemTop/prefab/MainUI_LeftTop"] = BuildRoleBar();
		Resources.Prefabs["GUI/announcement/prefab/announcement"] = BuildAnnouncement();
		Resources.Prefabs["GUI/PopPanel/prefab/MsgPanel1"] = BuildMessagePanel();
		Resources.Prefabs["GUI/PopPanel/prefab/popWinNotePay"] = BuildPayNote();
		Resources.Prefabs["GUI/PopPanel/prefab/ChongZhiPoint"] = BuildRechargePopup();
		Resources.Prefabs["GUI/PopPanel/prefab/GlobalSmallTopWin"] = BuildNotices();
		MainUI main = BuildMainUI();
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<RoleItemUI>() != null && UnityEngine.Object.FindObjectOfType<NavLoading>() == null), "the manor never settled");
		Settle();
		return main;
	}

	/// <summary>The manor scene's MainUI; the scene's object wakes with its fields set.</summary>
	protected static MainUI BuildMainUI()
	{
		GameObject go = new GameObject("MainUI");
		go.SetActive(false);
		MainUI main = go.AddComponent<MainUI>();
		main.NewBox = Child(go, "NewBox");
		Child(main.NewBox, "newText").AddComponent<UISprite>();
		main.giftNewBox = Child(go, "giftNewBox");
		main.emailNote = Child(go, "emailNote");
		main.MainUIBtns = Child(go, "MainUIBtns");
		main.mianUI = Child(go, "mianUI");
		// The manor's buildings are scene art, not built here.
		main.szUpDatas = new SZUpData[0];
		go.SetActive(true);
		return main;
	}

	/// <summary>The top role bar: name, stamina, energy, exp and the four purses.</summary>
	static GameObject BuildRoleBar()
	{
		GameObject root = Resources.Load<GameObject>("GUI/RoleItemTop/prefab/MainUI_LeftTop");
		RoleItemUI ui = root.AddComponent<RoleItemUI>();
		ui.icon = Child(root, "icon").AddComponent<UITexture>();
		ui.pmgressBar = new UISprite[3];
		ui.vipSprite = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			ui.pmgressBar[i] = Child(root, "bar" + i).AddComponent<UISprite>();
			ui.vipSprite[i] = Child(root, "vip" + i).AddComponent<UISprite>();
		}
		ui.butSprite = Child(root, "but").AddComponent<UISprite>();
		ui.labText = Many<UILabel>(root, "lab", 8);
		ui.levelImg = Child(root, "level").AddComponent<LevelImgManager>();
		ui.levelImg.LvImg = new UISprite[] { Child(root, "lv0").AddComponent<UISprite>(), Child(root, "lv1").AddComponent<UISprite>(), Child(root, "lv2").AddComponent<UISprite>() };
		ui.mPPBtn = Child(root, "pp");
		return root;
	}

	/// <summary>The story panel (a new role's first story shows in the world): the two speakers with their fly-in clips, names, lines and portraits.</summary>
	static GameObject BuildStoryPanel()
	{
		GameObject root = Resources.Load<GameObject>("GUI/GuanKaGuoChang/prefab/uiRoot");
		JueQingMang story = root.AddComponent<JueQingMang>();
		story.left = Speaker(root, "Left");
		story.right = Speaker(root, "Right");
		story.leftLabel = Child(root, "LeftLabel").AddComponent<UILabel>();
		story.rightLabel = Child(root, "RightLabel").AddComponent<UILabel>();
		story.leftNpcName = Child(root, "LeftName").AddComponent<UILabel>();
		story.rightNpcName = Child(root, "RightName").AddComponent<UILabel>();
		story.leftTexture = Child(root, "LeftTexture").AddComponent<UITexture>();
		story.rightTextrue = Child(root, "RightTexture").AddComponent<UITexture>();
		return root;
	}

	static FlyUI Speaker(GameObject root, string name)
	{
		GameObject go = Child(root, name);
		go.AddComponent<Animation>();
		go.SetActive(false);
		return go.AddComponent<FlyUI>();
	}

	/// <summary>The guide overlay: its text, the hint box, the arrow and the dimming panels.</summary>
	static GameObject BuildGuidePanel()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/IdtPanel");
		IdtManager guide = root.AddComponent<IdtManager>();
		guide.labText = new[] { Child(root, "Text").AddComponent<UILabel>() };
		guide.obj = new[] { Child(root, "Orbit"), Child(root, "Arrows"), Child(root, "Box") };
		guide.backPanel = Many<UISprite>(root, "Back", 4);
		guide.arrowsPic = guide.obj[1].AddComponent<ArrowsItem>();
		guide.arrowsPic.obj = Child(guide.obj[1], "Arrow");
		guide.arrowsPic.sprite = guide.arrowsPic.obj.AddComponent<UISprite>();
		return root;
	}

	static GameObject BuildAnnouncement()
	{
		GameObject root = Resources.Load<GameObject>("GUI/announcement/prefab/announcement");
		AnnoManager anno = root.AddComponent<AnnoManager>();
		anno.grid = Child(root, "grid").transform;
		anno.contentTemp = Child(root, "content");
		return root;
	}

	/// <summary>The hero details (HeroSkillItemInfo) of a hero screen: stats, the two skills, the traits list.</summary>
	protected static HeroSkillItemInfo SkillInfo(GameObject parent)
	{
		HeroSkillItemInfo info = Add<HeroSkillItemInfo>(parent, "skills");
		GameObject skills = info.gameObject;
		info.heroText = Many<UILabel>(skills, "text", 5);
		info.skillIcon1 = Add<UITexture>(skills, "icon1");
		info.skillIcon2 = Add<UITexture>(skills, "icon2");
		info.skillLevel1 = Add<UILabel2>(skills, "level1");
		info.skillLevel2 = Add<UILabel2>(skills, "level2");
		info.skillName1 = Add<UILabel2>(skills, "name1");
		info.skillName2 = Add<UILabel2>(skills, "name2");
		info.skillText1 = Add<UILabel>(skills, "readme1");
		info.skillText2 = Add<UILabel>(skills, "readme2");
		info.panel = new GameObject[0];
		info.downBtn = new GameObject[0];
		info.txPanel = new[] { Child(skills, "traits") };
		return info;
	}

	/// <summary>The common message pop-up (MsgPanel1, GameData.ShowMsgPanel of a common message): its first manager shows the text.</summary>
	protected static GameObject BuildMessagePanel()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/MsgPanel1");
		MsgPanelManager panel = root.AddComponent<MsgPanelManager>();
		GlobalPopWinManager common = Add<GlobalPopWinManager>(root, "common");
		common.labText = Add<UILabel2>(common.gameObject, "text");
		common.panel = Child(common.gameObject, "panel");
		panel.managers = new[] { common.gameObject };
		return root;
	}

	/// <summary>The pay note (popWinNotePay) asked before yuanbao are spent.</summary>
	static GameObject BuildPayNote()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/popWinNotePay");
		GamePayNoteUI note = root.AddComponent<GamePayNoteUI>();
		note.mShowString = Add<UILabel>(root, "text");
		note.mNeverNote = Add<UISprite>(root, "never");
		return root;
	}

	/// <summary>
	/// The recharge pop-up (ChongZhiPoint) of a yuanbao or pay message, with its FirsCongzhiManager:
	/// the text, the pay panels, the grid of the text's letters and the content it hides.
	/// </summary>
	static GameObject BuildRechargePopup()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/ChongZhiPoint");
		FirsCongzhiManager popup = root.AddComponent<FirsCongzhiManager>();
		popup.labText = Add<UILabel2>(root, "text");
		popup.payPanel = Children(root, "pay", 5);
		popup.panel = Child(root, "panel");
		popup.panel.AddComponent<UIGrid>();
		popup.manager = Child(root, "manager");
		return root;
	}

	/// <summary>The floating notices' strip (GlobalSmallTopWin, message type 7) and its notice row.</summary>
	static GameObject BuildNotices()
	{
		GameObject root = Resources.Load<GameObject>("GUI/PopPanel/prefab/GlobalSmallTopWin");
		GameObject notice = Resources.Load<GameObject>("GUI/PopPanel/prefab/GlobalSmallTopWinItem");
		notice.AddComponent<UIPanel>();
		notice.AddComponent<MsgItemInfo>().labText = Add<UILabel2>(notice, "text");
		root.AddComponent<GlobalSmallTopWinManager>().mMsgObject = notice;
		return root;
	}

	/// <summary>Frames paced for the network replies that arrive on other threads.</summary>
	protected static bool Run(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
		{
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
		return done();
	}

	/// <summary>Runs frames until every request sent has had its reply handled.</summary>
	protected static void Settle()
	{
		for (int i = 0; i < 20; i++)
		{
			EngineLoop.Frame();
			Thread.Sleep(5);
		}
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A child of parent named name, holding a new component T.</summary>
	protected static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>count children of parent named name0, name1, ..., each holding a new component T.</summary>
	protected static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] all = new T[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Add<T>(parent, name + i);
		}
		return all;
	}

	/// <summary>count children of parent named name0, name1, ...</summary>
	protected static GameObject[] Children(GameObject parent, string name, int count)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Child(parent, name + i);
		}
		return all;
	}

	/// <summary>A prefab root loaded from path and registered there, for the game to load.</summary>
	protected static GameObject Prefab(string path)
	{
		GameObject root = Resources.Load<GameObject>(path);
		Resources.Prefabs[path] = root;
		return root;
	}

	/// <summary>Makes button's press (NGUI's OnClick) call functionName on target.</summary>
	protected static void Button(GameObject button, GameObject target, string functionName)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}

	/// <summary>A button child of parent named name whose press calls functionName on target.</summary>
	protected static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
	{
		GameObject go = Child(parent, name);
		Button(go, target, functionName);
		return go;
	}

	/// <summary>A building's function button for the screen of type, as SZBuildingManager.CreateButton wires it.</summary>
	protected static GameObject BuildingButton(BtnType type)
	{
		GameObject go = new GameObject("Button" + (int)type);
		go.AddComponent<BtnTypeManager>().info = GameData.btnTypeData[((int)type).ToString()];
		go.AddComponent<UIButtonMessage>().functionName = "OpenPrefab";
		return go;
	}

	/// <summary>Presses a building's button for the screen of type, as the manor's building panel holds it.</summary>
	protected static void PressBuildingButton(BtnType type)
	{
		BuildingButton(type).GetComponent<BtnTypeManager>().OpenPrefab();
	}

	/// <summary>
	/// The manor's buildings (main, tavern, smithy, bureau, gate, tower, JuXianZhuang: BuildingType 1-7
	/// at index type - 1) as scene shanZhuang holds them, and the building panel they open.
	/// </summary>
	protected static SZUpData[] BuildManor(MainUI main)
	{
		main.ButtonMeun = Child(main.gameObject, "ButtonMeun");
		BuildingPanel();
		GameObject scene = Resources.Load<GameObject>("buildings");
		SZBuilding manor = scene.AddComponent<SZBuilding>();
		manor.szUpDatas = new SZUpData[7];
		for (int i = 0; i < 7; i++)
		{
			manor.szUpDatas[i] = Add<SZUpData>(scene, "build" + (i + 1));
			manor.szUpDatas[i].bType = (BuildingType)(i + 1);
			manor.szUpDatas[i].gameObject.AddComponent<BoxCollider>();
		}
		manor = (UnityEngine.Object.Instantiate(scene) as GameObject).GetComponent<SZBuilding>();
		Settle();
		return manor.szUpDatas;
	}

	/// <summary>The building panel: upgrade area, levy area, the feature buttons' grid and template.</summary>
	static void BuildingPanel()
	{
		SZBuildingManager panel = Prefab("GUI/SZBuilding/prefab/JianZhuItem").AddComponent<SZBuildingManager>();
		GameObject root = panel.gameObject;
		panel.zsItem = new[] { Child(root, "zs0"), Child(root, "zs1"), Child(root, "zs2"), Child(root, "zs3") };
		panel.zsImage = Many<UISprite>(root, "zsImage", 4);
		panel.zsUILabel = Many<UILabel>(root, "zsLabel", 6);
		panel.sjItem = new[] { Child(root, "sj0"), Child(root, "sj1") };
		panel.sjImage = Many<UISprite>(root, "sjImage", 2);
		panel.sjLabel = Many<UILabel>(root, "sjLabel", 3);
		panel.JZName = Add<UISprite>(root, "name");
		panel.JZitem = Many<UILabel>(root, "item", 2);
		panel.levelImg = Many<UISprite>(root, "level", 2);
		panel.btnFunctionName = Many<UIButtonMessage>(root, "button", 2);
		foreach (UIButtonMessage message in panel.btnFunctionName)
		{
			message.target = root;
		}
		panel.panel = new GameObject[5];
		panel.panel[0] = Add<UIGrid>(Child(root, "ListView"), "Panel").gameObject;
		for (int i = 1; i < 5; i++)
		{
			panel.panel[i] = Child(root, "panel" + i);
		}
		panel.explain = Child(root, "explain");
		GameObject button = Child(root, "FunButton");
		button.SetActive(false);
		button.AddComponent<UIButtonMessage>();
		button.AddComponent<BtnTypeManager>();
		Child(button, "DisSprite");
		foreach (string look in new[] { "nomoral", "selected" })
		{
			GameObject state = Child(button, look);
			Add<UISprite>(state, "Image");
			Add<UISprite>(state, "Text");
		}
		panel.FunButton = new[] { button };
	}

	/// <summary>Scene shijie as it holds the world map: terrain, buildings, nine areas, the world screen.</summary>
	static GameObject BuildWorld()
	{
		GameObject root = Resources.Load<GameObject>("shijie");
		Child(root, "Terrain").AddComponent<Terrain>();
		Add<Camera>(root, "camera").gameObject.tag = "MainCamera";

		LoadBuildMange builds = Add<LoadBuildMange>(root, "builds");
		builds.allBuild = Child(builds.gameObject, "allBuild");
		staticGameObject effects = builds.allBuild.AddComponent<staticGameObject>();
		GameObject store = Child(root, "effects");
		store.SetActive(false);
		effects.objs = new[] { Child(store, "arrow"), Child(store, "unlock"), Child(store, "select") };
		foreach (string id in new[] { "1", "2", "3" })
		{
			Child(Add<CameraLook>(builds.allBuild, id).gameObject, "top");
		}

		WroldChangeScreen screens = Add<WroldChangeScreen>(root, "screens");
		screens.xPo = new float[9];
		screens.yPo = new float[9];
		screens.zPo = new float[9];
		screens.PingAll = Children(screens.gameObject, "ping", 9);
		screens.buildLoad = builds;

		WorldShow show = Add<WorldShow>(root, "ui");
		GameObject ui = show.gameObject;
		show.seletc = Child(ui, "select");
		show.leftAndRigth = Child(ui, "arrows");
		show.main = Child(ui, "main");
		show.hoeCount = Many<UILabel2>(ui, "hoe", 3);
		show.hoeObj = Child(ui, "hoes");
		show.diggerBtn = Button(ui, "digger", ui, "ShowDiggerPanel");
		Add<UISprite>(show.diggerBtn, "image");
		show.diggerIcon = Child(ui, "diggerIcon");
		WrolMainUI worldMain = ui.AddComponent<WrolMainUI>();
		worldMain.NewBox = Child(ui, "NewBox");
		Add<UISprite>(worldMain.NewBox, "newText");
		return root;
	}

	/// <summary>
	/// Presses the manor's building of type building, then the button of type button that its panel
	/// created from BuildingMethodTemplate.
	/// </summary>
	protected static void PressBuildingsButton(SZUpData[] manor, BuildingType building, BtnType button)
	{
		manor[(int)building - 1].SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		SZBuildingManager panel = SZBuildingManager.DownPanel.GetComponent<SZBuildingManager>();
		BtnTypeManager created = Array.Find(panel.panel[0].GetComponentsInChildren<BtnTypeManager>(), x => x.info.type == button);
		Assert.True(created != null, building + " offers no " + button);
		created.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	/// <summary>
	/// From the manor into scene shijie as it holds the world map, with the role's figure, its path
	/// and the buildings' name plates; returns the world screen once it has started.
	/// </summary>
	protected static WorldShow EnterWorld(MainUI main)
	{
		main.ToWrold();
		Assert.True(Run(() => Application.loadedLevelName == "shijie"), "scene is " + Application.loadedLevelName);
		GameObject figure = Prefab("RoleObject/Women");
		Add<AnimationController>(figure, "body").gameObject.AddComponent<Animation>();
		Prefab("Tools/worldPathObject").AddComponent<WorldPathObject>();
		ShowNameUI plate = Prefab("GUI/PublicPrefab/prefab/NameUI").AddComponent<ShowNameUI>();
		plate.tex = Add<UITexture>(plate.gameObject, "tex");
		plate.mBg = Add<UITexture>(plate.gameObject, "bg");
		plate.diggerIcon = Child(plate.gameObject, "digger");
		WorldShow show = (UnityEngine.Object.Instantiate(BuildWorld()) as GameObject).GetComponentInChildren<WorldShow>();
		Assert.True(Run(() => show.builds != null), "the world never started");
		return show;
	}

	/// <summary>
	/// On the world map, turns to area and presses the opened building id there (shown once the
	/// area's buildings are): it is the building the player stands at.
	/// </summary>
	protected static void SelectBuilding(WorldShow show, int area, string id)
	{
		while (show.screenChange.X > area)
			show.screenChange.Left();
		while (show.screenChange.X < area)
			show.screenChange.Right();
		CameraLook building = null;
		Assert.True(Run(() => (building = show.builds.worldBuild.Find(b => b.name == id)) != null), "building " + id + " never shown");
		building.SendMessage("OnMouseDown", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => show.seletc.activeSelf), "building " + id + " never selected");
	}

	/// <summary>Selects the world building id in area and walks to it: on arrival it opens the building's stage screen.</summary>
	protected static void WalkTo(WorldShow show, int area, string id)
	{
		SelectBuilding(show, area, id);
		show.Send();
		Assert.True(Run(() => StageChooseSystem.getInstance().getIsOpen()), "no stage screen at building " + id);
	}

	/// <summary>The whole number that o holds at key.</summary>
	protected static int Number(JsonObject o, string key)
	{
		return int.Parse(o[key].ToString());
	}
}
