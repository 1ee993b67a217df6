using UnityEngine;

// Token: 0x0200023E RID: 574
public class StoreGoods : MonoBehaviour
{
	// Token: 0x06002523 RID: 9507 RVA: 0x000DA5F0 File Offset: 0x000D89F0
	public StoreGoods()
	{
	}

	// Token: 0x17000A22 RID: 2594
	public ItemShop goods { get; set; }

	// Token: 0x06002526 RID: 9510 RVA: 0x000DA60F File Offset: 0x000D8A0F
	public void ShowGood()
	{
		// With no offer assigned the labels keep whatever they showed before.
		if (this.goods != null)
		{
			this.goodsName.text = this.goods.name.ToString();
			this.howMoeny.text = this.goods.price.ToString();
		}
	}

	// Token: 0x06002527 RID: 9511 RVA: 0x000DA64F File Offset: 0x000D8A4F
	private void Start()
	{
	}

	// Token: 0x06002528 RID: 9512 RVA: 0x000DA651 File Offset: 0x000D8A51
	private void Update()
	{
	}

	// Token: 0x0400135C RID: 4956
	public UILabel goodsName;

	// Token: 0x0400135D RID: 4957
	public UISprite goodsIcon;

	// Token: 0x0400135E RID: 4958
	public UILabel howMoeny;

	// Token: 0x0400135F RID: 4959
	public UILabel count;
}
