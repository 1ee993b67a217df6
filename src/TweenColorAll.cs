using UnityEngine;

/// <summary>
/// Tints every widget on this object and under it from from to to (GameData makes buttons flash
/// with it).
/// </summary>
public class TweenColorAll : UITweener
{
	public Color from = Color.white;

	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		setColor(Color.Lerp(from, to, factor));
	}

	/// <summary>
	/// Puts the widgets back to from, the colour they have when the tween is off.
	/// </summary>
	public void resetColor()
	{
		setColor(from);
	}

	private void setColor(Color color)
	{
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.color = color;
		}
	}
}
