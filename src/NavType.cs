/// <summary>
/// 功能导航默认指定的面板隐藏设置类型
/// </summary>
public enum NavPanelType
{
    /// <summary>
    /// ShowAll is 0, so an unset NavPanelType means show all.
    /// </summary>
    ShowAll,// 显示所有[默认]
    None,// 隐藏所有且无按钮恢复功能
}

/// <summary>
/// toPanel is 0 and is the default.
/// </summary>
public enum NavType
{
    /// <summary>
    /// UI界面跳向
    /// </summary>
    toPanel,
    /// <summary>
    /// 切换场景
    /// </summary>
    toSecen,
    /// <summary>
    /// 关闭面板
    /// </summary>
    closePanel,
    /// <summary>
    /// 销毁面板
    /// </summary>
    destroyPanel,
    /// <summary>
    /// 显示原来的面板
    /// </summary>
    showPanel
}
