using UnityEngine;

/// <summary>
/// Billing through the phone's platform SDK. MsgRoot gets an order from the pay server and fills
/// the statics; SDKPay hands it to the SDK, which answers onPayResult to this object. A paid
/// answer is reported to the pay server, any other goes to onPayError.
/// </summary>
public class SDKPayManager : MonoBehaviour
{
    const string sPlatformClass = "com.obvito.wlcs.PlatformSDK";

    public static string sGoodsId;
    public static float sPayCount;
    public static string sPayServerOrderId;
    public static string sSDKPayOrderId;

    static SDKPayManager mInstance;

    public static SDKPayManager getInstance()
    {
        if (mInstance == null)
        {
            GameObject obj = new GameObject("SDKPayManager");
            DontDestroyOnLoad(obj);
            mInstance = obj.AddComponent<SDKPayManager>();
        }

        return mInstance;
    }

    /// <summary>
    /// Shows the waiting panel while the order is fetched.
    /// </summary>
    public void open()
    {
        waitingPanelLoad.ShowWaitingPanel(GameData.IdtParent.transform);
    }

    /// <summary>
    /// Closes the waiting panel that open showed, when hideWaiting is set.
    /// </summary>
    public void close(bool hideWaiting)
    {
        if (hideWaiting)
        {
            waitingPanelLoad.CloseWaitingPanel();
        }
    }

    public void SDKPay()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(sPlatformClass))
        {
            AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("instance");
            obj.Call("pay", gameObject.name, sGoodsId, sPayCount, sPayServerOrderId);
        }
    }

    /// <summary>
    /// Polls the balance after delay seconds; a negative delay polls at once.
    /// </summary>
    public void checkResult(float delay)
    {
        MsgRoot.root.Invoke("PayPolling", Mathf.Max(delay, 0f));
    }

    public void onPayError(int rs)
    {
        Debug.Log("充值失败:" + rs);
        MsgRoot.root.CloseWaiting();
    }

    /// <summary>
    /// result is "code|sdkOrderId"; code 1 means paid.
    /// </summary>
    void onPayResult(string result)
    {
        string[] values = result.Split(new char[] { '|' }, 2);
        int code = int.Parse(values[0]);
        if (code == 1)
        {
            sSDKPayOrderId = values[1];
            MsgRoot.root.putSDKPayResultToServer();
        }
        else
        {
            onPayError(code);
        }
    }
}
