/// <summary>
/// Values are explicit; ZFB, at 0, is also the default.
/// </summary>
public enum payType
{
    ZFB = 0, //支付宝
    YD = 1, //移动乐讯
    YDDX = 2, //短信
};
