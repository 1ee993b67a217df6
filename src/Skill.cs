/// <summary>
/// Holds one skill's fields read from JSON. fromJson copies each key into its field and always
/// returns true. needPrestige is read as a string and parsed through the property setter into
/// NeedPrestige.
/// </summary>
public class Skill : EEJsonObjectInterface
{
    /// <summary>
    /// 技能Id
    /// </summary>
    public int id;
    /// <summary>
    /// 技能等级
    /// </summary>
    public int level;
    /// <summary>
    /// 技能图片名字
    /// </summary>
    public string iconName;
    /// <summary>
    /// 技能图片地址
    /// </summary>
    public string iconPath;
    /// <summary>
    /// 备注
    /// </summary>
    public string readme;

    public string name;

    public int qual;

    public string skillIconName;
    public int NeedPrestige;
    /// <summary>
    /// Exposes NeedPrestige as text. The setter uses TryParse, so null or non-numeric input stores
    /// 0, and "12" stores 12.
    /// </summary>
    public string needPrestige
    {
        get
        {
            return NeedPrestige.ToString();
        }
        set
        {
            int.TryParse(value, out NeedPrestige);
        }
    }
    public string specicalSkillBook;

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("level", out level);
        json.getValue("name", out name);
        json.getValue("iconName", out iconName);
        json.getValue("iconPath", out iconPath);
        json.getValue("readme", out readme);
        json.getValue("qual",out qual);
        json.getValue("skillIconName", out skillIconName);
        json.getValue("specicalSkillBook", out specicalSkillBook);
        string np;
        json.getValue("needPrestige", out np);
        needPrestige = np;
        return true;
    }
}
