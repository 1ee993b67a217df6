/// <summary>
/// Holds one payment channel's config record read from JSON; PayPanel picks these out of
/// GameData.ChanelItems by channel index to fill its buttons.
/// </summary>
public class ChanelItemInfo : EEJsonObjectInterface
{
    public int id;
    public string name;
    public string iconName1;
    public string iconName2;
    public string path;

    public bool fromJson(EEJson json)
    {
        json.getValue("id", out id);
        json.getValue("name", out name);
        json.getValue("iconName1", out iconName1);
        json.getValue("iconName2", out iconName2);
        json.getValue("path", out path);

        return true;
    }
}
