/*
 * Checks how a mail's state shows up. A helper builds MailData from JSON with a given id and
 * state. One test feeds mails to the shared MailSystem and expects only state 0 to raise the
 * new-mail flag. The other wires a MailItem row by hand and expects different open-flag sprites
 * for states 0 and 1.
 */
using UnityEngine;
using Xunit;

public class MailStateTests
{
	/// <summary>
	/// Only id and state vary; title and sendTime are fixed.
	/// </summary>
	static MailData Mail(string id, int state)
	{
		MailData mail = new MailData();
		mail.fromJson(EEJsonCreator.parse("{\"id\":\"" + id + "\",\"state\":" + state + ",\"title\":\"t\",\"sendTime\":\"1\"}"));
		return mail;
	}

	[Fact]
	public void OnlyAnUnreadMailRaisesTheNewMailFlag()
	{
		EngineLoop.Reset();
		MailSystem mail = MailSystem.getInstance();
		// The singleton keeps mail between tests, so it is emptied here and again at the end.
		mail.clear();
		mail.close(true);

		mail.onNewMail(Mail("m1", 1));
		Assert.False(mail.hasNewMail());
		mail.onNewMail(Mail("m2", 0));
		Assert.True(mail.hasNewMail());
		mail.clear();
	}

	[Fact]
	public void TheMailRowShowsUnreadAndReadMailApart()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("row");
		MailItem row = go.AddComponent<MailItem>();
		row.mOpenFlag = new GameObject("open").AddComponent<UISprite>();
		row.mHasItemFlag = new GameObject("item").AddComponent<UISprite>();
		row.mEmailMainTitle = new GameObject("title").AddComponent<UILabel>();
		row.mEmailMainTitleContent = new GameObject("content").AddComponent<UILabel>();
		row.mEmailTime = new GameObject("time").AddComponent<UILabel>();

		row.setData(new MailItemData { mMailData = Mail("m1", 0) });
		// Read now, because the second setData reuses the same sprite.
		string unread = row.mOpenFlag.spriteName;
		row.setData(new MailItemData { mMailData = Mail("m2", 1) });

		Assert.Equal("NewUI_v001_YJ_Tub", unread);
		Assert.Equal("NewUI_v001_YJ_Tub1", row.mOpenFlag.spriteName);
	}
}
