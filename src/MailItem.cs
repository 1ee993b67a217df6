/*
 * One row of the mail list. setData binds a MailItemData and shows or hides the row's widgets.
 * onSelect marks the data as selected, reports its index to MailSystem and switches to highlighted
 * text and the second background. disSelected clears the flag and restores white text and the
 * first background. The selection flag lives in the shared MailItemData, not on the widget.
 */
using UnityEngine;

public class MailItem : MonoBehaviour
{
    public MailItemData mData;

	public UISprite mOpenFlag;
	public UISprite mHasItemFlag;
	/// <summary>
	/// Index 0 is shown while the row is unselected and index 1 while it is selected, so the array
	/// needs at least two entries.
	/// </summary>
	public GameObject[] mSelectFlagBackground;

	public UILabel mEmailMainTitle;
	public UILabel mEmailMainTitleContent;
	public UILabel mEmailTime;


    public void onSelect()
    {
		// An already selected row ignores further clicks, so MailSystem.onSelectMail is not called
		// twice for the same row.
		if (!mData.mIsSelected)
		{
			mData.mIsSelected = true;
			MailSystem.getInstance().onSelectMail(mData.mIndex);
			
			mEmailMainTitle.color = Color.green;
			mEmailMainTitle.effectStyle = UILabel.Effect.Outline;
			mEmailMainTitle.effectColor = Color.black;
			
			mEmailMainTitleContent.color = Color.green;
			mEmailMainTitleContent.effectStyle = UILabel.Effect.Outline;
			mEmailMainTitleContent.effectColor = Color.black;
			
			
			mSelectFlagBackground[0].SetActive(false);
			mSelectFlagBackground[1].SetActive(true);
		}
    }

    /// <summary>
    /// Clears the flag unconditionally, so it can be called on a row that is already unselected.
    /// </summary>
    public void disSelected()
    {
		mData.mIsSelected = false;
		mEmailMainTitle.color = Color.white;
		mEmailMainTitle.effectStyle = UILabel.Effect.Outline;
		
		mEmailMainTitleContent.effectStyle = UILabel.Effect.Outline;
		mEmailMainTitleContent.color = Color.white;
		
        mSelectFlagBackground[0].SetActive(true);
        mSelectFlagBackground[1].SetActive(false);
    }

    public void setData(MailItemData data)
    {
        mData = data;
        
        // A null data hides every widget and leaves the row blank; mData is then null, so onSelect
        // reads a null mData.
        if (mData == null)
        {
            mOpenFlag.gameObject.SetActive(false);
            mHasItemFlag.gameObject.SetActive(false);
            mEmailMainTitle.gameObject.SetActive(false);
            mEmailMainTitleContent.gameObject.SetActive(false);
            mEmailTime.gameObject.SetActive(false);
            mHasItemFlag.gameObject.SetActive(false);
        }
        else
        {
            mOpenFlag.gameObject.SetActive(true);
            mHasItemFlag.gameObject.SetActive(true);
            mEmailMainTitle.gameObject.SetActive(true);
            mEmailMainTitleContent.gameObject.SetActive(true);
            mEmailTime.gameObject.SetActive(true);
            mHasItemFlag.gameObject.SetActive(true);
			
			// Only MailStates.UNREAD gets the first sprite; every other state gets the second.
			if (mData.mMailData.state == (int)MailStates.UNREAD)
			{
				mOpenFlag.spriteName = "NewUI_v001_YJ_Tub";
			}
			else
			{
				mOpenFlag.spriteName = "NewUI_v001_YJ_Tub1";
			}
			
            mEmailMainTitleContent.text = mData.mMailData.title;
            // An attachState of exactly 1 keeps the attachment marker; any other value hides it,
            // overriding the SetActive(true) just above.
            if (mData.mMailData.attachState == 1)
            { 
                mHasItemFlag.gameObject.SetActive(true);
            }
            else
            {
                mHasItemFlag.gameObject.SetActive(false);
            }
            mEmailTime.text = data.mMailData.sendTime;
        }
    }

}
