// Stand-in for the phone's device bridge (the Java class com.obvito.wlcs.UnityDevice): only the storage answers the game's start needs.
using System.IO;
using UnityEngine;

namespace PlatformSDK
{
	/// <summary>
	/// Answers the SD-card questions with a folder on this machine; every other device call keeps the
	/// bridge's default answer.
	/// </summary>
	public static class DeviceService
	{
		public const string ClassName = "com.obvito.wlcs.UnityDevice";

		/// <summary>Registers the device with sdCardPath as its card; the game keeps its files under WXQY there.</summary>
		public static void Install(string sdCardPath)
		{
			Directory.CreateDirectory(Path.Combine(sdCardPath, "WXQY"));
			AndroidJavaObject.RegisterNative(ClassName, (method, args) =>
			{
				switch (method)
				{
					case "isSDCardActive":
						return true;
					case "getSDCardPath":
						return sdCardPath;
					default:
						return null;
				}
			});
		}
	}
}
