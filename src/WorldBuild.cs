/*
 * Holds one world-map building entry read from JSON: act and building ids, model path and name,
 * display name, unlock text, path index and panel name. fromJson always returns true.
 */
using UnityEngine;

public class WorldBuild : EEJsonObjectInterface
{
    public int actId;
    public int buildId;
    public string modeUrl;
    public string modeName;
    public string name;
    public string unlockInfo;
    public int pathIndex;
    public string panelName;
    public bool fromJson(EEJson json)
    {
        json.getValue("actId", out actId);
        json.getValue("buildId", out buildId);
        json.getValue("modeUrl", out modeUrl);
        json.getValue("modeName", out modeName);
        json.getValue("name", out name);
        json.getValue("unlockInfo", out unlockInfo);
        json.getValue("pathIndex", out pathIndex);
        json.getValue("panelName", out panelName);
        return true;
    }
}
