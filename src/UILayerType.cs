/// <summary>
/// EEUIRoot layers by use.
/// </summary>
public static class UILayerType
{
	/// <summary>
	/// Pop-up panels of PopPanel.ui (settings, pay note), which share layer 8 with the message box.
	/// </summary>
	public const int PANEL = 8;
}
