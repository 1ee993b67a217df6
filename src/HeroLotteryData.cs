/*
 * Holds one lottery row for a book, filled from JSON keys of the same names; HeroLottery uses type
 * to place it on a book, rollTimes as its pick count and the two prices for its label.
 */
using UnityEngine;

public class HeroLotteryData : EEJsonObjectInterface  {

	public int rewardId;
	public int type;
	public int exp_price_subgold;
	public int exp_price_subpoint;
	public int rollTimes;
	public int giveBox1;
	public int giveBox2;
	public int giveBox3;
	public int sort;
	public string note;
	public HeroLotteryData()
	{

	}
	/// <summary>
	/// Returns true whatever keys are present.
	/// </summary>
	public bool fromJson(EEJson json)
	{
		json.getValue("rewardId",out rewardId);
		json.getValue("type",out type);
		json.getValue("exp_price_subgold",out exp_price_subgold);
		json.getValue("exp_price_subpoint",out exp_price_subpoint);
		json.getValue("rollTimes",out rollTimes);
		json.getValue("giveBox1",out giveBox1);
		json.getValue("giveBox2",out giveBox2);
		json.getValue("giveBox3",out giveBox3);
		json.getValue("sort",out sort);
		json.getValue("note",out note);
		return true;
	}
}
