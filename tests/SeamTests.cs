/*
 * Checks joins between game classes one at a time. It covers LoadDataBase.CallBack handling a
 * task-reward reply and its anchored messages, and JYWebClient.Execute handing a game-channel
 * reply to a screen registered with MainMange. It also covers the game send queue rebuilt after a
 * lost session, and NumToString's default width. Each test first resets EngineLoop and the static
 * state it reads, since panels, task results and the message queue are shared between tests.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Calls between game files that did not meet before: the task-reward marker, the message anchor,
/// the game channel of JYWebClient and the default length of NumToString.
/// </summary>
public class SeamTests
{
	/// <summary>Answers a path-B reply the way MainMange.Analyzing calls a registered screen.</summary>
	public class ReplyCatcher : MonoBehaviour
	{
		public EEJson reply;
		/// <summary>
		/// MainMange finds this method by the string stored in functionName, so renaming it breaks
		/// delivery.
		/// </summary>
		public void onReply(EEJson json) { reply = json; }
	}

	/// <summary>
	/// Builds a GetTaskReward for task 7 of the given category with ResultData already set, as
	/// though the server had answered, so CallBack can take it directly.
	/// </summary>
	static DataBase reward(int type, string reply)
	{
		DataBase d = new GetTaskReward(EEJsonCreator.parse("{\"c\":203003,\"id\":7}"), type);
		d.ResultData = reply;
		return d;
	}

	[Fact]
	public void MainTaskMarkStaysWhileAnotherCategoryHasARewardWaiting()
	{
		EngineLoop.Reset();
		LoadDataBase load = new GameObject("load").AddComponent<LoadDataBase>();
		LoadDataBase.ClearCurrPanel();
		LoadDataBase.navPanel = null;
		TaskManager.taskResults.Clear();
		// Both categories start with a reward waiting. After the category 1 claim, index 0 must
		// drop to 0 while index 1 still holds 1, which keeps the mark shown.
		TaskManager.TaskResultType = new int[] { 1, 1 };

		// Claiming the last finished task leaves the achievements' reward: the mark stays.
		load.CallBack(reward(1, "{\"c\":203004,\"rs\":1,\"tasks\":[{\"id\":8,\"type\":1,\"state\":2}]}"));
		Assert.Equal(0, TaskManager.TaskResultType[0]);
		Assert.True(ShowNameUI2.IsShowMainEndSprite);

		load.CallBack(reward(2, "{\"c\":203004,\"rs\":1,\"tasks\":[{\"id\":9,\"type\":2,\"state\":2}]}"));
		Assert.False(ShowNameUI2.IsShowMainEndSprite);
	}

	[Fact]
	public void ReplyMessagesAnchoredToAnActionAreQueuedAndPromptOnesAreNot()
	{
		EngineLoop.Reset();
		LoadDataBase load = new GameObject("load").AddComponent<LoadDataBase>();
		LoadDataBase.ClearCurrPanel();
		LoadDataBase.navPanel = null;
		GameData.msgItems.Clear();
		GameData.MsgData["100"] = new MsgItem { id = "100", type = 5, Type = MsgType.select };

		// The two messages differ only in k_at (0 and 2); exactly one of them is expected in
		// msgItems, anchored AfterAction.
		load.CallBack(reward(1, "{\"c\":203004,\"rs\":0,\"msg\":[{\"k_m\":100,\"k_v\":\"\",\"k_t\":\"\",\"k_at\":0},"
			+ "{\"k_m\":100,\"k_v\":\"\",\"k_t\":\"\",\"k_at\":2}]}"));

		MsgValue queued = Assert.Single(GameData.msgItems);
		Assert.Equal(MsgAnchorType.AfterAction, queued.maType);
	}

	/// <summary>
	/// Leaves the game channel as if inFlight were sent and awaiting its reply. It is in JSON mode
	/// without unzipping, so the plain UTF-8 bytes given to Execute are read as text, and the send
	/// queue is emptied for inspection afterwards.
	/// </summary>
	static JYHttpClient gameChannel(JYWebClient web, string inFlight)
	{
		JYHttpClient client = web.GetHttpClient(httpType.game);
		client.IsJson = true;
		client.IsUnzipString = false;
		client.SendJson = inFlight;
		web.sendList[httpType.game] = new List<string>();
		return client;
	}

	[Fact]
	public void GameChannelReplyReachesTheRegisteredScreen()
	{
		EngineLoop.Reset();
		GameObject net = new GameObject("net");
		MainMange main = net.AddComponent<MainMange>();
		main.space = net.AddComponent<SpaceTowy>();
		GameData.mainMange = main;
		JYWebClient web = net.AddComponent<JYWebClient>();
		ReplyCatcher screen = new GameObject("screen").AddComponent<ReplyCatcher>();
		// Keyed by the reply's c, 300002, not by the request's 300001.
		main.sendObject[300002] = screen;
		main.functionName[300002] = "onReply";

		JYHttpClient client = gameChannel(web, "{\"c\":300001}");
		web.Execute(new WebResult { httpClient = client, result = Encoding.UTF8.GetBytes("{\"c\":300002,\"rs\":1}") });
		EngineLoop.Run(2);

		Assert.NotNull(screen.reply);
		Assert.Equal(1, screen.reply.getInt("rs"));
	}

	[Fact]
	public void GameChannelSessionLossSendsTheLoginAgainBeforeTheFailedRequest()
	{
		EngineLoop.Reset();
		JYWebClient web = new GameObject("net").AddComponent<JYWebClient>();
		HTTPNano.loginJson = EEJsonCreator.parse("{\"c\":100001,\"accountId\":\"u1\"}");
		SDKInterface.sId = "s1";
		JYHttpClient client = gameChannel(web, "{\"c\":300001}");
		web.sendList[httpType.game].Add("{\"c\":300003}");

		web.Execute(new WebResult { httpClient = client, result = Encoding.UTF8.GetBytes("{\"c\":300002,\"rs\":-99}") });

		List<string> queue = web.sendList[httpType.game];
		// Expected order: first the login rebuilt from loginJson with reconnect true, then the
		// failed 300001 request resent, then the 300003 already queued, three entries in all.
		Assert.Equal(3, queue.Count);
		EEJson login = EEJsonCreator.parse(queue[0]);
		Assert.Equal(100001, login.getInt("c"));
		Assert.True(login.getBool("reconnect"));
		Assert.Equal("{\"c\":300001}", queue[1]);
		Assert.Equal(300003, EEJsonCreator.parse(queue[2]).getInt("c"));
	}

	[Fact]
	public void ListCellNamesArePaddedToTwoDigits()
	{
		// Worked: 7 pads to 07, and 12 already has two digits.
		Assert.Equal("07", ToolManager.NumToString(7));
		Assert.Equal("12", ToolManager.NumToString(12));
	}
}
