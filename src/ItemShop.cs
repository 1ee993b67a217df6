// Token: 0x02000236 RID: 566
public class ItemShop
{
	// Token: 0x060024F5 RID: 9461 RVA: 0x000D9E2B File Offset: 0x000D822B
	public ItemShop()
	{
	}

	// Token: 0x04001321 RID: 4897
	public string id;

	// Token: 0x04001322 RID: 4898
	public string baseId;

	// Token: 0x04001323 RID: 4899
	public string roleId;

	// Token: 0x04001324 RID: 4900
	public string name = string.Empty;

	// Token: 0x04001325 RID: 4901
	public int num;

	// Token: 0x04001326 RID: 4902
	public int price;
}
