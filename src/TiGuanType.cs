/// <summary>
/// 体罐显示类型
/// </summary>
public enum TiGuanType {
	/// <summary>
	/// Numbered 0 to 3; TiGuan is the default value.
	/// </summary>
	TiGuan,
	MenKe,
	ChouJia,
	HaoYou
}
