/// <summary>
/// Where an item is kept (Goods.location): 2 the bag (GameData.BBGoods), 3 the fragments
/// (GameData.CPGoods), as NavLoading sorts them.
/// </summary>
public enum GOODSLOCATION
{
	BB = 2,
	CP = 3,
}
