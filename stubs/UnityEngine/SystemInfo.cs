// Stand-in for the Unity engine: SystemInfo (the device id is settable).
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "standin-device-0001";
	}
}
