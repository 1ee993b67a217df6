using UnityEngine;

// Token: 0x0200025F RID: 607
public class BuildInMang : MonoBehaviour
{
	// Token: 0x06002588 RID: 9608 RVA: 0x000DBCE5 File Offset: 0x000DA0E5
	public BuildInMang()
	{
	}

	// Token: 0x06002589 RID: 9609 RVA: 0x000DBCED File Offset: 0x000DA0ED
	private void Start()
	{
	}

	// Token: 0x0600258A RID: 9610 RVA: 0x000DBCEF File Offset: 0x000DA0EF
	private void Update()
	{
	}
}
