/*
 * Maps one mail record from EEJson onto public fields, building an EmailAttach for each element of
 * its attachs array. The static helpers read a whole array of mails, or one mail stored under a
 * given key.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailData : EEJsonObjectInterface 
{
    public MailData()
    {
    }

    public string id;
    public int mailType;
    public string sendRole;
    public string sendRoleName;
    public string receiveRole;
    public string receiveRoleName;
    public string title;
    public string content;
    public int state;
    public List<EmailAttach> attachs;
    public int attachState;
    public string sendTime;
    public string publicId;

    /// <summary>
    /// Reads each field by name through getValue and returns true whatever the input holds.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("mailType", out mailType);
        json.getValue("sendRole", out sendRole);
        json.getValue("sendRoleName", out sendRoleName);
        json.getValue("receiveRole", out receiveRole);
        json.getValue("receiveRoleName", out receiveRoleName);
        json.getValue("content", out content);
        json.getValue("state", out state);
        json.getValue("title", out title);

        EEJson att;
        // attachs is created only for a present, non-empty array; otherwise it keeps its current
        // value, which is null on a new instance.
        if (json.getValue("attachs", out att))
        {
            int count = att.Count();
            if (count > 0)
            {
                attachs = new List<EmailAttach>();
                for (int i = 0; i < count; i++)
                {
                    EmailAttach data = new EmailAttach();
                    data.fromJson(att.getAt(i));
                    attachs.Add(data);
                }
            }
        }

        json.getValue("attachState", out attachState);
        json.getValue("sendTime", out sendTime);
        json.getValue("publicId", out publicId);
        return true;
    }

    public static MailData[] GetArray(EEJson json, string key)
    {
        EEJson temp = null;

        json.getValue(key, out temp);

        // A missing key gives a null temp and therefore a null result.
        return GetArray(temp);
    }

    public static MailData[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }

        // One MailData per element, in order; an empty array gives an empty result, not null.
        MailData[] array = new MailData[json.Count()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = new MailData();
            array[i].fromJson(json.getAt(i));
        }

        return array;
    }

    public static MailData GetMailDataFromJson(EEJson json, string name)
    {
        MailData m = null;

        EEJson t;
        if (json.getValue(name, out t))
        {
            // A MailData is built only when the key is present and its value is non-null with a
            // non-empty getString; otherwise null is returned.
            if (t != null && !t.getString().Equals(string.Empty))
            {
                m = new MailData();
                m.fromJson(t);
            }
        }

        return m;
    }


}
