/// <summary>
/// 体罐显示的面板类型
/// </summary>
public enum TiGuanPanel {
	/// <summary>
	/// TiGuan is 0 and is what an unset value means.
	/// </summary>
	TiGuan,
	CangJingGe
}
