// Stand-in for the Unity engine: Time (stand-in time advanced by EngineLoop.Frame, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
	}
}
