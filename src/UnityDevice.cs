/*
 * Static wrappers that call into Java on Android. Each method loads a Java class, reads its static
 * "instance" field and calls one method on it, passing arguments through and returning the Java
 * result as a bool, long or string. One Java class serves vibration, storage, install, patching,
 * version, memory and model queries; the other serves the payment calls. Nothing is cached: the
 * using block disposes the AndroidJavaClass after each call, and every call repeats the lookup.
 */
using UnityEngine;

public class UnityDevice {
	
	
	public static void vibrate(int time)
	{
		// The Java static "instance" must already be set; these wrappers only read it and never
		// create it.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("vibrate", time);
		}
	}
	public static void stopVibrate()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("stopVibrate");
		}
	}
	public static void pay(string info)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.jy.uc.AlipayManager"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("pay", info);
		}
	}
	/// <summary>
	/// Returns nothing. The log line runs only after the Java call returns without throwing.
	/// </summary>
	public static void isPay()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.jy.uc.AlipayManager"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("isPay");
			Debug.Log("调用支付宝判断接口结束");
		}
	}
	
	public static void installPlug()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.jy.uc.AlipayManager"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("installPlug");
		}
	}
	/// <summary>
	/// Calls the Java method payWithMM, which is not named after this wrapper, and returns its
	/// bool.
	/// </summary>
	public static bool payYD(string info)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.jy.uc.AlipayManager"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<bool>("payWithMM", info);
		}
	}
	public static bool isSDCardActive()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<bool>("isSDCardActive");
		}
	}
	
	/// <summary>
	/// Call&lt;long&gt; matches a Java long return, and the value is passed back unchanged.
	/// </summary>
	public static long getSDCardFreeSize()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<long>("getSDCardFreeSize");
		}

	}
	
	public static string getSDCardPath()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<string>("getSDCardPath");
		}
	}
	
	public static string getProjectSdDir()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<string>("getProjectSdDir");
		}
	}

	/// <summary>
	/// 获取apk的安装包路径
	/// </summary>
	/// <returns></returns>
	public static string getApkPath()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<string>("getApkPath");
		}
	}

	public static void installApk(string path)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			obj.Call("installApk", path);
		}
	}
	
	/// <summary>
	/// Forwards all five strings in order, with obj and method ahead of the three file paths.
	/// </summary>
	public static void bspatchSync(string obj, string method, string oldFilePath, string newFilePath, string patchFilePath)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject device = jc.GetStatic<AndroidJavaObject>("instance");
			device.Call("bspatchSync", obj, method, oldFilePath, newFilePath, patchFilePath);
		}
	}

	/// <summary>
	/// The Java method called here is getVersion.
	/// </summary>
	public static string getApkVersion()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<string>("getVersion");
		}
	}
	
	/// <summary>
	/// 系统可用内存
	/// </summary>
	/// <returns></returns>
	public static long getSystemFreeMenmory()
	{
		// The value comes from the Java method displayBriefMemory.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<long>("displayBriefMemory");
		}
	}

	/// <summary>
	/// 获得手机型号
	/// </summary>
	/// <returns>手机的型号.</returns>
	public static string getPhoneModel()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.obvito.wlcs.UnityDevice"))
		{
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
			return obj.Call<string>("getPhoneModel");
		}
	}

	/// <summary>
	/// Wifi是否开启了
	/// </summary>
	/// <returns><c>true</c>, if wifi is open, <c>false</c> otherwise.</returns>
	public static bool getWifiIsOpen()
	{
        return false;
	}
}
