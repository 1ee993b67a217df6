/*
 * Drives SDK login and payment through the launcher and the message root, with a stub
 * PlatformService installed for each test and the engine loop stepped by hand. resetWithServers
 * puts the shared static state into a known state before a test: the engine loop, player prefs, a
 * fresh persistent data folder, the server list, its init flag and the login flag. Dispose clears
 * the server list and flags after each test. Each test then runs the loop until a flag or widget
 * shows that the asynchronous chain has finished.
 */
using System;
using System.IO;
using PlatformSDK;
using UnityEngine;
using Xunit;

public class SdkTests : IDisposable
{
    const string ServerListUrl = "http://127.0.0.1:9/serverList";

    /// <summary>
    /// Each group string becomes one server in argument order, so the first argument is the server
    /// chosen when no last server is stored.
    /// </summary>
    static void resetWithServers(params string[] groups)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("sdk").FullName;
        ServerData.sServerList.Clear();
        ServerData.sCurServerData = null;
        foreach (string group in groups)
        {
            ServerData.sServerList.Add(new ServerData { group = group, server = "http://127.0.0.1:9/Swordsman/doGame" });
        }
        ServerData.sInitFlag = true;
        // Cleared because WithoutALastServerTheFirstServerIsCurrent waits for this flag to turn
        // true.
        LaucherUI.mUpdateLogin = false;
    }

    public void Dispose()
    {
        ServerData.sServerList.Clear();
        ServerData.sCurServerData = null;
        ServerData.sInitFlag = false;
        LaucherUI.mUpdateLogin = false;
    }

    [Fact]
    public void LoginThroughTheSdkEnablesTheLoginButtonOnTheLastServer()
    {
        resetWithServers("1", "2");
        // The stored last group, 2, is expected to win over the first entry, group 1.
        PlayerPrefs.SetInt("lastServerGroup", 2);
        PlatformService.Install("tester", "sid-7", 2, ServerListUrl);
        new GameObject("GameManges").AddComponent<GameManges>().isInitLoginData = true;
        GameObject start = new GameObject("Launcher");
        LaucherUI ui = start.AddComponent<LaucherUI>();
        ui.mLoginMessage = start.AddComponent<UIButtonMessage>();
        ui.mLoginMessage.enabled = false;
        ui.mPressLoginIn = new GameObject("PressLoginIn");
        ui.mPressLoginIn.SetActive(false);
        Launcher launcher = start.AddComponent<Launcher>();
        launcher.mUrl = "http://127.0.0.1:9/";
        launcher.mUI = ui;
        launcher.isCheckVersion = false;
        launcher.isCheckFile = false;

        // RunUntil is asserted true, so the test fails if the press-login object is still inactive
        // after the limit of 300.
        Assert.True(EngineLoop.RunUntil(() => ui.mPressLoginIn.activeSelf, 300));

        Assert.Equal("sid-7", SDKInterface.sId);
        Assert.Equal("tester", SDKInterface.getInstance().userName);
        Assert.True(ui.mLoginMessage.enabled);
        Assert.Equal("2", ServerData.sCurServerData.group);
    }

    [Fact]
    public void WithoutALastServerTheFirstServerIsCurrent()
    {
        resetWithServers("3", "4");
        PlatformService.Install("tester", "sid-8", 2, ServerListUrl);

        SDKInterface.getInstance().initSDK();
        SDKInterface.getInstance().loginSDK();

        Assert.True(EngineLoop.RunUntil(() => LaucherUI.mUpdateLogin, 10));
        Assert.Equal("3", ServerData.sCurServerData.group);
    }

    [Fact]
    public void AnUnpaidSdkPaymentEndsInThePayErrorNotice()
    {
        resetWithServers("1");
        PlayerPrefs.SetInt("machineId", 1);
        PlatformService.Install("tester", "sid-9", 2, ServerListUrl);
        MsgRoot root = new GameObject("MsgRoot").AddComponent<MsgRoot>();
        root.IsGetGameList = false;
        GameObject notices = new GameObject("GlobalSmallTopWin");
        notices.AddComponent<GlobalSmallTopWinManager>().mMsgObject = new GameObject("notice");
        GameData.GlobalSmallTopWinManagerPanel = notices;
        SDKPayManager.sSDKPayOrderId = null;
        EngineLoop.Frame();

        // Only the first tradeInfo field, order-1, is checked below, as the pay server's order id.
        root.CallPay(EEJsonCreator.parse("{\"rs\":1,\"tradeInfo\":\"order-1,6,goods-1\"}"));
        EngineLoop.Run(3);

        Assert.Equal("order-1", SDKPayManager.sPayServerOrderId);
        Assert.Null(SDKPayManager.sSDKPayOrderId);
        Assert.Equal(1, notices.transform.GetChildCount());
    }
}
