/// <summary>
/// UI坐标/Builds预制体[前 号] 与iPhone3GS版数据匹配
/// </summary>
public enum BuildingType
{
    /// <summary>
    /// 无效类型
    /// </summary>
    None = 0,
    /// <summary>
    /// 主城
    /// </summary>
    Main=1,
    /// <summary>
    /// 酒馆 My9
    /// </summary>
    JiuGuan=2,
    /// <summary>
    /// 铁匠铺
    /// </summary>
    TieJiangPu=3,
    /// <summary>
    /// 经司局
    /// </summary>
    JingSiJu=4,
    /// <summary>
    /// 山门
    /// </summary>
    ShanMen=5,
    /// <summary>
    /// 传功塔
    /// </summary>
    ChuanGongTa=6,
    /// <summary>
    /// 聚贤庄
    /// </summary>
    JuXianZhuang=7,
    /// <summary>
    /// 基础地面[兼容合成材质]
    /// </summary>
    Floor=8,
}
