// Stand-in for the Unity engine: Resources (text assets from a folder; art answers a blank placeholder) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Folder of the text assets: Load(path) reads &lt;Folder&gt;/&lt;path&gt;.txt|.json|.bytes.</summary>
		public static string Folder = "Resources";

		/// <summary>Prefabs that the host builds in place of the game's asset files (scenes and prefabs are not shipped); Load answers them first.</summary>
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

		static readonly string[] textExtensions = { ".txt", ".json", ".bytes" };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>A text asset when its file exists; a blank GameObject (not in the scene) when a prefab may be asked for; else null.</summary>
		static Object Load(string path, Type systemTypeInstance)
		{
			Object prefab;
			if (Prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsInstanceOfType(prefab))
			{
				return prefab;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(Folder, path + ext);
					if (File.Exists(file))
					{
						TextAsset asset = new TextAsset(File.ReadAllBytes(file));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				return new GameObject(Path.GetFileName(path), false);
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public string text
		{
			get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}
}
