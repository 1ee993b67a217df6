/// <summary>
/// Where a guide arrow points (InductionItem.pointTo); the arrow art points the other way, so Left
/// mirrors it.
/// </summary>
public enum Point
{
	Left = 1,
}
