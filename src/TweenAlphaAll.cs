using UnityEngine;

/// <summary>
/// Fades the alpha of every widget on this object and under it from from to to.
/// </summary>
public class TweenAlphaAll : UITweener
{
	public float from = 1f;

	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float value = Mathf.Lerp(from, to, factor);
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.alpha = value;
		}
	}
}
