/// <summary>
/// 箭头方向
/// </summary>
public enum arrowsType
{
    /// <summary>
    /// 闪烁
    /// </summary>
    flash,
    /// <summary>
    /// 前后移动
    /// </summary>
    move
}
