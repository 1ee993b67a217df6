
// Token: 0x0200023A RID: 570
public class Store : EEJsonObjectInterface
{
	// Token: 0x0400132C RID: 4908
	public int id;

	// Token: 0x0400132D RID: 4909
	public int type;

	// Token: 0x0400132E RID: 4910
	public int subType;

	// Token: 0x0400132F RID: 4911
	public string goods;

	// Token: 0x04001330 RID: 4912
	public int goodsNum;

	// Token: 0x04001331 RID: 4913
	public int goodsType;

	// Token: 0x04001332 RID: 4914
	public int openBox;

	// Token: 0x04001333 RID: 4915
	public int buyLimit;

	// Token: 0x04001334 RID: 4916
	public int exp_price_subgold;

	// Token: 0x04001335 RID: 4917
	public int exp_price_subpoint;

	// Token: 0x04001336 RID: 4918
	public int exp_price_subitem;

	// Token: 0x04001337 RID: 4919
	public int exp_price_subitemnum;

	// Token: 0x04001338 RID: 4920
	public int exp_price_subhero;

	// Token: 0x04001339 RID: 4921
	public int exp_price_subheronum;

	// Token: 0x0400133A RID: 4922
	public int discount;

	// Token: 0x0400133B RID: 4923
	public int exp_discountPrice_subgold;

	// Token: 0x0400133C RID: 4924
	public int exp_discountPrice_subpoint;

	// Token: 0x0400133D RID: 4925
	public int show;

	// Token: 0x0400133E RID: 4926
	public string name;

	// Token: 0x0400133F RID: 4927
	public string tips;

	// Token: 0x04001340 RID: 4928
	public int hot;

	// Token: 0x04001341 RID: 4929
	public string iconPath;

	// Token: 0x04001342 RID: 4930
	public string itemName;

	// Token: 0x04001343 RID: 4931
	public int use;

	// Token: 0x04001344 RID: 4932
	public int vipType;

	// Token: 0x06002508 RID: 9480 RVA: 0x000D9FE0 File Offset: 0x000D83E0
	public bool fromJson(EEJson json)
	{
		// Fields are read one by one with no checks; the price and discount fields are later read
		// as alternatives, with a positive gold value taking precedence over points.
		json.getValue("id", out this.id);
		json.getValue("type", out this.type);
		json.getValue("subType", out this.subType);
		json.getValue("goods", out this.goods);
		json.getValue("goodsNum", out this.goodsNum);
		json.getValue("goodsType", out this.goodsType);
		json.getValue("openBox", out this.openBox);
		json.getValue("buyLimit", out this.buyLimit);
		json.getValue("exp_price_subgold", out this.exp_price_subgold);
		json.getValue("exp_price_subpoint", out this.exp_price_subpoint);
		json.getValue("exp_price_subitem", out this.exp_price_subitem);
		json.getValue("exp_price_subitemnum", out this.exp_price_subitemnum);
		json.getValue("exp_price_subhero", out this.exp_price_subhero);
		json.getValue("exp_price_subheronum", out this.exp_price_subheronum);
		json.getValue("discount", out this.discount);
		json.getValue("exp_discountPrice_subgold", out this.exp_discountPrice_subgold);
		json.getValue("exp_discountPrice_subpoint", out this.exp_discountPrice_subpoint);
		json.getValue("show", out this.show);
		json.getValue("name", out this.name);
		json.getValue("tips", out this.tips);
		json.getValue("hot", out this.hot);
		json.getValue("iconPath", out this.iconPath);
		json.getValue("itemName", out this.itemName);
		json.getValue("vipType", out this.vipType);
		// Always returns true, so a malformed entry still counts as loaded.
		json.getValue("use", out this.use);
		return true;
	}
}
