
// Token: 0x02000253 RID: 595
public class JingYing : EEJsonObjectInterface
{
	// Token: 0x0400141A RID: 5146
	public int mainGateId;

	// Token: 0x0400141B RID: 5147
	public int gateId;

	// Token: 0x0400141C RID: 5148
	public int gateType;

	// Token: 0x0400141D RID: 5149
	public int refreshTime;

	// Token: 0x0400141E RID: 5150
	public string gName;

	// Token: 0x0400141F RID: 5151
	public string name;

	// Token: 0x04001420 RID: 5152
	public string qual;

	// Token: 0x04001421 RID: 5153
	public string desc1;

	// Token: 0x04001422 RID: 5154
	public string desc2;

	// Token: 0x04001423 RID: 5155
	public string desc3;

	// Token: 0x04001424 RID: 5156
	public string desc4;

	// Token: 0x04001425 RID: 5157
	public string desc5;

	// Token: 0x04001426 RID: 5158
	public string mobName;

	// Token: 0x04001427 RID: 5159
	public string icon;

	// Token: 0x04001428 RID: 5160
	public int exp_reward_givegold;

	// Token: 0x04001429 RID: 5161
	public int exp_reward_giveexp;

	// Token: 0x0400142A RID: 5162
	public string desc6;

	// Token: 0x0400142B RID: 5163
	public int gateSort;

	// Token: 0x0400142C RID: 5164
	public int boxPoint;

	// Token: 0x0400142D RID: 5165
	public int resetPoint;

	// Token: 0x0400142E RID: 5166
	public string iconType;

	// Token: 0x0400142F RID: 5167
	public string iconName;

	// Token: 0x04001430 RID: 5168
	public string recommendLv;

	// Token: 0x04001431 RID: 5169
	public string exp_unlockMainGate_checkrolelevel;

	// Token: 0x04001432 RID: 5170
	public int canReset;

	// Token: 0x04001433 RID: 5171
	public string openPurifiedGate;

	// Token: 0x04001434 RID: 5172
	public string duplicateId;

	// Token: 0x04001435 RID: 5173
	public string duplicateIcon;

	// Token: 0x04001436 RID: 5174
	public int gateNum;

	// Token: 0x04001437 RID: 5175
	public string mainGateIcon;

	// Token: 0x04001438 RID: 5176
	public string nowGateNum;

	// Token: 0x04001439 RID: 5177
	public string modeId;

	// Token: 0x0600255A RID: 9562 RVA: 0x000DB450 File Offset: 0x000D9850
	public bool fromJson(EEJson json)
	{
		// Several numeric-looking values, such as qual, recommendLv, nowGateNum and the unlock
		// level, are read as strings, so any comparison needs a parse first.
		json.getValue("mainGateId", out this.mainGateId);
		json.getValue("gateId", out this.gateId);
		json.getValue("gateType", out this.gateType);
		json.getValue("refreshTime", out this.refreshTime);
		json.getValue("gName", out this.gName);
		json.getValue("name", out this.name);
		json.getValue("qual", out this.qual);
		json.getValue("desc1", out this.desc1);
		json.getValue("desc2", out this.desc2);
		json.getValue("desc3", out this.desc3);
		json.getValue("desc4", out this.desc4);
		json.getValue("desc5", out this.desc5);
		json.getValue("mobName", out this.mobName);
		json.getValue("icon", out this.icon);
		json.getValue("exp_reward_givegold", out this.exp_reward_givegold);
		json.getValue("exp_reward_giveexp", out this.exp_reward_giveexp);
		json.getValue("desc6", out this.desc6);
		json.getValue("gateSort", out this.gateSort);
		json.getValue("boxPoint", out this.boxPoint);
		json.getValue("resetPoint", out this.resetPoint);
		json.getValue("iconType", out this.iconType);
		json.getValue("iconName", out this.iconName);
		json.getValue("recommendLv", out this.recommendLv);
		json.getValue("exp_unlockMainGate_checkrolelevel", out this.exp_unlockMainGate_checkrolelevel);
		json.getValue("canReset", out this.canReset);
		json.getValue("openPurifiedGate", out this.openPurifiedGate);
		json.getValue("duplicateId", out this.duplicateId);
		json.getValue("duplicateIcon", out this.duplicateIcon);
		json.getValue("gateNum", out this.gateNum);
		json.getValue("mainGateIcon", out this.mainGateIcon);
		json.getValue("nowGateNum", out this.nowGateNum);
		json.getValue("modeId", out this.modeId);
		// Always returns true, so a record with missing keys still loads.
		return true;
	}
}
