using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoxCOTests
{
	// Reads a reward box as the server sends it and applies it, as every reward reply does.
	static BoxCO Apply(string json)
	{
		BoxCO box = new BoxCO();
		Assert.True(box.fromJson(EEJsonCreator.parse(json)));
		BoxCO.AddBoxCOContent(box);
		return box;
	}

	// Templates the box reads, and the persistent main manager whose screens a box refreshes.
	static void Templates()
	{
		EngineLoop.Reset();
		GameData.mainMange = new GameObject("MainMange").AddComponent<MainMange>();
		GameData.allGoods = new Dictionary<string, Goods>();
		GameData.allGoods["1001"] = new Goods { baseId = "1001", name = "sword" };
		GameData.allGoods["2001"] = new Goods { baseId = "2001", name = "shard" };
		GameData.allGoods["3001"] = new Goods { baseId = "3001", name = "soul", rechargeHero = 7, getHeroNeedNum = 10 };
		GameData.heroData2 = new Dictionary<int, HeroObject>();
		GameData.heroData2[7] = new HeroObject { baseId = 7, qual = 3, groupid = 70 };
		GameData.heros = new HeroObject[0];
		GameData.BBGoods = new List<Goods>();
		GameData.CPGoods = new List<Goods>();
		GameData.role = new Role();
	}

	// Items: a new bag item is added; a held fragment takes the box's count, which is the new total.
	[Fact]
	public void AnItemsBoxFillsTheBagAndSetsFragmentTotals()
	{
		Templates();
		GameData.CPGoods.Add(new Goods { id = "c1", baseId = "2001", num = 2 });

		BoxCO box = Apply("{\"id\":\"b\",\"type\":1,\"content\":[{\"id\":\"g1\",\"baseId\":\"1001\",\"num\":1,\"location\":2},"
			+ "{\"id\":\"c1\",\"baseId\":\"2001\",\"num\":5,\"location\":3}]}");

		Assert.Equal("sword", box.goods[0].name);
		Assert.Equal("g1", GameData.BBGoods[0].id);
		Assert.Single(GameData.CPGoods);
		Assert.Equal(5, GameData.CPGoods[0].num);
	}

	[Fact]
	public void BothHeroBoxTypesAddTheirHeroes()
	{
		Templates();

		Apply("{\"id\":\"b\",\"type\":2,\"content\":[{\"id\":\"h1\",\"baseId\":7,\"name\":\"a\"}]}");
		Apply("{\"id\":\"b\",\"type\":3,\"content\":[{\"id\":\"h2\",\"baseId\":7,\"name\":\"b\"}]}");

		Assert.Equal(2, GameData.heros.Length);
		Assert.Equal(70, GameData.heros[1].groupid);
	}

	[Fact]
	public void AHeroSoulBoxAddsSoulsToTheRole()
	{
		Templates();

		Apply("{\"id\":\"b\",\"type\":4,\"content\":[{\"id\":70,\"num\":3,\"itemId\":\"3001\"}]}");
		Apply("{\"id\":\"b\",\"type\":4,\"content\":[{\"id\":70,\"num\":4,\"itemId\":\"3001\"}]}");

		Assert.Equal(7, GameData.role.heroSoulDic[70].num);
	}

	// Amount boxes add their first value to the total their id names.
	[Fact]
	public void AnAmountBoxAddsToTheTotalItsIdNames()
	{
		Templates();
		GameData.role.gd = 100;

		BoxCO box = Apply("{\"id\":\"gold\",\"type\":5,\"content\":[50]}");

		Assert.Equal(50, box.num);
		Assert.Equal(150, GameData.role.gd);
	}
}
