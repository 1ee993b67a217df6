/// <summary>
/// What a reward box (BoxCO.type, sent by the server) holds; BoxCO.fromJson reads content by it.
/// The values follow the replies: 1 items (gate and duel rewards), 2 a hero and 4 hero souls
/// (hero wanted), 5 amounts keyed by the box id ("gold", "stone", "prac").
/// </summary>
public enum BOXCONTENTTYPE
{
	gold = 0,
	items = 1,
	sr = 2,
	ssr = 3,
	herosoul = 4,
	infos = 5,
	roleHead = 6,
}
