using System.Collections.Generic;

// Token: 0x02000252 RID: 594
public class FuBen
{
	// Token: 0x04001415 RID: 5141
	public string duplicateId;

	// Token: 0x04001416 RID: 5142
	public string duplicateIcon;

	// Token: 0x04001417 RID: 5143
	public int gateNum;

	// Token: 0x04001418 RID: 5144
	public string name;

	// Token: 0x04001419 RID: 5145
	public List<JingYing> temps = new List<JingYing>();
}
