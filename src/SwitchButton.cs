using UnityEngine;

/// <summary>
/// A tab button with two states, 0 off and 1 on. mText is the off label, drawn over mDisText,
/// the lit label; switchBtn(1) hides mText so mDisText shows. A click reaches mOnSelCall only
/// while the button is active and enabled (the selected tab is disabled so it can't be clicked
/// again).
/// </summary>
public class SwitchButton : MonoBehaviour
{
	public delegate void onSelectFunc(SwitchButton bt);

	public int mIndex;

	public UISprite mText;

	public UISprite mDisText;

	public bool isEnable = true;

	public bool isActive = true;

	public onSelectFunc mOnSelCall;

	public void switchBtn(int state)
	{
		if (mText != null)
		{
			mText.enabled = state == 0;
		}
	}

	void OnClick()
	{
		if (isEnable && isActive && mOnSelCall != null)
		{
			mOnSelCall(this);
		}
	}
}
