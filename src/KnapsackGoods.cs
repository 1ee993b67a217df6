using System;
using System.Collections;
using UnityEngine;

// Token: 0x02000238 RID: 568
public class KnapsackGoods : MonoBehaviour
{
	// Token: 0x060024FD RID: 9469 RVA: 0x000D9F3F File Offset: 0x000D833F
	public KnapsackGoods()
	{
	}

	// Token: 0x060024FE RID: 9470 RVA: 0x000D9F47 File Offset: 0x000D8347
	public void useMothd(string mothdName)
	{
		// Queued rather than called so the call happens from this object's own Update; the same
		// name may be queued more than once.
		this.mothd.Add(mothdName);
	}

	// Token: 0x060024FF RID: 9471 RVA: 0x000D9F55 File Offset: 0x000D8355
	public void ShowGoods()
	{
	}

	// Token: 0x06002500 RID: 9472 RVA: 0x000D9F57 File Offset: 0x000D8357
	public void Invisible()
	{
	}

	// Token: 0x06002501 RID: 9473 RVA: 0x000D9F5C File Offset: 0x000D835C
	private void Update()
	{
		// i never advances; each pass removes the first queued name, so the loop drains the whole
		// queue in queue order.
		int i = 0;
		while (i < this.mothd.Count)
		{
			string text = (string)this.mothd[i];
			this.mothd.Remove(text);
			// Each call runs about 0.1 seconds later, not in this frame.
			base.Invoke(text, 0.1f);
		}
	}

	// Token: 0x04001329 RID: 4905
	public Goods goods;

	// Token: 0x0400132A RID: 4906
	public ArrayList mothd = new ArrayList();
}
