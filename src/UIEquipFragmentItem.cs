using UnityEngine;

/// <summary>
/// One fragment slot of the workshop: the fragment's icon and a count. In the recast view a click
/// on a filled source slot moves one unit into the first empty target slot, and a click on a
/// filled target slot (mLinkItem set) gives it back; the result slot and the create view's slots
/// take no clicks.
/// </summary>
public class UIEquipFragmentItem : MonoBehaviour
{
	public UITexture mIcon;

	public UILabel2 mNumText;

	/// <summary>
	/// The source slot a target slot's unit came from; null for a source slot. Emptying the slot
	/// keeps it, since WorkshopRecastUI empties a target slot before giving the unit back.
	/// </summary>
	public UIEquipFragmentItem mLinkItem;

	private EquipFragmentData mData;

	private int mNumber;

	private int mIndex;

	private bool mEnable = true;

	/// <summary>
	/// null empties the slot; otherwise the count starts at the number held in the fragment bag.
	/// </summary>
	public void setData(EquipFragmentData data)
	{
		mData = data;
		if (mData == null)
		{
			if (mIcon != null)
			{
				mIcon.gameObject.SetActive(false);
			}
			setNumber(0);
			return;
		}
		mIndex = mData.index;
		if (mIcon != null && GameData.allGoods.ContainsKey(mData.goodsId))
		{
			mIcon.gameObject.SetActive(true);
			mIcon.aynascMainTexture = IconManager.getEquipIcon(GameData.allGoods[mData.goodsId].iconName);
		}
		setNumber(mData.linkGoods != null ? mData.linkGoods.num : 0);
	}

	public EquipFragmentData getData()
	{
		return mData;
	}

	public bool isEmpty()
	{
		return mData == null;
	}

	public void setNumber(int number)
	{
		mNumber = number;
		if (mNumText != null)
		{
			mNumText.text = number.ToString();
		}
	}

	public int getNumber()
	{
		return mNumber;
	}

	/// <summary>
	/// A disabled slot is drawn grey and takes no clicks.
	/// </summary>
	public void setEnable(bool enable)
	{
		mEnable = enable;
		if (mIcon != null)
		{
			mIcon.color = enable ? Color.white : Color.grey;
		}
	}

	/// <summary>
	/// The fragment's place among its equipment's fragments.
	/// </summary>
	public void setIndex(int index)
	{
		mIndex = index;
	}

	void OnClick()
	{
		WorkshopRecastUI recast = NGUITools.FindInParents<WorkshopRecastUI>(gameObject);
		if (!mEnable || recast == null || recast.mResultItem == this || mData == null)
		{
			return;
		}
		if (mLinkItem != null)
		{
			WorkshopSystem.getInstance().onRemoveFragToChange(this);
		}
		else if (mNumber > 0)
		{
			WorkshopSystem.getInstance().onAddFragToChange(this);
		}
	}
}
