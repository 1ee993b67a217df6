/// <summary>
/// EEUIRoot layers by name.
/// </summary>
public static class UILayer
{
	/// <summary>
	/// The topmost layer, where the top-up panel that opens the pay panel lives.
	/// </summary>
	public const int Other = 9;
}
