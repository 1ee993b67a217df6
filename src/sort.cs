/// <summary>
/// so.xml头部设置 排序
/// </summary>
public enum Sort
{
    /// <summary>
    /// top is 0, so an unset Sort value means top.
    /// </summary>
    top,
    centre,
    down
}
