/// <summary>
/// 弹出框类型
/// </summary>
public enum TipsType
{
    /// <summary>
    /// Explicit values 0 to 2; goods is the default when unset.
    /// </summary>
    goods=0,//道具信息,需要提供
    hero=1,//门客/守关信息,需要提供
    number=2,//数量控制
}
