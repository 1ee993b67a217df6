// Stand-in for the Unity engine: Application (levels drop the scene's objects, no scene is built; paths are settable).
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;
		static string pendingName;
		static AsyncOperation pendingOperation;

		/// <summary>Defaults: folders (made at start) under the temp folder; the player and tests may point them elsewhere.</summary>
		public static string persistentDataPath = DefaultFolder("persistent");

		public static string streamingAssetsPath = DefaultFolder("streaming");

		public static string dataPath = DefaultFolder("data");

		static string DefaultFolder(string name)
		{
			string path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>Settable in the stand-in so that the player can name the start scene it builds.</summary>
		public static string loadedLevelName { get; set; } = "";

		public static int targetFrameRate { get; set; } = -1;

		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallback = handler;
		}

		/// <summary>As in Unity, the level changes at the end of the frame (EngineLoop.Frame).</summary>
		public static void LoadLevel(string name)
		{
			LoadLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			pendingName = name;
			pendingOperation = new AsyncOperation { finished = false };
			return pendingOperation;
		}

		/// <summary>Runs a requested level change: destroys every root object not marked DontDestroyOnLoad (no scene is built).</summary>
		internal static void FinishLevelLoad()
		{
			if (pendingOperation == null)
			{
				return;
			}
			AsyncOperation operation = pendingOperation;
			pendingOperation = null;
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (go.transform.parent == null && !go.dontDestroy)
				{
					go.DestroyHierarchy();
				}
			}
			loadedLevelName = pendingName;
			operation.finished = true;
		}

		internal static void ResetState()
		{
			pendingOperation = null;
		}

		/// <summary>The stand-in does not end the process.</summary>
		public static void Quit()
		{
		}
	}
}
