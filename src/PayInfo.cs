/*
 * One recharge tier read from JSON, plus the payment channel chosen later. GetArray turns a JSON
 * array into one PayInfo per element, in order.
 */
using UnityEngine;

public class PayInfo : EEJsonObjectInterface
{
    //--id		int	充值档次唯一ID
    //--point		int	充值元宝数
    //--present		int	赠送元宝数
    //--des	充值档次说明 
    //--rmb	充值人民币，单位RMB 
    //--payChannel	支付可用通道,用逗号隔开所有可用的支付渠道。
    //--mmo_pay_code	mmo对后台支付编码。
    
    public int id;
    
    public int point;

    public int present;

    public int rmb;

    public string payChannel;

    public string mmoPayCode;

    /// <summary>
    /// Not read by fromJson; PayBtn.Pay sets it after the player picks a channel.
    /// </summary>
    public payType payType;

    /// <summary>
    /// Copies six keys into the fields and returns true in every case.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("point", out this.point);
        json.getValue("present", out present);
        json.getValue("rmb", out this.rmb);
        json.getValue("payChannel", out this.payChannel);
        json.getValue("mmoPayCode", out this.mmoPayCode);

        return true;
    }

    public static PayInfo[] GetArray(EEJson json, string key)
    {
        EEJson infos = null;
        // Looks up the array under key and hands it to the overload below.
        json.getValue(key, out infos);
        return GetArray(infos);
    }

    /// <summary>
    /// A null json gives null, not an empty array; otherwise the result has exactly json.Count()
    /// entries.
    /// </summary>
    public static PayInfo[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }

        PayInfo[] array = new PayInfo[json.Count()];

        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new PayInfo();
            array[i].fromJson(json.getAt(i));
        }

        return array;
    }
}
