
// Token: 0x0200024B RID: 587
public class teXinData : EEJsonObjectInterface
{
	// Token: 0x040013F7 RID: 5111
	public int id;

	// Token: 0x040013F8 RID: 5112
	public int sort;

	// Token: 0x040013F9 RID: 5113
	public int effectid;

	// Token: 0x040013FA RID: 5114
	public int effect;

	// Token: 0x040013FB RID: 5115
	public string name;

	// Token: 0x040013FC RID: 5116
	public string desc;

	// Token: 0x06002554 RID: 9556 RVA: 0x000DB132 File Offset: 0x000D9532
	public bool fromJson(EEJson json)
	{
		// Reads one trait record in whatever key order the feed allows; the result is always true.
		json.getValue("id", out this.id);
		json.getValue("name", out this.name);
		json.getValue("sort", out this.sort);
		json.getValue("effectid", out this.effectid);
		json.getValue("effect", out this.effect);
		json.getValue("desc", out this.desc);
		return true;
	}
}
