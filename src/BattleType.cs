/// <summary>
/// Numbered by declaration order from 0 to 4, so inserting a member shifts the later ones.
/// </summary>
public enum BattleType
{
    _Battle_Normal_, //普通战役
    _Battle_Plunder_, //掠夺战役
    _Battle_Kicks_, //乱斗战役
    _Battle_Solicit_, //募武战役
    _Battle_Duel_, //决斗战役
}
