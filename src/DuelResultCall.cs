/// <summary>
/// The message anchor (MsgAnchorType value) whose queued server messages show when the duel
/// result opens.
/// </summary>
public enum DuelResultCall
{
	OpenDuelResult = MsgAnchorType.AfterAction,
}
