using System.Collections;
using UnityEngine;

/// <summary>
/// Bridge to the phone's platform SDK (sign-in, user centre, exit). Calls go to the Java singleton
/// through the static "instance" field; the SDK answers with UnitySendMessage to this object.
/// </summary>
public class SDKInterface : MonoBehaviour
{
    const string sPlatformClass = "com.obvito.wlcs.PlatformSDK";

    public static string sId;

    public string userName;

    static SDKInterface mInstance;

    public static SDKInterface getInstance()
    {
        if (mInstance == null)
        {
            GameObject obj = new GameObject("SDKInterface");
            DontDestroyOnLoad(obj);
            mInstance = obj.AddComponent<SDKInterface>();
        }

        return mInstance;
    }

    static AndroidJavaObject platform()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(sPlatformClass))
        {
            return jc.GetStatic<AndroidJavaObject>("instance");
        }
    }

    /// <summary>
    /// The SDK keeps this object's name and answers onInitFinish to it.
    /// </summary>
    public void initSDK()
    {
        platform().Call("init", gameObject.name);
    }

    /// <summary>
    /// The SDK answers onLoginSuccess with "sid|userName".
    /// </summary>
    public void loginSDK()
    {
        platform().Call("login");
    }

    public void logoutSDK()
    {
        platform().Call("logout");
    }

    public void showUserCenter()
    {
        platform().Call("showUserCenter");
    }

    public void onGameExit()
    {
        platform().Call("exit");
    }

    public int getChannel()
    {
        return platform().Call<int>("getChannel");
    }

    public string getServerListUrl()
    {
        return platform().Call<string>("getServerListUrl");
    }

    /// <summary>
    /// The SDK is ready: the launcher starts its update check, whose end calls loginSDK.
    /// </summary>
    void onInitFinish(string msg)
    {
        Launcher launcher = FindObjectOfType(typeof(Launcher)) as Launcher;
        if (launcher)
        {
            launcher.begin();
        }
    }

    void onLoginSuccess(string msg)
    {
        string[] values = msg.Split(new char[] { '|' }, 2);
        sId = values[0];
        userName = values[1];
        StartCoroutine(chooseServer());
    }

    /// <summary>
    /// Once the server list is in, the current server is the last one used, else the first; then
    /// the launcher enables the login button.
    /// </summary>
    IEnumerator chooseServer()
    {
        while (!ServerData.sInitFlag)
        {
            yield return null;
        }

        string lastGroup = PlayerPrefs.GetInt("lastServerGroup", -1).ToString();
        ServerData.sCurServerData = ServerData.sServerList.Find(s => s.group == lastGroup);
        if (ServerData.sCurServerData == null && ServerData.sServerList.Count > 0)
        {
            ServerData.sCurServerData = ServerData.sServerList[0];
        }

        LaucherUI.mUpdateLogin = true;
    }
}
