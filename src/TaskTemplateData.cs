/*
 * A plain record of one task template, read field by field from JSON. TaskResult looks it up
 * through GameData.taskTemplateData by id when its id is set. fromJson returns true whatever keys
 * are present.
 */
using UnityEngine;

public class TaskTemplateData : EEJsonObjectInterface {
    public int id;
    public int type;
    public string name;
    public string desc;
    public string rewardDesc;
    public string icon;
    public string nameIcon;
    public int toScene;
    public string optionId;
    #region EEJsonObjectInterface 成员

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("type", out type);
        json.getValue("name", out name);
        json.getValue("desc", out desc);
        json.getValue("rewardDesc", out rewardDesc);
        json.getValue("icon", out icon);
        json.getValue("nameIcon", out nameIcon);
        json.getValue("toScene", out toScene);
        json.getValue("optionId", out optionId);
        return true;
    }

    #endregion
}
