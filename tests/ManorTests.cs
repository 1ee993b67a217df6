using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7-11 from the manor: the world map and back, a building's upgrade, the levy, the big meal,
/// the profile with stamina, energy and gold bought.
/// </summary>
public class ManorTests : GameStart
{
	/// <summary>Exceptions the game logged (a reply handler that throws stops every later reply).</summary>
	readonly List<string> errors = new List<string>();

	MainUI Enter(string account)
	{
		MainUI main = EnterManor(account, account);
		Application.RegisterLogCallback((text, trace, type) =>
		{
			if (type == LogType.Exception)
				errors.Add(text + "\n" + trace);
		});
		return main;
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

	static GameObject Prefab(string path)
	{
		GameObject root = Resources.Load<GameObject>(path);
		Resources.Prefabs[path] = root;
		return root;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] all = new T[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Add<T>(parent, name + i);
		}
		return all;
	}

	/// <summary>
	/// Job 7: from the manor into scene shijie, a locked building ignored, the opened one in the next
	/// area walked to point by point (202001 each), its stages opened, then back to the manor.
	/// </summary>
	[Fact]
	public void TheRoleWalksTheWorldMapToABuildingAndReturnsToTheManor()
	{
		MainUI main = Enter("walker");
		main.ToWrold();
		Assert.True(Run(() => Application.loadedLevelName == "shijie"));

		GameObject figure = Prefab("RoleObject/Women");
		Add<AnimationController>(figure, "body").gameObject.AddComponent<Animation>();
		Prefab<WorldPathObject>("Tools/worldPathObject");
		ShowNameUI plate = Prefab<ShowNameUI>("GUI/PublicPrefab/prefab/NameUI");
		plate.tex = Add<UITexture>(plate.gameObject, "tex");
		plate.mBg = Add<UITexture>(plate.gameObject, "bg");
		plate.diggerIcon = Child(plate.gameObject, "digger");
		GameObject world = Object.Instantiate(BuildWorld()) as GameObject;
		WorldShow show = world.GetComponentInChildren<WorldShow>();
		WroldChangeScreen screens = world.GetComponentInChildren<WroldChangeScreen>();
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
		Settle();

		Assert.Equal("6,1", RoleOf("walker").info["loc"].ToString());
		Assert.Equal("6,1", GameData.role.loc);
		Assert.Equal(2, GameData.gateBuildId);

		Object.FindObjectOfType<RoleItemUI>().GoScene();
		Assert.True(Run(() => Application.loadedLevelName == "shanZhuang"));
		Assert.Equal(4, GameData.MyBuilds.Count);
		Assert.Empty(errors);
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
		screens.PingAll = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			screens.PingAll[i] = Child(screens.gameObject, "ping" + i);
		}
		screens.buildLoad = builds;

		WorldShow show = Add<WorldShow>(root, "ui");
		GameObject ui = show.gameObject;
		show.seletc = Child(ui, "select");
		show.leftAndRigth = Child(ui, "arrows");
		show.main = Child(ui, "main");
		show.hoeCount = Many<UILabel2>(ui, "hoe", 3);
		show.hoeObj = Child(ui, "hoes");
		show.diggerBtn = Child(ui, "digger");
		Add<UISprite>(show.diggerBtn, "image");
		show.diggerIcon = Child(ui, "diggerIcon");
		WrolMainUI worldMain = ui.AddComponent<WrolMainUI>();
		worldMain.NewBox = Child(ui, "NewBox");
		Add<UISprite>(worldMain.NewBox, "newText");
		return root;
	}
}
