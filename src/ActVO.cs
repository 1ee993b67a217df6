/*
 * Holds one act's progress read from JSON: its ids, pass flag, gate count, current act, box and
 * boss-challenge values. The GetArray helpers turn a JSON array into an array of these objects.
 */
using UnityEngine;

public class ActVO : EEJsonObjectInterface
{
    public int id;
    public int isPass;
    public int actId;
    public int gateNum;
    public int nowAct;
    public int getBox;
    public int challengeBoss;
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("isPass", out isPass);
        json.getValue("actId", out actId);
        json.getValue("gateNum", out gateNum);
        json.getValue("nowAct", out nowAct);
        json.getValue("getBox", out getBox);
        json.getValue("challengeBoss", out challengeBoss);
        return true;
    }

    public static ActVO[] GetArray(EEJson json, string key)
    {
        EEJson lJson=null ;
        json.getValue(key, out lJson);
        return GetArray(lJson);
    }

    /// <summary>
    /// Builds one ActVO per element, in element order. A null input gives null and an empty array
    /// gives an empty result. fromJson always returns true, so its result is not checked.
    /// </summary>
    public static ActVO[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }
        ActVO[] lobjs = new ActVO[json.Count()];
        for (int index = 0; index < lobjs.Length; index++)
        {
            lobjs[index] = new ActVO();
            lobjs[index].fromJson(json.getAt(index));
        }
        return lobjs;
    }
}
