/// <summary>
/// RolesItem.relType, a role's relation to the player; MailUI lists relType 1 as friends.
/// </summary>
public enum RelationSystem
{
	TYPE_FRIENT = 1,
}
