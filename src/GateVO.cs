/*
 * Holds one gate read from JSON: ids, pass flag, type, gold, exp, sp and sort order. The GetArray
 * helpers decode arrays of these objects.
 */
using UnityEngine;

public class GateVO : EEJsonObjectInterface
{
    public int id;
    public int isPass;
    public int actId;
    public int type;
    public int gold;
    public int exp;
    public int sp;
    public int sort;
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("isPass", out isPass);
        json.getValue("actId", out actId);
        json.getValue("type", out type);
        json.getValue("gold", out gold);
        json.getValue("exp", out exp);
        json.getValue("sp", out sp);
        json.getValue("sort", out sort);

        return true;
    }

    public static GateVO[] GetArray(EEJson json, string key)
    {
        EEJson lJson = null;
        json.getValue(key, out lJson);
        return GetArray(lJson);
    }

    /// <summary>
    /// Builds one GateVO per element, in order. A null input gives null and an empty array gives an
    /// empty result. fromJson results are not checked.
    /// </summary>
    public static GateVO[] GetArray(EEJson json)
    {
        if (json == null)
        {
            return null;
        }
        GateVO[] lobjs = new GateVO[json.Count()];
        for (int index = 0; index < lobjs.Length; index++)
        {
            lobjs[index] = new GateVO();
            lobjs[index].fromJson(json.getAt(index));
        }
        return lobjs;
    }
}
