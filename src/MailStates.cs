/// <summary>
/// MailData.state as the server sends it; MailUI marks state 0 as unread.
/// </summary>
public enum MailStates
{
	UNREAD = 0,
}
