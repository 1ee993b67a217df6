/*
 * Plain data holder for one reward: four counts and a goods list.
 */
using System.Collections.Generic;

public class InfiniteBattleGiveItem
{
	public int battleSoul;
	public int stone;
	public int addSoul;
	public int soulProp;
	public List<Goods> RewardGoods = new List<Goods>();
}
