/// <summary>
/// 怪物
/// </summary>
public class MonsterObject : EEJsonObjectInterface
{
    public int id;

    /// <summary>
    /// 性别:1男 2女
    /// </summary>
    public int sex;

    /// <summary>
    /// 是否为主角(Y:是)
    /// </summary>
    public string isMaster;

    /// <summary>
    /// 迎敌台词
    /// </summary>
    public string startSay;

    /// <summary>
    /// 女性迎敌台词
    /// </summary>
    public string nvSay;

    /// <summary>
    /// 死亡台词
    /// </summary>
    public string dieSay;

    /// <summary>
    /// 战斗属性
    /// </summary>
    public string attackValue;

    /// <summary>
    /// 角色名称
    /// </summary>
    public string name;

    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 品质
    /// </summary>
    public int qual;

    /// <summary>
    /// 模型资源
    /// </summary>
    public string modeId;

    #region BEAN
    /// <summary>
    /// Copies each field from the same-named json key and always returns true, whatever the json
    /// holds.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("sex", out this.sex);
        // isMaster stays a string; callers compare it with "Y" rather than reading a bool.
        json.getValue("isMaster", out this.isMaster);
        json.getValue("startSay", out this.startSay);
        json.getValue("nvSay", out this.nvSay);
        json.getValue("dieSay", out this.dieSay);
        // attackValue is kept as raw text and is not parsed here.
        json.getValue("attackValue", out this.attackValue);
        json.getValue("name", out this.name);
        json.getValue("level", out this.level);
        json.getValue("qual", out this.qual);
        json.getValue("modeId", out this.modeId);
        return true;
    }
    #endregion
}
