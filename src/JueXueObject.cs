/// <summary>
/// 玩家绝学对象
/// </summary>
public class JueXueObject : EEJsonObjectInterface
{

    /// <summary>
    /// 绝学编号
    /// </summary>
    public int id;

    /// <summary>
    /// 下一绝学的 ID
    /// </summary>
    public int nextId;

    /// <summary>
    /// 绝学类型(1:嗜血技 2:热血技 3:愤怒技)
    /// </summary>
    public int type;

    /// <summary>
    /// 绝学等级
    /// </summary>
    public int level;

    /// <summary>
    /// 绝学约需声望
    /// </summary>
    public int prestige;

    /// <summary>
    /// 绝学属性相关
    /// </summary>
    public int param;

    /// <summary>
    /// 绝学名称
    /// </summary>
    public string name;

    /// <summary>
    /// 资源路径
    /// </summary>
    public string path;

    /// <summary>
    /// 绝学图标
    /// </summary>
    public string icon;

    /// <summary>
    /// 绝学描述信息
    /// </summary>
    public string desc;

    /// <summary>
    /// 0:开启绝学进度到tips1 1:开启绝学进度到tips20
    /// </summary>
    public int maxLv;

    #region BEAN

    /// <summary>
    /// Fills every field from the same-named key and always reports success; a key the json lacks
    /// is left to getValue, so the result does not signal missing data.
    /// </summary>
    public bool fromJson(EEJson json)
    {
        json.getValue("id", out this.id);
        json.getValue("nextId", out this.nextId);
        json.getValue("type", out this.type);
        json.getValue("level", out this.level);
        json.getValue("prestige", out this.prestige);
        json.getValue("param", out this.param);
        json.getValue("name", out this.name);
        json.getValue("path", out this.path);
        json.getValue("icon", out this.icon);
        json.getValue("desc", out this.desc);
        // maxLv is read as a plain number; its 0 or 1 meaning lives only in the field's comment
        // and is not checked here.
        json.getValue("maxLv", out this.maxLv);
        return true;
    }
    #endregion

}
