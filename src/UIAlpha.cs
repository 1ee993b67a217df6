using UnityEngine;

/// <summary>
/// Dims and fades every widget under this object together: colorPersent scales their colour
/// (1 keeps it) and alpha scales their alpha, both against the colours they had at first use.
/// UIScaleGrid sets both by each cell's distance from the centre.
/// </summary>
public class UIAlpha : MonoBehaviour
{
	private float mColorPersent = 1f;

	private float mAlpha = 1f;

	private UIWidget[] mWidgets;

	private Color[] mColors;

	public float colorPersent
	{
		get { return mColorPersent; }
		set { mColorPersent = value; apply(); }
	}

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; apply(); }
	}

	private void apply()
	{
		if (mWidgets == null)
		{
			mWidgets = GetComponentsInChildren<UIWidget>(true);
			mColors = new Color[mWidgets.Length];
			for (int i = 0; i < mWidgets.Length; i++)
			{
				mColors[i] = mWidgets[i].color;
			}
		}
		for (int i = 0; i < mWidgets.Length; i++)
		{
			if (mWidgets[i] != null)
			{
				Color c = mColors[i];
				mWidgets[i].color = new Color(c.r * mColorPersent, c.g * mColorPersent, c.b * mColorPersent, c.a * mAlpha);
			}
		}
	}
}
