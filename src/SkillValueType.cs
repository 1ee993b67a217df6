/// <summary>
/// Fighter state (buff) types as the battle data sends them; the numbers are those of BuffState
/// and DamageController (3 bleed, 4 poison, 5/12 attack, 6/13 defence, 9 whirlwind, 11 stun).
/// </summary>
public enum SkillValueType
{
	HERO_STATE_HIT = 3,
	HERO_STATE_POSION = 4,
	HERO_STATE_GUN = 5,
	HERO_STATE_ARMOR = 6,
	HERO_STATE_XUANFENG = 9,
	HERO_STATE_SHANGLING = 11,
	HERO_STATE_GUN2 = 12,
	HERO_STATE_ARMOR2 = 13,
}
