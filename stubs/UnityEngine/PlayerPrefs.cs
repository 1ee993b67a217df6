// Stand-in for the Unity engine: PlayerPrefs kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		/// <summary>
		/// Does nothing; Unity writes prefs to disk, these stay in memory only.
		/// </summary>
		public static void Save()
		{
		}
	}
}
