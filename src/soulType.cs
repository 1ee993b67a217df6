/// <summary>
/// recruiting is explicitly 0, and later members follow as 1 and 2.
/// </summary>
public enum soulType
{
    /// 招募
    recruiting = 0,
    /// 突破
    breakthrough,
    /// 缺少碎片
    lack,
}
