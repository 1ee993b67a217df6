/// <summary>
/// 查看门客详细 上下左右切换的类型
/// </summary>
public enum MoveType {
	/// <summary>
	/// Declared clockwise from top and numbered 0 to 3.
	/// </summary>
	top,right,down,left
}
