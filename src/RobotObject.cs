/// <summary>
/// 竞技场目标
/// </summary>
public class RobotObject : EEJsonObjectInterface
{

    /// <summary>
    /// Every field keeps the raw string from JSON. Only id is converted, inside hero.
    /// </summary>
    public string id;
    public string name;
    public string qual;
    public string attType;
    public string type;
    public string resId;
    public HeroObject hero
    {
        get
        {
          // id is parsed on every read and used as the key into GameData.heroData2. A non-numeric
          // id makes int.Parse throw FormatException.
          return  GameData.heroData2[int.Parse(id)];
        }
    }

    #region BEAN
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("name", out this.name);
        json.getValue("qual", out this.qual);
        json.getValue("attType", out this.attType);
        json.getValue("type", out this.type);
        json.getValue("resId", out this.resId);
        return true;
    }
    #endregion
}
