/*
 * Holds one strengthData record read from EEJson: fourteen integer fields and three string fields,
 * each filled from the key of the same name.
 */
using UnityEngine;

public class strengthData : EEJsonObjectInterface
{
	public int type;
	public int qual;
	public int gold;
	public int needItem;
	public int num;
	public int att;
	public int def;
	public int hp;
	public int speed;
	public int xp;
	public int attImpose;
	public int hurtImpose;
	public int exAtt;
	public int exHurt;
	public string attLevelGrow;
	public string defLevelGrow;
	public string hpLevelGrow;

	/// <summary>
	/// Returns true in every case. No getValue result is checked, so a missing key does not make
	/// parsing fail.
	/// </summary>
	public bool fromJson (EEJson json)
	{
		json.getValue ("type", out type);
		json.getValue ("qual", out qual);
		json.getValue ("gold", out gold);
		json.getValue ("needItem", out needItem);
		json.getValue ("num", out num);
		json.getValue ("att", out att);
		json.getValue ("def", out def);
		json.getValue ("hp", out hp);
		json.getValue ("speed", out speed);
		json.getValue ("xp", out xp);
		json.getValue ("attImpose", out attImpose);
		json.getValue ("hurtImpose", out hurtImpose);
		json.getValue ("exAtt", out exAtt);
		json.getValue ("exHurt", out exHurt);
		json.getValue ("attLevelGrow", out attLevelGrow);
		json.getValue ("defLevelGrow", out defLevelGrow);
		json.getValue ("hpLevelGrow", out hpLevelGrow);
		return true;
	}
}
