// Stand-in for the rest of Unity's API the game calls: full-screen movies (none are shown).
namespace UnityEngine
{
	public enum iPhoneMovieControlMode
	{
		Full,
		Minimal,
		CancelOnTouch,
		Hidden
	}

	public static class iPhoneUtils
	{
		/// <summary>Shows nothing and returns at once.</summary>
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
		{
		}
	}
}
