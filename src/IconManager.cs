/// <summary>
/// Maps each icon category to a fixed bundle data path and a Resources folder prefix. Each get
/// method that takes a name returns a three-element array: bundle path, asset name, then resource
/// folder. Init calls every builder once with an empty name.
/// </summary>
public class IconManager
{
    /// <summary>
    /// These folders are public and not readonly, so reassigning one changes what every later call
    /// for that category returns.
    /// </summary>
    public static string IconResPath = "Icon/other/";
    public static string HeadIconResPath = "Icon/head/";
    public static string EquipIconResPath = "Icon/equip/";
    public static string SkillIconResPath = "Icon/skill/";
    public static string RoleImgResPath = "GUI/Gaine/Ren1/";
    public static string BuildTitleResPath = "2DTextures/BuildTitle/";
    public static string BackcopyNameResPath = "2DTextures/backCopyName/";
    public static string OtherResPath = "2DTextures/other/";
    public static string SkillNameResPath = "2DTextures/Sp/";
    /// <summary>
    /// Call this function when the app starts
    /// </summary>
    public static void Init()
    {
        // The returned arrays are thrown away and no state is stored here. The calls build and
        // discard arrays, and they touch the class, so its static path fields are initialized by
        // the time Init returns.
        getIcon("");
        getNameTitle("");
        getRoleImg("");
        getBackCopyNameImg("");
        getOtherImg("");
        getHeadIcon("");
        getEquipIcon("");
        getSkillIcon("");
        getSkillName("");
    }

    public static string[] getIcon(string name)
    {
        // Layout is {bundle path, name, folder}; for example, getIcon("x") returns
        // {"WXQY/assets/icon/other.data", "x", "Icon/other/"}.
        string[] data = new string[3];
        data[0] = getOtherIconPath();
        data[1] = name;
        data[2] = IconResPath;

        return data;
    }

    public static string getOtherIconPath()
    {
        string path = "WXQY/assets/icon/other.data";
        return path;
    }

    public static string[] getHeadIcon(string name)
    {
        // Same layout, pairing head.data with the head folder; for example, getHeadIcon("h1")
        // gives {"WXQY/assets/icon/head.data", "h1", "Icon/head/"}.
        string[] data = new string[3];
        data[0] = getHeadIconPath();
        data[1] = name;
        data[2] = HeadIconResPath;

        return data;
    }

    public static string getHeadIconPath()
    {
        string path = "WXQY/assets/icon/head.data";
        return path;
    }

    public static string[] getEquipIcon(string name)
    {
        string[] data = new string[3];
        data[0] = getEquipIconPath();
        data[1] = name;
        data[2] = EquipIconResPath;

        return data;
    }

    public static string getEquipIconPath()
    {
        string path = "WXQY/assets/icon/equip.data";
        return path;
    }

    public static string[] getSkillIcon(string name)
    {
        string[] data = new string[3];
        data[0] = getSkillIconPath();
        data[1] = name;
        data[2] = SkillIconResPath;

        return data;
    }

    public static string getSkillIconPath()
    {
        string path = "WXQY/assets/icon/skill.data";
        return path;
    }

    public static string[] getNameTitle(string name)
    {
        string[] data = new string[3];
        // The build-title bundle is paired with a folder under 2DTextures rather than Icon.
        data[0] = getNameTitlePath();
        data[1] = name;
        data[2] = BuildTitleResPath;

        return data;
    }

    public static string getNameTitlePath()
    {
        string path = "WXQY/assets/icon/buildTitle.data";
        return path;
    }

    public static string[] getRoleImg(string name)
    {
        string[] data = new string[3];
        // Role images read from roleImg.data, but their folder lies under GUI, not 2DTextures or
        // Icon.
        data[0] = getRoleImgPath();
        data[1] = name;
        data[2] = RoleImgResPath;

        return data;
    }

    public static string getRoleImgPath()
    {
        string path = "WXQY/assets/icon/roleImg.data";
        return path;
    }

    public static string[] getBackCopyNameImg(string name)
    {
        string[] data = new string[3];
        data[0] = getBackCopyNamePath();
        data[1] = name;
        data[2] = BackcopyNameResPath;

        return data;
    }

    public static string getBackCopyNamePath()
    {
        string path = "WXQY/assets/icon/backcopyTitle.data";
        return path;
    }

    public static string[] getOtherImg(string name)
    {
        string[] data = new string[3];
        // Reuses other.data from getIcon but pairs it with OtherResPath, so both categories share
        // one bundle file while pointing to different Resources folders.
        data[0] = getOtherIconPath();
        data[1] = name;
        data[2] = OtherResPath;
        
        return data;
    }

    /// <summary>
    /// Returns the same string as getOtherIconPath.
    /// </summary>
    public static string getOtherPath()
    {
        string path = "WXQY/assets/icon/other.data";
        return path;
    }

    public static string[] getSkillName(string name)
    {
        string[] data = new string[3];
        // Skill names use their own skillName.data bundle and the 2DTextures/Sp/ folder, separate
        // from skill icons.
        data[0] = getSkillNamePath();
        data[1] = name;
        data[2] = SkillNameResPath;

        return data;
    }

    public static string getSkillNamePath()
    {
        string path = "WXQY/assets/icon/skillName.data";
        return path;
    }
}
