/*
 * Holds one step of a plot dialogue read from JSON. GKGCManager finds steps in GameData.PlotItems
 * by id and stepId, and walks stepId up to maxStepId before jumping to step 1 of nextId. It also
 * uses loc to pick the speaker slot, and name, content and toSecenName to build the line and
 * choose what happens next.
 */
using System;

public class PlotItem : EEJsonObjectInterface
{
    public int id;
    public int stepId;
    public int maxStepId;
    public int type;
    /// <summary>
    /// Casts the raw int without any range check.
    /// </summary>
    public PlotType Type { get { return (PlotType)type; } }
    public int loc;
    public int nextId;
    public string name;
    public string content;
    public string path;
    public string icon;
    public string ScenesName;
    public int anchor;
    public string toSecenName;
    public int iconType;

    /// <summary>
    /// Returns true whatever getValue reports, so missing keys are not detected.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("stepId", out stepId);
        json.getValue("maxStepId", out maxStepId);
        json.getValue("type", out type);
        json.getValue("loc", out loc);
        json.getValue("nextId", out nextId);
        json.getValue("name", out name);
        json.getValue("content", out content);
        json.getValue("path", out path);
        json.getValue("icon", out icon);
        json.getValue("ScenesName", out ScenesName);
        json.getValue("anchor", out anchor);
        json.getValue("toSecenName", out toSecenName);
        json.getValue("iconType", out iconType);
        return true;
    }
}
