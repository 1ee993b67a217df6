/*
 * Holds one chat message read from EEJson and builds arrays of them. GetArray(json, key) fetches
 * the child under key and passes it to GetArray(json), which creates one instance per element and
 * fills each one through fromJson.
 */
using System;
using UnityEngine;

public class ChatMsgInfo: EEJsonObjectInterface {

	public string			send_id		= "";
	public string			send_name	= "";
	public string			to_id		= "";
	public string			to_name		= "";
	public string			content		= "";
	public string			send_time	= "";
	public int				chatType	= 0;
	public int				send_vip	= 0;
    //提取阅读信件邮件数据
    public MailData         email;
	
	public ChatType Type
	{
		// Casts the raw chatType integer straight to the enum, so a number with no matching member
		// still yields a ChatType value without error.
		get { return (ChatType) chatType; }
	}
		
	public static ChatMsgInfo[] GetArray(EEJson json, string key){
		//解析json
		EEJson v_json = null;
		json.getValue(key, out v_json);
		return GetArray(v_json);
		
	}
	public static ChatMsgInfo[] GetArray(EEJson json){
		
		// A null json yields an empty array rather than null, so callers can loop over the result
		// without a check.
		if(json==null)
			return new ChatMsgInfo[0];
		
		ChatMsgInfo[] ret = new ChatMsgInfo[json.Count()];
		for(int i=0; i<ret.Length; i++){
			ret[i] = new ChatMsgInfo();
			ret[i].fromJson(json.getAt(i));
		}
		return ret;
	}

    public bool fromJson(EEJson json)
    {
        json.getValue("send_id", out send_id);
        json.getValue("send_name", out send_name);
        json.getValue("to_id", out to_id);
        json.getValue("to_name", out to_name);
        json.getValue("content", out content);
        json.getValue("send_time", out send_time);
        json.getValue("chatType", out chatType);
        json.getValue("send_vip", out send_vip);

        email = MailData.GetMailDataFromJson(json, "email");

        // Returns true whatever the json held.
        return true;
    }

}
