/*
 * Holds dig-event templates that are loaded from a JSON text asset into a list and an id-keyed
 * dictionary. DiggerPanelInfo searches the list by building and item level, and looks up the
 * dictionary by the id returned in a dig reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiggerTempInfo : EEJsonObjectInterface {
    public int id;
    public string buildId;
    public string itemId;
    public string itemLV;
    public string keyId;
    public int effectId;
    public string npcName;
    public string dialog;
    public string resId;
    public static Dictionary<int, DiggerTempInfo> dicList = new Dictionary<int, DiggerTempInfo>();
    public static List<DiggerTempInfo> list = new List<DiggerTempInfo>();
    /// <summary>
    /// Appends to the static collections; a repeated id makes Dictionary.Add throw, and loading
    /// again adds every entry a second time.
    /// </summary>
    public static void InitDiggerTempData(TextAsset text) {
        DiggerTempInfo[] tempsArray = GetArray(EEJsonCreator.parse(text.text));
        for (int i = 0; i < tempsArray.Length; i++) {
            dicList.Add(tempsArray[i].id, tempsArray[i]);
            list.Add(tempsArray[i]);
        }
    }
    #region EEJsonObjectInterface 成员

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        // buildId and itemLV stay strings here; DiggerPanelInfo's filters parse them to ints.
        json.getValue("buildId", out buildId);
        json.getValue("itemId", out itemId);
        json.getValue("itemLV", out itemLV);
        json.getValue("keyId", out keyId);
        json.getValue("effectId", out effectId);
        json.getValue("npcName", out npcName);
        json.getValue("dialog", out dialog);
        json.getValue("resId", out resId);
        return true;
    }

    #endregion
    public static DiggerTempInfo[] GetArray(EEJson json, string key)
    {
        EEJson jsonTemp = null;
        json.getValue(key, out jsonTemp);
        return GetArray(jsonTemp);
    }

    public static DiggerTempInfo[] GetArray(EEJson json)
    {
        // A missing array gives null rather than an empty array.
        if (json == null)
        {
            return null;
        }
        DiggerTempInfo[] an = new DiggerTempInfo[json.Count()];
        for (int i = 0; i < an.Length; i++)
        {
            an[i] = new DiggerTempInfo();
            an[i].fromJson(json.getAt(i));
        }

        return an;
    }
}
