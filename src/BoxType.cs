/// <summary>
/// The battle-result names of the reward box types: the same values as BOXCONTENTTYPE.
/// </summary>
public enum BoxType
{
	goods = BOXCONTENTTYPE.items,
	hero = BOXCONTENTTYPE.sr,
	rivalHero = BOXCONTENTTYPE.ssr,
	mint = BOXCONTENTTYPE.infos,
}
