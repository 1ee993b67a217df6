
// Token: 0x02000234 RID: 564
public class SortName : EEJsonObjectInterface
{
	// Token: 0x060024F2 RID: 9458 RVA: 0x000D9DE4 File Offset: 0x000D81E4
	public SortName()
	{
	}

	// Token: 0x04001319 RID: 4889
	public int sort;

	// Token: 0x0400131A RID: 4890
	public string name;

	// Token: 0x060024F3 RID: 9459 RVA: 0x000D9DEC File Offset: 0x000D81EC
	public bool fromJson(EEJson json)
	{
		// Always returns true; missing keys are not reported.
		json.getValue("sort", out this.sort);
		json.getValue("name", out this.name);
		return true;
	}
}
