using UnityEngine;

// Token: 0x0200023F RID: 575
public class StoreItem : MonoBehaviour
{
	// Token: 0x0600252A RID: 9514 RVA: 0x000DA652 File Offset: 0x000D8A52
	public StoreItem()
	{
	}

	// Token: 0x0600252B RID: 9515 RVA: 0x000DA65A File Offset: 0x000D8A5A
	private void Start()
	{
	}

	// Token: 0x0600252C RID: 9516 RVA: 0x000DA65C File Offset: 0x000D8A5C
	private void Update()
	{
	}

	// Token: 0x0600252D RID: 9517 RVA: 0x000DA65E File Offset: 0x000D8A5E
	public void Cloes()
	{
		// isSelete[0] is the unselected look and [1] the selected one; both entries must exist.
		this.isShow = false;
		this.isSelete[0].SetActive(true);
		this.isSelete[1].SetActive(false);
	}

	// Token: 0x0600252E RID: 9518 RVA: 0x000DA685 File Offset: 0x000D8A85
	public void Selete()
	{
		if (!this.isShow)
		{
			// The manager is told first, so it can reset the previous selection before this one
			// marks itself shown. Repeated clicks on an already shown item do nothing.
			this.mange.Selete();
			this.isShow = true;
			this.isSelete[1].SetActive(true);
			this.isSelete[0].SetActive(false);
		}
	}

	// Token: 0x0600252F RID: 9519 RVA: 0x000DA6C0 File Offset: 0x000D8AC0
	public void SetData()
	{
		this.icon.aynascMainTexture = IconManager.getEquipIcon(this.st.itemName);
		// A positive gold price wins; otherwise the point price is shown even if it is zero. jq is
		// the gold icon and yb the point icon.
		if (this.st.exp_price_subgold > 0)
		{
			this.sl.text = this.st.exp_price_subgold.ToString();
			this.yb.SetActive(false);
			this.jq.SetActive(true);
		}
		else
		{
			this.jq.SetActive(false);
			this.yb.SetActive(true);
			this.sl.text = this.st.exp_price_subpoint.ToString();
		}
		if (this.st.hot == 1)
		{
			this.rm.SetActive(true);
		}
		else
		{
			this.rm.SetActive(false);
		}
		// A discount overwrites the price text set above, with the same icon pairing.
		if (this.st.discount == 1)
		{
			this.dz.SetActive(true);
			if (this.st.exp_discountPrice_subgold > 0)
			{
				this.sl.text = this.st.exp_discountPrice_subgold.ToString();
				this.yb.SetActive(false);
				this.jq.SetActive(true);
			}
			else
			{
				this.jq.SetActive(false);
				this.yb.SetActive(true);
				this.sl.text = this.st.exp_discountPrice_subpoint.ToString();
			}
		}
		else
		{
			this.dz.SetActive(false);
		}
		this.tips.text = this.st.name;
		// vipType is mapped to a VIP level. A vipType with no mapping leaves the panel in whatever
		// state it had before.
		if (this.st.vipType > 0)
		{
			if (GameData.VipTypeToVip.ContainsKey(this.st.vipType))
			{
				int num = GameData.VipTypeToVip[this.st.vipType];
				this.VIPPanel.SetActive(num > 0);
				// The tens digit sprite shows only for level 10 and above. Example: level 12 gives
				// sVip1 and sVip2; level 7 hides the first sprite and gives sVip7.
				this.VipSprite[0].gameObject.SetActive(num >= 10);
				if (num >= 10)
				{
					this.VipSprite[0].spriteName = "sVip" + (num / 10).ToString();
				}
				this.VipSprite[1].spriteName = "sVip" + (num % 10).ToString();
			}
		}
		else
		{
			this.VIPPanel.SetActive(false);
		}
	}

	// Token: 0x04001361 RID: 4961
	public Store st;

	// Token: 0x04001362 RID: 4962
	public StoreMang mange;

	// Token: 0x04001363 RID: 4963
	public bool isShow;

	// Token: 0x04001364 RID: 4964
	public GameObject[] isSelete;

	// Token: 0x04001365 RID: 4965
	public UITexture icon;

	// Token: 0x04001366 RID: 4966
	public GameObject dz;

	// Token: 0x04001367 RID: 4967
	public GameObject rm;

	// Token: 0x04001368 RID: 4968
	public UILabel tips;

	// Token: 0x04001369 RID: 4969
	public GameObject jq;

	// Token: 0x0400136A RID: 4970
	public GameObject yb;

	// Token: 0x0400136B RID: 4971
	public UILabel sl;

	// Token: 0x0400136C RID: 4972
	public GameObject VIPPanel;

	// Token: 0x0400136D RID: 4973
	public UISprite[] VipSprite;
}
