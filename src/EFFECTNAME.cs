/// <summary>
/// Tween groups of ButtonEffect: the press tween and the click tweens play apart.
/// </summary>
public enum EFFECTNAME
{
	PRESS = 1,
	CLICK = 2,
}
