using UnityEngine;

/// <summary>
/// Builds what the start scene Login1 and the prefab Tools/MsgRoot hold (scenes and prefabs are not
/// shipped), with the game's own components wired as the scene wires them, and points the game at
/// the stand-ins through the settings.
/// </summary>
public static class Login1
{
	public static LaucherUI Build(PlayerSettings settings)
	{
		Resources.Folder = settings.resourcesFolder;
		ResManager.sIsUseDiskResources = false;
		HttpManager.sendMachineIdUrl = settings.MachineIdUrl;
		PlatformSDK.DeviceService.Install(Application.persistentDataPath);
		PlatformSDK.PlatformService.Install(settings.account, settings.sid, settings.channel, settings.ServerListUrl);

		Resources.Prefabs.Clear();
		Resources.Prefabs["Tools/MsgRoot"] = BuildMsgRoot();
		Resources.Prefabs["GUI/NavLoading/prefab/uiRoot"] = BuildNavLoading();
		Application.loadedLevelName = "Login1";

		// The scene: preLoadMsgRootAndNano instantiates Tools/MsgRoot on its first Start.
		new GameObject("preLoad").AddComponent<preLoadMsgRootAndNano>();

		GameObject login = new GameObject("LoginUI");
		LoginUI loginUI = login.AddComponent<LoginUI>();
		loginUI.userName = Child(login, "userName").AddComponent<UIInput>();
		new GameObject("LoginMange").AddComponent<LoginMange>();

		GameObject ui = new GameObject("LaucherUI");
		GameObject button = Child(ui, "LoginButton");
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = login;
		message.functionName = "Login";
		message.enabled = false;
		GameObject pressIn = Child(ui, "PressLoginIn");
		pressIn.SetActive(false);
		LaucherUI laucherUI = ui.AddComponent<LaucherUI>();
		laucherUI.mLoginMessage = message;
		laucherUI.mPressLoginIn = pressIn;
		laucherUI.mLaucherPanel = Child(ui, "LaucherPanel");
		laucherUI.mProcess = Child(laucherUI.mLaucherPanel, "Process").AddComponent<UISlider>();
		laucherUI.mTitle = Child(laucherUI.mLaucherPanel, "Title").AddComponent<UILabel2>();
		laucherUI.mContent = Child(laucherUI.mLaucherPanel, "Content").AddComponent<UILabel2>();
		laucherUI.mVersion = Child(laucherUI.mLaucherPanel, "Version").AddComponent<UILabel2>();
		laucherUI.mOtherLabel = Child(laucherUI.mLaucherPanel, "Other").AddComponent<UILabel2>();

		Launcher launcher = new GameObject("Launcher").AddComponent<Launcher>();
		launcher.mUrl = settings.serverUrl + "/";
		launcher.mUI = laucherUI;
		return laucherUI;
	}

	/// <summary>
	/// The persistent hierarchy: MsgRoot, the network objects, the managers, the UI parent with the
	/// loading panel, and the UI layer root. It lies outside the scene until instantiated.
	/// </summary>
	static GameObject BuildMsgRoot()
	{
		GameObject root = Resources.Load<GameObject>("Tools/MsgRoot");

		GameObject idtParent = Child(root, "IdtParent");
		GameObject loading = Child(idtParent, "LoadingPanel");
		Child(loading, "Texture").AddComponent<UITexture>();

		GameObject net = Child(root, "HTTPNano");
		JYWebClient webClient = net.AddComponent<JYWebClient>();
		HTTPNano nano = net.AddComponent<HTTPNano>();
		SpaceTowy space = net.AddComponent<SpaceTowy>();
		nano.webClient = webClient;
		nano.space = space;

		GameObject managers = Child(root, "Managers");
		managers.AddComponent<MainMange>().space = space;
		managers.AddComponent<LoadDataBase>();
		managers.AddComponent<GameManges>().idtParent = idtParent;
		managers.AddComponent<ResManager>();
		managers.AddComponent<QuickLoadSystem>();
		managers.AddComponent<WorldPathSystem>();

		GameObject uiRoot = Child(root, "EEUIRoot");
		uiRoot.AddComponent<EEUIRoot>();
		for (int i = 0; i < 10; i++)
		{
			Child(uiRoot, "Layer" + i).AddComponent<UILayerRoot>().layerIndex = i;
		}

		MsgRoot msgRoot = root.AddComponent<MsgRoot>();
		msgRoot.LoadingPanel = loading.AddComponent<UIPanel>();
		msgRoot.camera = Child(root, "Camera").AddComponent<Camera>();
		msgRoot.tipsCamera = Child(root, "TipsCamera").AddComponent<Camera>();
		msgRoot.tipsPanel = Child(root, "TipsPanel");
		return root;
	}

	/// <summary>The loading screen that QuickLoadSystem puts over the scene on the way into the game.</summary>
	static GameObject BuildNavLoading()
	{
		GameObject root = Resources.Load<GameObject>("GUI/NavLoading/prefab/uiRoot");
		NavLoading loading = root.AddComponent<NavLoading>();
		loading.LoadingPanel = new UIPanel[] { Child(root, "Panel0").AddComponent<UIPanel>(), Child(root, "Panel1").AddComponent<UIPanel>() };
		loading.sprite = new UISprite[4];
		for (int i = 0; i < loading.sprite.Length; i++)
		{
			loading.sprite[i] = Child(root, "Sprite" + i).AddComponent<UISprite>();
		}
		loading.mSliderProcess = Child(root, "Process").AddComponent<UISlider>();
		loading.processLable = Child(root, "ProcessLabel").AddComponent<UILabel>();
		loading.effectObject = Child(root, "Effect").transform;
		return root;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
