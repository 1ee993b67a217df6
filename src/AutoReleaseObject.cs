using System;
using UnityEngine;

// Token: 0x0200025C RID: 604
public class AutoReleaseObject : MonoBehaviour
{
	// Token: 0x0600257D RID: 9597 RVA: 0x000DBB49 File Offset: 0x000D9F49
	public AutoReleaseObject()
	{
	}

	// Token: 0x0600257E RID: 9598 RVA: 0x000DBB51 File Offset: 0x000D9F51
	private void Start()
	{
	}

	// Token: 0x0600257F RID: 9599 RVA: 0x000DBB53 File Offset: 0x000D9F53
	public void AutoReleaseSelf(float time)
	{
		// Destruction is scheduled, so the object lives for time more seconds. A later call adds
		// another Invoke rather than replacing the first.
		base.Invoke("Release", time);
	}

	// Token: 0x06002580 RID: 9600 RVA: 0x000DBB61 File Offset: 0x000D9F61
	public void Release()
	{
		// Destroys the whole GameObject, including its other components and children.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
