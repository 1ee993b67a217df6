using UnityEngine;

// Token: 0x02000237 RID: 567
public class Knapsack : MonoBehaviour
{
	// Token: 0x060024F7 RID: 9463 RVA: 0x000D9E37 File Offset: 0x000D8237
	public Knapsack()
	{
	}

	// Token: 0x060024F8 RID: 9464 RVA: 0x000D9E3F File Offset: 0x000D823F
	private void Start()
	{
		this.showGoods = base.GetComponentsInChildren<KnapsackGoods>();
	}

	// Token: 0x060024F9 RID: 9465 RVA: 0x000D9E50 File Offset: 0x000D8250
	public void ShowGoods()
	{
		// Bounded by goods, not by the slot count, so more goods than child slots throws an index
		// error. Slots past the goods count keep their previous content.
		for (int i = 0; i < this.goods.Length; i++)
		{
			// The goods is assigned before the call is queued, so the slot's ShowGoods sees the
			// new item when it runs a frame later.
			this.showGoods[i].goods = this.goods[i];
			this.showGoods[i].useMothd("ShowGoods");
		}
	}

	// Token: 0x060024FA RID: 9466 RVA: 0x000D9EA4 File Offset: 0x000D82A4
	public void InitGoods()
	{
		for (int i = 0; i < this.showGoods.Length; i++)
		{
			// Queues the hide on every slot found in Start; InitGoods before Start has filled
			// showGoods throws.
			this.showGoods[i].useMothd("Invisible");
		}
	}

	// Token: 0x060024FB RID: 9467 RVA: 0x000D9ED4 File Offset: 0x000D82D4
	private void Update()
	{
	}

	// Token: 0x04001327 RID: 4903
	public KnapsackGoods[] showGoods;

	// Token: 0x04001328 RID: 4904
	public Goods[] goods;
}
