/// <summary>
/// Load types for SceneManager.changeToScene("NavLoading", type), as QuickLoadSystem.startLoad reads
/// them.
/// </summary>
public static class NavLoadingType
{
	/// <summary>
	/// The loading screen as a UI over the current scene (QuickLoadSystem type 2); it stays through
	/// the next scene change until that scene's QuickLoadSystem.endLoad.
	/// </summary>
	public const int BATTLE = 2;
}
