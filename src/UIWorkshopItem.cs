using UnityEngine;

/// <summary>
/// One craftable equipment in the workshop grid; a click selects it by mIndex, its place in the
/// grid. Selected, it shows its frame and whether every fragment is held.
/// </summary>
public class UIWorkshopItem : MonoBehaviour
{
	public int mIndex;

	public UITexture mIcon;

	public UILabel2 mName;

	public GameObject mSelectObj;

	public GameObject mCanMakeObj;

	public void setData(WorkshopItemData data)
	{
		if (data != null && GameData.allGoods.ContainsKey(data.equipId))
		{
			Goods goods = GameData.allGoods[data.equipId];
			if (mIcon != null)
			{
				mIcon.aynascMainTexture = IconManager.getEquipIcon(goods.iconName);
			}
			if (mName != null)
			{
				mName.color = TipsBase.GetTipsColor(goods.qual);
				mName.text = goods.name;
			}
		}
		disSelected();
	}

	/// <summary>
	/// Marks the item selected and shows whether it can be made now.
	/// </summary>
	public void canMake(bool can)
	{
		if (mSelectObj != null)
		{
			mSelectObj.SetActive(true);
		}
		if (mCanMakeObj != null)
		{
			mCanMakeObj.SetActive(can);
		}
	}

	public void disSelected()
	{
		if (mSelectObj != null)
		{
			mSelectObj.SetActive(false);
		}
		if (mCanMakeObj != null)
		{
			mCanMakeObj.SetActive(false);
		}
	}

	void OnClick()
	{
		WorkshopSystem.getInstance().onSelecteItem(mIndex);
	}
}
