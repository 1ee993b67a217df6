/// <summary>
/// Experience table row filled from an EEJson object. fromJson reads each key into the public field
/// of the same name and always returns true, whatever the individual reads found. type, level, exp
/// and the reward fields are ints; the icon, path, scene, interface, note and color fields are
/// strings.
/// </summary>
public class ExpData:EEJsonObjectInterface
{
    public int type;
    public int level;
    public int exp;
    public int addExp;
    public int posNum;
    public int exp_reward_givepoint;
    public int exp_reward_givegold;
    public string icon;
    public string iconPath;
    public string targetScene;
    public string targetInterface;
    public string note;
    public string color;
    public bool fromJson(EEJson json)
    {
        json.getValue("type", out type);
        json.getValue("level", out level);
        json.getValue("exp", out exp);
        json.getValue("addExp", out addExp);
        json.getValue("posNum", out posNum);
        json.getValue("exp_reward_givepoint", out exp_reward_givepoint);
        json.getValue("exp_reward_givegold", out exp_reward_givegold);
        json.getValue("icon", out icon);
        json.getValue("iconPath", out iconPath);
        json.getValue("targetScene", out targetScene);
        json.getValue("targetInterface", out targetInterface);
        json.getValue("note", out note);
        json.getValue("color", out color);
        return true;
    }
}
