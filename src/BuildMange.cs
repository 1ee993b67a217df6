using System.Collections;
using UnityEngine;

// Token: 0x02000260 RID: 608
public class BuildMange : MonoBehaviour
{
	// Token: 0x0600258C RID: 9612 RVA: 0x000DBCF1 File Offset: 0x000DA0F1
	public BuildMange()
	{
	}

	// Token: 0x0600258D RID: 9613 RVA: 0x000DBCF9 File Offset: 0x000DA0F9
	private void Start()
	{
	}

	// Token: 0x0600258E RID: 9614 RVA: 0x000DBCFB File Offset: 0x000DA0FB
	private void Update()
	{
	}

	// Token: 0x0600258F RID: 9615 RVA: 0x000DBCFD File Offset: 0x000DA0FD
	public void InitBuild()
	{
		// The loop body is empty, but build must not be null or reading its Length throws.
		for (int i = 0; i < this.build.Length; i++)
		{
		}
	}

	// Token: 0x04001450 RID: 5200
	public Building[] build;

	// Token: 0x04001451 RID: 5201
	public ArrayList builds = new ArrayList();
}
