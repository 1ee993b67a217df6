
// Token: 0x02000244 RID: 580
public class itemstrengthCO : EEJsonObjectInterface
{
	// Token: 0x04001387 RID: 4999
	public string id;

	// Token: 0x04001388 RID: 5000
	public string baseId;

	// Token: 0x04001389 RID: 5001
	public string name = string.Empty;

	// Token: 0x0400138A RID: 5002
	public int att;

	// Token: 0x0400138B RID: 5003
	public int def;

	// Token: 0x0400138C RID: 5004
	public int hp;

	// Token: 0x0400138D RID: 5005
	public int speed;

	// Token: 0x0400138E RID: 5006
	public int xp;

	// Token: 0x0400138F RID: 5007
	public int exp;

	// Token: 0x04001390 RID: 5008
	public int maxExp;

	// Token: 0x04001391 RID: 5009
	public int attImpose;

	// Token: 0x04001392 RID: 5010
	public int hurtImpose;

	// Token: 0x04001393 RID: 5011
	public int exAtt;

	// Token: 0x04001394 RID: 5012
	public int exHurt;

	// Token: 0x04001395 RID: 5013
	public int nextAtt;

	// Token: 0x04001396 RID: 5014
	public int nextDef;

	// Token: 0x04001397 RID: 5015
	public int nextHp;

	// Token: 0x04001398 RID: 5016
	public int nextSpeed;

	// Token: 0x04001399 RID: 5017
	public int nextXp;

	// Token: 0x0400139A RID: 5018
	public int nextAttImpose;

	// Token: 0x0400139B RID: 5019
	public int nextHurtImpose;

	// Token: 0x0400139C RID: 5020
	public int nextExAtt;

	// Token: 0x0400139D RID: 5021
	public int nextExHurt;

	// Token: 0x0400139E RID: 5022
	public int needGold;

	// Token: 0x0400139F RID: 5023
	public string needItem = string.Empty;

	// Token: 0x040013A0 RID: 5024
	public int itemNum;

	// Token: 0x040013A1 RID: 5025
	public int itemLevel;

	// Token: 0x040013A2 RID: 5026
	public int nextItemLevel;

	// Token: 0x040013A3 RID: 5027
	public int needPoint;

	// Token: 0x040013A4 RID: 5028
	public int gd;

	// Token: 0x040013A5 RID: 5029
	public int qhs;

	// Token: 0x040013A6 RID: 5030
	public int goldItemNum;

	// Token: 0x040013A7 RID: 5031
	public int stoneItemNum;

	// Token: 0x0600253E RID: 9534 RVA: 0x000DAADC File Offset: 0x000D8EDC
	public bool fromJson(EEJson json)
	{
		// Reads one upgrade step: current stats, the next step's stats, and the gold, item and
		// point costs. Missing keys are not reported and the result is always true.
		json.getValue("id", out this.id);
		json.getValue("baseId", out this.baseId);
		json.getValue("name", out this.name);
		json.getValue("att", out this.att);
		json.getValue("def", out this.def);
		json.getValue("hp", out this.hp);
		json.getValue("speed", out this.speed);
		json.getValue("xp", out this.xp);
		json.getValue("exp", out this.exp);
		json.getValue("maxExp", out this.maxExp);
		json.getValue("attImpose", out this.attImpose);
		json.getValue("hurtImpose", out this.hurtImpose);
		json.getValue("exAtt", out this.exAtt);
		json.getValue("exHurt", out this.exHurt);
		json.getValue("nextAtt", out this.nextAtt);
		json.getValue("nextDef", out this.nextDef);
		json.getValue("nextHp", out this.nextHp);
		json.getValue("nextSpeed", out this.nextSpeed);
		json.getValue("nextXp", out this.nextXp);
		json.getValue("nextAttImpose", out this.nextAttImpose);
		json.getValue("nextHurtImpose", out this.nextHurtImpose);
		json.getValue("nextExAtt", out this.nextExAtt);
		json.getValue("nextExHurt", out this.nextExHurt);
		json.getValue("needGold", out this.needGold);
		json.getValue("needItem", out this.needItem);
		json.getValue("itemNum", out this.itemNum);
		json.getValue("itemLevel", out this.itemLevel);
		json.getValue("nextItemLevel", out this.nextItemLevel);
		json.getValue("needPoint", out this.needPoint);
		json.getValue("gd", out this.gd);
		json.getValue("qhs", out this.qhs);
		json.getValue("goldItemNum", out this.goldItemNum);
		json.getValue("stoneItemNum", out this.stoneItemNum);
		return true;
	}
}
