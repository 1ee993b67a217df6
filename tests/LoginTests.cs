using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the player runs it, in process, against the game-server stand-in: Login1 and the
/// MsgRoot prefab built, SDK login, the login press, 100001 and the scene its reply leads to.
/// </summary>
public class LoginTests : IDisposable
{
	readonly GameServerHost server = new GameServerHost();

	public LoginTests()
	{
		server.Start(0);
		// A new process: the start scene instantiates MsgRoot once per process.
		typeof(preLoadMsgRootAndNano).GetField("isLoadMsgRoot", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("login").FullName;
		ServerData.sServerList.Clear();
		ServerData.sCurServerData = null;
		ServerData.sInitFlag = false;
		LaucherUI.mUpdateLogin = false;
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		server.Stop();
	}

	static string TablesFolder()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources", "Data")))
		{
			dir = dir.Parent;
		}
		return Path.Combine(dir.FullName, "src", "Resources");
	}

	/// <summary>Starts the game for account, presses login once it is enabled, and runs until the scene is reached.</summary>
	void LoginAndReach(string account, string scene)
	{
		PlayerSettings settings = new PlayerSettings { serverUrl = server.BaseUrl, resourcesFolder = TablesFolder(), account = account, sid = "sid-" + account, channel = 3 };
		LaucherUI laucherUI = Login1.Build(settings);
		Assert.True(Run(() => laucherUI.mLoginMessage.enabled), "login button never enabled");
		laucherUI.mLoginMessage.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Assert.True(Run(() => Application.loadedLevelName == scene), "scene is " + Application.loadedLevelName);
	}

	/// <summary>Frames paced for the network replies that arrive on other threads.</summary>
	static bool Run(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
		{
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
		return done();
	}

	[Fact]
	public void ANewAccountLogsInAndIsSentToRoleChoice()
	{
		LoginAndReach("newcomer", "xuanren");

		Assert.Equal("sid-newcomer", SDKInterface.sId);
		Assert.Equal("1", ServerData.sCurServerData.group);
		Assert.Equal(1, PlayerPrefs.GetInt("machineId", -1));
	}

	[Fact]
	public void AnAccountWithARoleLoadsThroughTheChainIntoTheManor()
	{
		using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
		{
			string game = server.BaseUrl + GameServerHost.GamePath;
			http.PostAsync(game, new StringContent("message={\"c\":100001,\"accountId\":\"veteran\"}")).Result.EnsureSuccessStatusCode();
			http.PostAsync(game, new StringContent("message={\"c\":100005,\"select\":\"2,0\",\"name\":\"Lin\",\"resName\":\"10010\"}")).Result.EnsureSuccessStatusCode();
		}

		LoginAndReach("veteran", "shanZhuang");

		Assert.Equal("Lin", GameData.role.name);
		Assert.Single(GameData.heros);
		Assert.NotNull(GameData.MyBuilds);
	}
}
