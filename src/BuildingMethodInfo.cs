/*
 * Loads button and building-method config records from JSON and links them. Each
 * BuildingMethodInfo splits its comma-separated execBtns into ids, looks up the matching
 * BtnTypeInfo records in GameData.btnTypeData, collects them in btns and stamps its building type
 * onto each one. fromJson must run before SetData, and btnTypeData must already hold every id
 * listed in execBtns.
 */
using System;
using System.Collections.Generic;

public class BtnTypeInfo : EEJsonObjectInterface
{
    public string id;
    public BtnType type;
    public BuildingType bType;

    public string txtImgEnable;
    public string txtImg;
    public string background;
    public string backgroundEnable;
    public string prefabPath;
    public string page;
    public string btnType;
    public string openBuild;
    public string msgId;

    public string isUnified;
    public string isFullScreen;
    public string isToSZ;

    /// <summary>
    /// Every field is read as a string, including the flag-like ones such as isFullScreen. The
    /// method returns true whatever getValue reports, so a missing key goes unnoticed here.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("txtImgEnable", out txtImgEnable);
        json.getValue("txtImg", out txtImg);
        json.getValue("background", out background);
        json.getValue("backgroundEnable", out backgroundEnable);
        json.getValue("prefabPath", out prefabPath);
        json.getValue("page", out page);
        json.getValue("btnType", out btnType);
        json.getValue("openBuild", out openBuild);
        json.getValue("msgId", out msgId);

        json.getValue("isUnified", out isUnified);
        json.getValue("isFullScreen", out isFullScreen);
        json.getValue("isToSZ", out isToSZ);
        return true;
    }
}

public class BuildingMethodInfo : EEJsonObjectInterface
{
    public int type;
    public string execBtns;

    /// <summary>
    /// SetData appends to this list without clearing it, so calling it twice lists every button
    /// twice.
    /// </summary>
    public List<BtnTypeInfo> btns = new List<BtnTypeInfo>();
    public BuildingType bType;

    /// <summary>
    /// Example: type 2 with execBtns "3,7" casts 2 to BuildingType, then adds the records for ids
    /// "3" and "7". An id listed twice is added twice.
    /// </summary>
    public void SetData()
    {
        bType = (BuildingType)type;
        if (execBtns != null && execBtns.Length > 0)
        {
            string[] ids = execBtns.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                btns.Add(GameData.btnTypeData[ids[i]]);
                // The same record can be reached from several methods, so the one whose SetData
                // runs last decides the button's bType.
                GameData.btnTypeData[ids[i]].bType = bType;
            }
        }
    }

    public bool fromJson(EEJson json)
    {
        json.getValue("type", out type);
        json.getValue("execBtns", out execBtns);
        return true;
    }
}
