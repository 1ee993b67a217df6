//门客详情 tips中 显示项类型
public enum MenKeItemType
{
    /// <summary>
    /// 门客自己
    /// </summary>
    me=0,
    /// <summary>
    /// 仇家的门客
    /// </summary>
    menke =1,
    /// <summary>
    /// none is 2, not 0, so default(MenKeItemType) is me.
    /// </summary>
    none =2,
}
