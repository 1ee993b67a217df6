/*
 * Drives the manor's friend, enemy, mail and chat screens as a player would, and checks both what
 * the screens show and what the server keeps in each role. Each test makes the other roles first,
 * enters the manor as Player, builds the screen objects the UI code looks for, then presses
 * buttons and waits with Run for the result. Messages from other accounts go through SendAs, which
 * logs Player back in after each one. Rows and ListOf always read the open screen through
 * ToolManager.prefabPanel. The constructor empties game singletons that would otherwise carry mail
 * and chat from one test into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// From the manor, with other roles made over the wire: friends and enemies, finding and
/// adding a friend, mail, world chat and notices.
/// </summary>
public class SocialTests : GameStart
{
	/// <summary>
	/// The account every test acts as; SendAs returns the login to it after speaking for another
	/// account.
	/// </summary>
	const string Player = "ann";

	public SocialTests()
	{
		// The mail system and the chat history are the game's own singletons and outlive a start.
		MailSystem.getInstance().close(true);
		MailSystem.getInstance().clear();
		MailSystem.getInstance().mLastDeleteData.Clear();
		ChatManager.chatMsgs.Clear();
	}

	[Fact]
	public void FriendsAndEnemiesAreListedOneInspectedMailedAndDeleted()
	{
		MakeRole("bo", "Bo");
		MakeRole("cy", "Cy");
		EnterSocialManor();
		GameCommands.RoleInfo ann = Role(Player), bo = Role("bo"), cy = Role("cy");
		// Friendship is written straight into both roles' data, each listing the other, so the
		// friends screen has a row without going through a request.
		ann.friends.Add(bo.id);
		bo.friends.Add(ann.id);
		// Cy raids Ann's hall (501003) and becomes her enemy; Ann's account logs in again after.
		Send("{\"c\":100001,\"accountId\":\"cy\"}");
		Send("{\"c\":501003,\"id\":\"" + ann.id + "\"}");
		Send("{\"c\":100001,\"accountId\":\"" + Player + "\"}");
		BuildFriendScreens();
		BuildMailScreen();

		PressBuildingPanelButton(BtnType.friend);
		// Exactly one friend row is expected, because Bo is a friend and Cy is only an enemy.
		Assert.True(Run(() => Rows<FriendItemInfo>().Count == 1), "no friend row");
		FriendItemInfo friend = Rows<FriendItemInfo>()[0];
		Assert.Equal("Bo", friend.labTxt[0].text);

		friend.LookAt();
		Assert.True(Run(() => TGShowHero.tgShowHero != null), "the friend's heroes never showed");
		TGShowHero view = TGShowHero.tgShowHero.GetComponent<TGShowHero>();
		Assert.Equal("Bo", view.RoleNameAndLevel.text);
		// Counts Bo's places whose "owz" value is above zero; with owz [3,0,5,0,0,0], open is 2
		// and the label must read "1/2".
		int open = 0;
		foreach (JsonNode slot in bo.info["owz"].AsArray())
		{
			open += (int)slot > 0 ? 1 : 0;
		}
		Assert.Equal("1/" + open, view.szsx.text);
		// The friends screen is expected to be hidden while the heroes view is up.
		Assert.False(ToolManager.prefabPanel.activeSelf);
		view.CloseChaKan();

		friend.Email();
		Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<MailUI>() != null), "the mail never opened");
		MailUI mail = UnityEngine.Object.FindObjectOfType<MailUI>();
		Assert.Equal("Bo", mail.mInputPlayerName.text);
		mail.onClose();

		friend.Del();
		Assert.True(Run(() => Rows<FriendItemInfo>().Count == 0), "the friend row stayed");
		// Deleting a friend removes the link on both sides, not just from Ann's list.
		Assert.DoesNotContain(bo.id, ann.friends);
		Assert.DoesNotContain(ann.id, bo.friends);

		PressBuildingPanelButton(BtnType.chouJia);
		Assert.True(Run(() => Rows<CJItemInfo>().Count == 1), "no enemy row");
		CJItemInfo enemy = Rows<CJItemInfo>()[0];
		Assert.Equal("Cy", enemy.labTxt[0].text);
		enemy.Del();
		// The server role and the screen are checked in one condition, so the wait also covers the
		// reply reaching the UI.
		Assert.True(Run(() => ann.enemies.Count == 0 && Rows<CJItemInfo>().Count == 0), "the enemy stayed");
	}

	[Fact]
	public void ARoleIsFoundByNameAndAddedAndAcceptingMakesBothFriends()
	{
		MakeRole("bo", "Bo");
		EnterSocialManor();
		GameCommands.RoleInfo ann = Role(Player), bo = Role("bo");
		BuildFriendScreens();

		PressBuildingPanelButton(BtnType.addFriend);
		Assert.True(Run(() => Rows<AddFriendItemInfo>().Count == 1), "no recommendation");
		AddFriendManager search = ToolManager.prefabPanel.GetComponent<AddFriendManager>();
		// An unknown name must empty the recommendation list rather than leave the earlier row.
		search.input.text = "Nobody";
		search.SelectPlayer();
		Assert.True(Run(() => Rows<AddFriendItemInfo>().Count == 0), "an unknown name found a role");
		// The spaces around the name must not stop the search from finding Bo.
		search.input.text = " Bo ";
		search.SelectPlayer();
		Assert.True(Run(() => Rows<AddFriendItemInfo>().Count == 1), "Bo was not found");
		Assert.Equal("Bo", Rows<AddFriendItemInfo>()[0].labTxt[0].text);

		Rows<AddFriendItemInfo>()[0].AddFriend();
		// The request reaches Bo as a mail whose mailType reads "1"; until Bo answers, Ann's
		// friends list stays empty.
		Assert.True(Run(() => FindMail("bo", "mailType", "1") != null), "no friend request reached Bo");
		Assert.Empty(ann.friends);
		// Bo answers with the request mail's id and Ann's role id. After that, both lists hold the
		// other role and the request mail is gone from Bo's box.
		SendAs("bo", "{\"c\":602007,\"emailId\":\"" + Text(FindMail("bo", "mailType", "1"), "id") + "\",\"roleId\":\"" + ann.id + "\",\"type\":1}");

		Assert.Contains(bo.id, ann.friends);
		Assert.Contains(ann.id, bo.friends);
		Assert.Null(FindMail("bo", "mailType", "1"));
	}

	[Fact]
	public void MailIsReadAnsweredClaimedAcceptedDeletedAndCleared()
	{
		MakeRole("bo", "Bo");
		// Ann's role is made before entering so that ann.id exists for Bo's message two lines
		// down, and her box already holds that mail when the manor opens.
		MakeRole(Player, "Ann");
		GameCommands.RoleInfo ann = Role(Player), bo = Role("bo");
		SendAs("bo", "{\"c\":602005,\"roleId\":\"" + ann.id + "\",\"type\":1}");
		MainUI main = EnterSocialManor();
		BuildMailScreen();

		// The new-mail mark is expected on entry, before the box is opened.
		Assert.True(Run(() => main.emailNote.activeSelf), "no new-mail mark");
		main.showChat();
		// Opening the box lists the two mails already waiting and clears the mark.
		Assert.True(Run(() => MailRows().Count == 2 && !main.emailNote.activeSelf), "the mailbox does not list two mails");
		MailUI ui = UnityEngine.Object.FindObjectOfType<MailUI>();
		SendAs("bo", "{\"c\":601001,\"toRoleName\":\"Ann\",\"title\":\"Hello\",\"content\":\"Shall we raid together?\"}");
		// A mail sent after the box is open arrives only at the next poll, which also sets the
		// mark again.
		NextPoll(() => MailRows().Count == 3 && main.emailNote.activeSelf);

		MailRow("Hello").onSelect();
		Assert.True(Run(() => ui.mNormalMailContent.text == "Shall we raid together?"), "the mail was not read");
		// Reading a player mail sets its stored state on the server to "1".
		Assert.Equal("1", Text(FindMail(Player, "title", "Hello"), "state"));
		// On a player mail the button starts an answer, filling the recipient field with the
		// sender's name.
		Press(ui.mButtonMessage);
		Assert.Equal("Bo", ui.mInputPlayerName.text);
		ui.mInputMailTitle.text = "Re: Hello";
		ui.mInputMailContent.text = "Yes";
		ui.onSendMail();
		// Sending clears the recipient field, and the answer is looked up in Bo's box by its
		// title.
		Assert.True(Run(() => FindMail("bo", "title", "Re: Hello") != null && ui.mInputPlayerName.text == ""), "the answer never reached Bo");

		// Gold is read before claiming so the check is exactly 1000 above it; both the client's
		// GameData.role and the server's "gd" must rise.
		int gold = GameData.role.gd;
		MailRow("Welcome").onSelect();
		// One attachment child is expected under the attachment grid once the welcome mail is
		// open.
		Assert.True(Run(() => ui.mSysItemsNode.transform.childCount == 1), "the attachment is not shown");
		Press(ui.mButtonMessage);
		Assert.True(Run(() => GameData.role.gd == gold + 1000), "the gold was not claimed");
		Assert.Equal(gold + 1000, int.Parse(Text(ann.info, "gd")));

		MailRow("Friend request").onSelect();
		// The button's functionName shows which kind of mail is open; a friend request sets it to
		// onSureFriendMail.
		Assert.True(Run(() => ui.mButtonMessage.functionName == "onSureFriendMail"), "the request was not read");
		Press(ui.mButtonMessage);
		Assert.True(Run(() => ann.friends.Contains(bo.id) && bo.friends.Contains(ann.id)), "accepting made no friends");

		MailRow("Welcome").onSelect();
		ui.onDeleteEmail();
		Assert.True(Run(() => FindMail(Player, "title", "Welcome") == null), "the mail was not deleted");
		Settle();
		ui.onClearEmails();
		Assert.True(Run(() => ann.mails.Count == 0), "the mailbox was not cleared");
		// Querying again and settling checks that the emptied box also shows as an empty list, not
		// as the rows left from before.
		ui.onQueryMails();
		Settle();
		Assert.Empty(MailRows());
	}

	[Fact]
	public void AMailNeedsAKnownNameAndItsAttachmentIsClaimedOnce()
	{
		MakeRole("bo", "Bo");
		MainUI main = EnterSocialManor();
		GameCommands.RoleInfo ann = Role(Player), bo = Role("bo");
		BuildMailScreen();
		main.showChat();
		// A new role's box holds only the welcome mail.
		Assert.True(Run(() => MailRows().Count == 1), "the welcome mail is not listed");
		MailUI ui = UnityEngine.Object.FindObjectOfType<MailUI>();

		ui.mInputMailTitle.text = "Hi";
		ui.mInputMailContent.text = "Hello";
		ui.onSendMail();
		// A send with an empty name is stopped on the client with a message.
		Assert.True(Run(() => GameData.MsgPanel != null), "no message for the empty name");
		Assert.Equal("    Enter the name of the role to write to", MessageText());
		ui.mInputPlayerName.text = "Nobody";
		// An unknown name goes to the server; its refusal is checked after the next step.
		ui.onSendMail();

		// Replies are handled in turn: once the welcome mail is read, the refusal has come back.
		MailRow("Welcome").onSelect();
		Assert.True(Run(() => ui.mButtonMessage.functionName == "onSureSysMail"), "the welcome mail was not read");
		// The refusal leaves the typed name in place, and Bo's box still holds only its one mail.
		Assert.Equal("Nobody", ui.mInputPlayerName.text);
		Assert.Single(bo.mails);
		Press(ui.mButtonMessage);
		// Claiming sets the mail's attachState to "2".
		Assert.True(Run(() => Text(FindMail(Player, "title", "Welcome"), "attachState") == "2"), "the gold was not claimed");
		int gold = int.Parse(Text(ann.info, "gd"));
		// The claim command is sent again with the same mail id; gd must stay at the value read
		// after the first claim.
		Send("{\"c\":601005,\"emailId\":\"" + Text(FindMail(Player, "title", "Welcome"), "id") + "\"}");
		Assert.Equal(gold, int.Parse(Text(ann.info, "gd")));
	}

	[Fact]
	public void AChatLineUsesAHornAndOtherLinesAndNoticesArriveThroughThePoll()
	{
		MakeRole("bo", "Bo");
		// Bo's stack of item 4602000 is set to one more than chatMsgLength: one for the line sent
		// next, and one for each of the chatMsgLength lines Bo sends at the end.
		Role("bo").items.First(i => Text(i.AsObject(), "baseId") == "4602000")["num"] = 1 + ChatManager.chatMsgLength;
		Send("{\"c\":603001,\"content\":\"Anyone for a duel?\",\"chatType\":1}");
		MainUI main = EnterSocialManor();
		GameCommands.RoleInfo ann = Role(Player);
		// The notice is posted on the server before the chat screen exists, and it reaches the
		// banner only at the poll.
		server.Commands.Notice("Double gold today");
		BuildChatScreen();

		main.openWorkshop();
		Assert.True(Run(() => ToolManager.prefabPanel != null && ToolManager.prefabPanel.GetComponent<ChatManager>() != null), "the chat never opened");
		ChatManager chat = ToolManager.prefabPanel.GetComponent<ChatManager>();
		// Ann holds one horn, shown as "1".
		Assert.True(Run(() => chat.labTxt.text == "1"), "the horn is not counted");
		chat.input.text = "Hello all";
		chat.SendChat();
		Assert.True(Run(() => chat.labTxt.text == "0"), "the horn was not used");
		// Using the last horn removes the item entry from Ann's items rather than leaving it at
		// zero.
		Assert.DoesNotContain(ann.items, item => Text(item.AsObject(), "baseId") == "4602000");

		chat.input.text = "Again";
		chat.SendChat();
		// A second line sent without a horn is stopped with a message.
		Assert.True(Run(() => GameData.MsgPanel != null), "no message without a horn");
		Assert.Equal("    You have no horn left", MessageText());

		// Bo's line and the notice come only with the next poll; the refused line is not added to
		// the history.
		NextPoll(() => ChatManager.chatMsgs.Count == 2 && LanternManager.lanternManager != null);
		// The player's own line is expected first, then Bo's earlier one.
		Assert.Equal(new[] { "Hello all", "Anyone for a duel?" }, ChatManager.chatMsgs.ConvertAll(m => m.content));
		// Row 1 of the chat list is Bo's line, and its name label ends in a colon.
		Assert.Equal("Bo:", chat.list[1].GetComponent<ChatItemInfo>().taskItem[0].text);
		Assert.Equal("Double gold today", LanternManager.lanternManager.labText.text);

		// Lines that come while the chat is closed still keep the history to chatMsgLength.
		BuildFriendScreens();
		// Opening the friends screen replaces the chat as ToolManager.prefabPanel.
		PressBuildingPanelButton(BtnType.friend);
		Assert.True(Run(() => ToolManager.prefabPanel != null && ToolManager.prefabPanel.GetComponent<FriendManager>() != null), "the chat never closed");
		// With two lines already held, chatMsgLength more make chatMsgLength + 2 in all; the
		// history must keep only chatMsgLength of them, the last being Bo's newest line.
		for (int i = 0; i < ChatManager.chatMsgLength; i++)
		{
			SendAs("bo", "{\"c\":603001,\"content\":\"Line " + i + "\",\"chatType\":1}");
		}
		NextPoll(() => ChatManager.chatMsgs[ChatManager.chatMsgs.Count - 1].content == "Line " + (ChatManager.chatMsgLength - 1));
		Assert.Equal(ChatManager.chatMsgLength, ChatManager.chatMsgs.Count);
	}

	// ---- roles and the server's facts ----

	/// <summary>Sends message as account would, then logs the player's account in again.</summary>
	void SendAs(string account, string message)
	{
		// Command 100001 with an account id makes that account the one Send speaks for. The third
		// send returns to Player, so code after SendAs acts as Ann again.
		Send("{\"c\":100001,\"accountId\":\"" + account + "\"}");
		Send(message);
		Send("{\"c\":100001,\"accountId\":\"" + Player + "\"}");
	}

	/// <summary>A copy of the first mail in account's box whose key reads value, or null.</summary>
	JsonObject FindMail(string account, string key, string value)
	{
		// The lookup runs inside server.Commands.Read. DeepClone hands back a detached copy, so
		// the caller can read the mail after Read returns without touching the role's own node. A
		// mail lacking the key compares as "".
		return server.Commands.Read(account, role =>
		{
			foreach (JsonNode mail in role.mails)
			{
				if (Text(mail.AsObject(), key) == value)
					return mail.DeepClone().AsObject();
			}
			return null;
		});
	}

	/// <summary>What read finds in account's role, read under the server's lock.</summary>
	T Read<T>(string account, Func<GameCommands.RoleInfo, T> read)
	{
		return server.Commands.Read(account, read);
	}

	static string Text(JsonObject o, string key)
	{
		// A null object or a missing key gives "", so callers compare strings without null checks.
		// JsonNode.ToString gives a string value without quotes and a number as its digits, for
		// example "1".
		return o == null || o[key] == null ? "" : o[key].ToString();
	}

	// ---- the manor and its screens ----

	/// <summary>Enters the manor as the player, with the scene's building set (none shown here).</summary>
	MainUI EnterSocialManor()
	{
		MainUI main = EnterManor(Player, "Ann");
		new GameObject("SZBuilding").AddComponent<SZBuilding>().szUpDatas = new SZUpData[0];
		Settle();
		return main;
	}

	/// <summary>Runs stand-in time to MsgRoot's next chat poll (every 60 s) and until arrived holds.</summary>
	static void NextPoll(Func<bool> arrived)
	{
		// The next whole minute above the current time: at Time.time 75, Floor(1.25) is 1 and next
		// is 120. At exactly 120, next is 180, so at least one frame always runs.
		float next = (Mathf.Floor(Time.time / 60f) + 1f) * 60f;
		while (Time.time < next)
		{
			EngineLoop.Frame();
		}
		// Reaching the boundary only lets the poll happen; Run then waits for its results to show.
		Assert.True(Run(arrived), "the chat poll brought nothing");
	}

	/// <summary>
	/// A building's open panel holding the button of type, pressed as the player does: unlike
	/// PressBuildingButton, the panel (SZBuildingManager.DownPanel, which a role's heroes view hides
	/// and shows again) is there, a stand-in made on the first press.
	/// </summary>
	static void PressBuildingPanelButton(BtnType type)
	{
		// The panel is made once and kept in the static SZBuildingManager.DownPanel, so later
		// presses in the same test reuse it with its explain child and five panel children.
		if (SZBuildingManager.DownPanel == null)
		{
			GameObject down = new GameObject("JianZhuItem");
			SZBuildingManager building = down.AddComponent<SZBuildingManager>();
			building.explain = Child(down, "explain");
			building.panel = new[] { Child(down, "buttons"), Child(down, "collect"), Child(down, "time"), Child(down, "explainText"), Child(down, "upTime") };
			SZBuildingManager.DownPanel = down;
		}
		GameObject button = BuildingButton(type);
		// The button is reparented under the open building panel before the click. RequireReceiver
		// makes Unity log an error if nothing on the button handles OnClick.
		button.transform.parent = SZBuildingManager.DownPanel.transform;
		button.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	static void Press(UIButtonMessage button)
	{
		// UIButtonMessage handles OnClick by calling its functionName on its target.
		button.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
	}

	/// <summary>The rows of T in the open list screen (panel[0] of its manager).</summary>
	static List<T> Rows<T>() where T : Component
	{
		List<T> rows = new List<T>();
		// With no open screen the list is empty, so a wait on Count == 0 also holds while no
		// screen is open.
		if (ToolManager.prefabPanel == null)
			return rows;
		// Only the grid in panel[0] is walked; the row template is the grid's sibling, so it is
		// never counted as a row.
		foreach (Transform child in ListOf(ToolManager.prefabPanel).transform)
		{
			if (child.GetComponent<T>() != null)
				rows.Add(child.GetComponent<T>());
		}
		return rows;
	}

	static GameObject ListOf(GameObject screen)
	{
		// Managers are tried in the order friend, enemy, add-friend; any other screen reaches the
		// last line and throws on the missing AddFriendManager.
		if (screen.GetComponent<FriendManager>() != null)
			return screen.GetComponent<FriendManager>().panel[0];
		if (screen.GetComponent<CouJiaManager>() != null)
			return screen.GetComponent<CouJiaManager>().panel[0];
		return screen.GetComponent<AddFriendManager>().panel[0];
	}

	/// <summary>A list screen's panels: the grid of rows, the row template, the search bar.</summary>
	static GameObject[] ListPanels(GameObject root)
	{
		// The order matters: the managers and Rows take index 0 as the grid, 1 as the row template
		// and 2 as the search bar.
		GameObject grid = Child(root, "grid");
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UIPanel>();
		GameObject row = Child(root, "row");
		// The template is made inactive so it never shows as a row of its own.
		row.SetActive(false);
		return new[] { grid, row, Child(root, "searchBar") };
	}

	static UILabel2[] RowLabels(GameObject row)
	{
		// Index 0 is the name label that the tests read; index 1 is the level.
		return new[] { Child(row, "name").AddComponent<UILabel2>(), Child(row, "level").AddComponent<UILabel2>() };
	}

	/// <summary>The friends, enemies and add-friend screens, and the view of a role's heroes.</summary>
	static void BuildFriendScreens()
	{
		// Each of the three list screens gets a manager whose panel[1] row template carries the
		// row component, its two labels and a head texture.
		GameObject friends = Prefab("GUI/Friend/prefab/Friend");
		FriendManager fm = friends.AddComponent<FriendManager>();
		fm.panel = ListPanels(friends);
		FriendItemInfo fr = fm.panel[1].AddComponent<FriendItemInfo>();
		fr.labTxt = RowLabels(fm.panel[1]);
		fr.texture = Child(fm.panel[1], "head").AddComponent<UITexture>();

		GameObject enemies = Prefab("GUI/Friend/prefab/ChouJia");
		CouJiaManager cm = enemies.AddComponent<CouJiaManager>();
		cm.panel = ListPanels(enemies);
		CJItemInfo er = cm.panel[1].AddComponent<CJItemInfo>();
		er.labTxt = RowLabels(cm.panel[1]);
		er.texture = Child(cm.panel[1], "head").AddComponent<UITexture>();

		GameObject add = Prefab("GUI/Friend/prefab/AddFriend");
		AddFriendManager am = add.AddComponent<AddFriendManager>();
		am.panel = ListPanels(add);
		am.input = Child(add, "input").AddComponent<UIInput>();
		AddFriendItemInfo ar = am.panel[1].AddComponent<AddFriendItemInfo>();
		ar.labTxt = RowLabels(am.panel[1]);
		ar.texture = Child(am.panel[1], "head").AddComponent<UITexture>();

		BuildHeroView();
	}

	/// <summary>GUI/RolePanel/prefab/ShowHero/ViewDetailed: six places and the first hero's details.</summary>
	static void BuildHeroView()
	{
		GameObject root = Prefab("GUI/RolePanel/prefab/ShowHero/ViewDetailed");
		TGShowHero view = root.AddComponent<TGShowHero>();
		// Six places, each holding an empty panel and a hero panel in that order, plus two type
		// sprites.
		view.heroItem = new TGHeroItem[6];
		for (int i = 0; i < view.heroItem.Length; i++)
		{
			GameObject place = Child(root, "place" + i);
			view.heroItem[i] = place.AddComponent<TGHeroItem>();
			view.heroItem[i].panel = new[] { Child(place, "empty"), Child(place, "hero") };
			view.heroItem[i].type = new UISprite[2];
		}
		view.RoleNameAndLevel = Child(root, "name").AddComponent<UILabel>();
		view.szsx = Child(root, "places").AddComponent<UILabel>();
		view.lv = Child(root, "lv").AddComponent<UILabel>();
		view.heroAttType = Child(root, "attType").AddComponent<UILabel2>();
		view.slider = Child(root, "exp").AddComponent<UISlider>();
		view.xingXiang = Child(root, "portrait").AddComponent<UITexture>();
		view.levelImg = Child(root, "level").AddComponent<LevelImgManager>();
		view.levelImg.LvImg = Many<UISprite>(root, "digit", 3);
		view.xing = Many<UISprite>(root, "star", 6);
		view.zdl = Many<UISprite>(root, "power", 6);
		view.heroIcon = Many<UISprite>(root, "icon", 3);
		view.heroLab = Many<UILabel>(root, "lab", 10);
		view.heroSkillItem = SkillInfo(root);
	}

	/// <summary>GUI/mail/prefab/uiRoot: the mail list, the open mail and the send form.</summary>
	static void BuildMailScreen()
	{
		GameObject root = Prefab("GUI/mail/prefab/uiRoot");
		MailUI ui = root.AddComponent<MailUI>();
		ui.mSendBt = Child(root, "sendTab").AddComponent<NavBtn>();
		ui.mEmailItemsGrid = Child(root, "mails").AddComponent<UIGrid>();
		ui.mFriendItemsGrid = Child(root, "friends").AddComponent<UIGrid>();
		ui.mRightObjects = Child(root, "right");
		ui.mEmailMainTitle = Child(ui.mRightObjects, "title").AddComponent<UILabel>();
		ui.mEmailSendName = Child(ui.mRightObjects, "from").AddComponent<UILabel>();
		ui.mEmailTime = Child(ui.mRightObjects, "time").AddComponent<UILabel>();
		ui.mHasThingsObject = Child(ui.mRightObjects, "system");
		ui.mSysMailContent = Child(ui.mHasThingsObject, "content").AddComponent<UILabel>();
		ui.mSysItemsNode = Child(ui.mHasThingsObject, "attachs");
		ui.mSysItemsNode.AddComponent<UIGrid>();
		ui.mNormalObject = Child(ui.mRightObjects, "player");
		ui.mNormalMailContent = Child(ui.mNormalObject, "content").AddComponent<UILabel>();
		GameObject button = Child(ui.mRightObjects, "button");
		ui.mButtonSprite = button.AddComponent<UISprite>();
		ui.mButtonMessage = button.AddComponent<UIButtonMessage>();
		// Targeting root makes the button's functionName calls reach the MailUI on root, which is
		// how Press drives the mail actions.
		ui.mButtonMessage.target = root;
		ui.mInputPlayerName = Child(root, "to").AddComponent<UIInput>();
		ui.mInputMailTitle = Child(root, "subject").AddComponent<UIInput>();
		ui.mInputMailContent = Child(root, "text").AddComponent<UIInput>();

		// The mail row, friend row and attachment templates sit under a separate templates child,
		// apart from the grids the screen fills.
		GameObject templates = Child(root, "templates");
		GameObject mail = Child(templates, "mail");
		MailItem row = mail.AddComponent<MailItem>();
		row.mOpenFlag = Child(mail, "open").AddComponent<UISprite>();
		row.mHasItemFlag = Child(mail, "attach").AddComponent<UISprite>();
		row.mSelectFlagBackground = new[] { Child(mail, "normal"), Child(mail, "selected") };
		row.mEmailMainTitle = Child(mail, "kind").AddComponent<UILabel>();
		row.mEmailMainTitleContent = Child(mail, "title").AddComponent<UILabel>();
		row.mEmailTime = Child(mail, "time").AddComponent<UILabel>();
		ui.mTitleMailObj = mail;
		GameObject friend = Child(templates, "friend");
		MailFriendItem friendRow = friend.AddComponent<MailFriendItem>();
		friendRow.mNameLable = Child(friend, "name").AddComponent<UILabel>();
		friendRow.mSelectFlagBackground = new[] { Child(friend, "normal"), Child(friend, "selected") };
		ui.mFriendMailObj = friend;
		GameObject attach = Child(templates, "attach");
		MailItemShow show = attach.AddComponent<MailItemShow>();
		show.mIcon = Child(attach, "icon").AddComponent<UITexture>();
		show.mNumber = Child(attach, "num").AddComponent<UILabel2>();
		show.itemBox = Child(attach, "box").AddComponent<UISprite>();
		show.heroType = Child(attach, "heroType").AddComponent<UISprite>();
		show.numBg = Child(attach, "numBg").AddComponent<UISprite>();
		show.levelImg = Child(attach, "level").AddComponent<LevelImgManager>();
		ui.mInitObject = attach;
	}

	static List<MailItem> MailRows()
	{
		List<MailItem> rows = new List<MailItem>();
		MailUI ui = UnityEngine.Object.FindObjectOfType<MailUI>();
		if (ui != null)
		{
			foreach (Transform child in ui.mEmailItemsGrid.transform)
			{
				// Every child of the grid is added, so a child without a MailItem would appear as
				// a null entry.
				rows.Add(child.GetComponent<MailItem>());
			}
		}
		return rows;
	}

	static MailItem MailRow(string title)
	{
		// Returns null when no row has that title, and the first match when several do.
		return MailRows().Find(row => row.mEmailMainTitleContent.text == title);
	}

	/// <summary>The chat screen (BtnType.chat) and the notice banner.</summary>
	static void BuildChatScreen()
	{
		GameObject root = Prefab("GUI/Chat/prefab/Chat");
		ChatManager chat = root.AddComponent<ChatManager>();
		chat.input = Child(root, "input").AddComponent<UIInput>();
		chat.labTxt = Child(root, "horns").AddComponent<UILabel2>();
		GameObject lines = Child(root, "lines");
		lines.AddComponent<UIPanel>();
		lines.AddComponent<UIDraggablePanel>();
		GameObject line = Child(root, "line");
		line.SetActive(false);
		ChatItemInfo item = line.AddComponent<ChatItemInfo>();
		item.diSIcon = new[] { Child(line, "world"), Child(line, "other") };
		item.vipNum = Many<UISprite>(line, "vip", 3);
		item.taskItem = new[] { Child(line, "name").AddComponent<UILabel2>(), Child(line, "text").AddComponent<UILabel2>() };
		// panel[0] holds the shown lines and panel[1] is the inactive line template copied for
		// each line.
		chat.panel = new[] { lines, line };

		GameObject lantern = Prefab("GUI/MainUI/LanternPanel");
		LanternManager banner = lantern.AddComponent<LanternManager>();
		// The banner's label sits under the object that its TweenPosition moves.
		GameObject moving = Child(lantern, "moving");
		banner.tp = moving.AddComponent<TweenPosition>();
		banner.labText = Child(moving, "text").AddComponent<UILabel2>();
	}

	static string MessageText()
	{
		// Reads the label of the message panel's first pop-up manager; the tests' expected texts
		// keep its leading spaces.
		return GameData.MsgPanel.GetComponent<MsgPanelManager>().managers[0].GetComponent<GlobalPopWinManager>().labText.text;
	}
}
