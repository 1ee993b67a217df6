using System;

// Token: 0x02000221 RID: 545
public class Goods : EEJsonObjectInterface, IComparable
{
	// Token: 0x040012CD RID: 4813
	public string icon;

	// Token: 0x040012CE RID: 4814
	public string id;

	// Token: 0x040012CF RID: 4815
	public string heroId;

	// Token: 0x040012D0 RID: 4816
	public string roleId;

	// Token: 0x040012D1 RID: 4817
	public string baseId;

	// Token: 0x040012D2 RID: 4818
	public string name = string.Empty;

	// Token: 0x040012D3 RID: 4819
	public int itemType;

	// Token: 0x040012D4 RID: 4820
	public int subType;

	// Token: 0x040012D5 RID: 4821
	public int sort;

	// Token: 0x040012D6 RID: 4822
	public int qual;

	// Token: 0x040012D7 RID: 4823
	public int num;

	// Token: 0x040012D8 RID: 4824
	public int itemLevel;

	// Token: 0x040012D9 RID: 4825
	public int bindState;

	// Token: 0x040012DA RID: 4826
	public int useTimes;

	// Token: 0x040012DB RID: 4827
	public string validTime = string.Empty;

	// Token: 0x040012DC RID: 4828
	public int score;

	// Token: 0x040012DD RID: 4829
	public int isIdentify;

	// Token: 0x040012DE RID: 4830
	public int durable;

	// Token: 0x040012DF RID: 4831
	public int hole;

	// Token: 0x040012E0 RID: 4832
	public string effect = string.Empty;

	// Token: 0x040012E1 RID: 4833
	public int location;

	// Token: 0x040012E2 RID: 4834
	public int hp;

	// Token: 0x040012E3 RID: 4835
	public int xp;

	// Token: 0x040012E4 RID: 4836
	public int att;

	// Token: 0x040012E5 RID: 4837
	public int def;

	// Token: 0x040012E6 RID: 4838
	public int speed;

	// Token: 0x040012E7 RID: 4839
	public string iconName;

	// Token: 0x040012E8 RID: 4840
	public int grid;

	// Token: 0x040012E9 RID: 4841
	public string readme1;

	// Token: 0x040012EA RID: 4842
	public string readme2;

	// Token: 0x040012EB RID: 4843
	public string readme3;

	// Token: 0x040012EC RID: 4844
	public int jg;

	// Token: 0x040012ED RID: 4845
	public int qhs;

	// Token: 0x040012EE RID: 4846
	public int attImpose;

	// Token: 0x040012EF RID: 4847
	public int exAtt;

	// Token: 0x040012F0 RID: 4848
	public int exHurt;

	// Token: 0x040012F1 RID: 4849
	public bool isSelect;

	// Token: 0x040012F2 RID: 4850
	public int exp;

	// Token: 0x040012F3 RID: 4851
	public int itemSort;

	// Token: 0x040012F4 RID: 4852
	public int delGold;

	// Token: 0x040012F5 RID: 4853
	public int delStone;

	// Token: 0x040012F6 RID: 4854
	public int hurtImpose;

	// Token: 0x040012F7 RID: 4855
	public int rechargeHero;

	// Token: 0x040012F8 RID: 4856
	public int getHeroNeedNum;

	// Token: 0x040012F9 RID: 4857
	public int growType;

	// Token: 0x040012FA RID: 4858
	public string growProp;

	// Token: 0x040012FB RID: 4859
	public string baptizeStone;

	// Token: 0x040012FC RID: 4860
	public int canEvolution;

	// Token: 0x040012FD RID: 4861
	public string evolutionItem;

	// Token: 0x040012FE RID: 4862
	public string evolutionStone;

	// Token: 0x040012FF RID: 4863
	public string nextItem;

	// Token: 0x04001300 RID: 4864
	public int canSale;

	// Token: 0x04001301 RID: 4865
	public int showUse;

	// Token: 0x0600244F RID: 9295 RVA: 0x000D436C File Offset: 0x000D276C
	public void GetDate()
	{
		// Every field below is copied from the shared template entry for baseId, which must
		// already be in GameData.allGoods or the indexer throws. Fields not listed here keep their
		// per-instance values.
		this.name = GameData.allGoods[this.baseId].name;
		this.iconName = GameData.allGoods[this.baseId].iconName;
		this.sort = GameData.allGoods[this.baseId].sort;
		this.readme1 = GameData.allGoods[this.baseId].readme1;
		this.readme2 = GameData.allGoods[this.baseId].readme2;
		this.effect = GameData.allGoods[this.baseId].effect;
		this.xp = GameData.allGoods[this.baseId].xp;
		this.baptizeStone = GameData.allGoods[this.baseId].baptizeStone;
		this.canEvolution = GameData.allGoods[this.baseId].canEvolution;
		this.evolutionItem = GameData.allGoods[this.baseId].evolutionItem;
		this.evolutionStone = GameData.allGoods[this.baseId].evolutionStone;
		this.nextItem = GameData.allGoods[this.baseId].nextItem;
		this.canSale = GameData.allGoods[this.baseId].canSale;
		this.showUse = GameData.allGoods[this.baseId].showUse;
	}

	// Token: 0x06002450 RID: 9296 RVA: 0x000D44F4 File Offset: 0x000D28F4
	public Goods Copy()
	{
		// Only the fields up to exp are copied; itemSort, delGold, delStone, the grow, evolution
		// and sale fields keep their defaults in the copy. Reference-type fields share the same
		// string instances.
		return new Goods
		{
			icon = this.icon,
			id = this.id,
			heroId = this.heroId,
			roleId = this.roleId,
			baseId = this.baseId,
			name = this.name,
			itemType = this.itemType,
			subType = this.subType,
			sort = this.sort,
			qual = this.qual,
			num = this.num,
			itemLevel = this.itemLevel,
			bindState = this.bindState,
			useTimes = this.useTimes,
			validTime = this.validTime,
			score = this.score,
			isIdentify = this.isIdentify,
			durable = this.durable,
			hole = this.hole,
			effect = this.effect,
			location = this.location,
			hp = this.hp,
			xp = this.xp,
			att = this.att,
			def = this.def,
			speed = this.speed,
			iconName = this.iconName,
			grid = this.grid,
			readme1 = this.readme1,
			readme2 = this.readme2,
			readme3 = this.readme3,
			jg = this.jg,
			qhs = this.qhs,
			attImpose = this.attImpose,
			exAtt = this.exAtt,
			exHurt = this.exHurt,
			isSelect = this.isSelect,
			exp = this.exp
		};
	}

	// Token: 0x06002451 RID: 9297 RVA: 0x000D4794 File Offset: 0x000D2B94
	public int CompareTo(object obj)
	{
		// Orders by grid slot, so sorting an array puts items in slot order. A non-Goods or null
		// argument leaves goods null and the next line throws.
		Goods goods = obj as Goods;
		return this.grid.CompareTo(goods.grid);
	}

	// Token: 0x06002452 RID: 9298 RVA: 0x000D47BC File Offset: 0x000D2BBC
	public static string GetQualImgName(int qual)
	{
		string empty = string.Empty;
		// Maps quality 1 to 5 onto sprite name parts; any other value returns an empty string, so
		// callers get no sprite rather than an error.
		switch (qual)
		{
		case 1:
			empty = "bai";
			break;
		case 2:
			empty = "lv";
			break;
		case 3:
			empty = "lan";
			break;
		case 4:
			empty = "zi";
			break;
		case 5:
			empty = "cheng";
			break;
		}
		return empty;
	}

	// Token: 0x06002453 RID: 9299 RVA: 0x000D4818 File Offset: 0x000D2C18
	public static string GetBackgroundName(int type)
	{
		// Types 0 to 4 pick a frame sprite; any other type yields an empty string.
		string empty = string.Empty;
		switch (type)
		{
		case 0:
			empty = "NewUI_v001_rw_kk";
			break;
		case 1:
			empty = "NewUI_v001_rw_kwq";
			break;
		case 2:
			empty = "NewUI_v001_rw_kfj";
			break;
		case 3:
			empty = "NewUI_v001_rw_kbw";
			break;
		case 4:
			empty = "NewUI_v001_rw_kmj";
			break;
		}
		return empty;
	}

	// Token: 0x06002454 RID: 9300 RVA: 0x000D4874 File Offset: 0x000D2C74
	public bool fromJson(EEJson json)
	{
		// Every key is read independently; a missing key leaves the field as getValue sets it, and
		// the method always reports success.
		json.getValue("icon", out this.icon);
		json.getValue("id", out this.id);
		json.getValue("heroId", out this.heroId);
		json.getValue("roleId", out this.roleId);
		json.getValue("baseId", out this.baseId);
		json.getValue("name", out this.name);
		json.getValue("itemType", out this.itemType);
		json.getValue("subType", out this.subType);
		json.getValue("qual", out this.qual);
		json.getValue("num", out this.num);
		json.getValue("itemLevel", out this.itemLevel);
		json.getValue("bindState", out this.bindState);
		json.getValue("useTimes", out this.useTimes);
		json.getValue("validTime", out this.validTime);
		json.getValue("score", out this.score);
		json.getValue("isIdentify", out this.isIdentify);
		json.getValue("durable", out this.durable);
		json.getValue("hole", out this.hole);
		json.getValue("effect", out this.effect);
		json.getValue("location", out this.location);
		json.getValue("hp", out this.hp);
		json.getValue("xp", out this.xp);
		json.getValue("att", out this.att);
		json.getValue("def", out this.def);
		json.getValue("speed", out this.speed);
		json.getValue("iconName", out this.iconName);
		json.getValue("grid", out this.grid);
		json.getValue("jg", out this.jg);
		json.getValue("qhs", out this.qhs);
		json.getValue("attImpose", out this.attImpose);
		json.getValue("exAtt", out this.exAtt);
		json.getValue("exHurt", out this.exHurt);
		json.getValue("exp", out this.exp);
		json.getValue("itemSort", out this.itemSort);
		json.getValue("delGold", out this.delGold);
		json.getValue("delStone", out this.delStone);
		json.getValue("hurtImpose", out this.hurtImpose);
		json.getValue("rechargeHero", out this.rechargeHero);
		json.getValue("getHeroNeedNum", out this.getHeroNeedNum);
		json.getValue("growType", out this.growType);
		json.getValue("growProp", out this.growProp);
		json.getValue("baptizeStone", out this.baptizeStone);
		json.getValue("canEvolution", out this.canEvolution);
		json.getValue("evolutionItem", out this.evolutionItem);
		json.getValue("evolutionStone", out this.evolutionStone);
		json.getValue("nextItem", out this.nextItem);
		json.getValue("canSale", out this.canSale);
		json.getValue("showUse", out this.showUse);
		json.getValue("sort", out this.sort);
		json.getValue("readme1", out this.readme1);
		json.getValue("readme2", out this.readme2);
		json.getValue("readme3", out this.readme3);
		return true;
	}

	// Token: 0x06002455 RID: 9301 RVA: 0x000D4C40 File Offset: 0x000D3040
	public static Goods[] GetArray(EEJson json, string key)
	{
		// A missing key leaves arrayJson null, which the overload turns into a null result rather
		// than an empty array.
		EEJson arrayJson = null;
		json.getValue(key, out arrayJson);
		return Goods.GetArray(arrayJson);
	}

	// Token: 0x06002456 RID: 9302 RVA: 0x000D4C6C File Offset: 0x000D306C
	public static Goods[] GetArray(EEJson json)
	{
		if (json == null)
		{
			return null;
		}
		// One entry per element of the array; an empty array gives a zero-length result, not null.
		Goods[] array = new Goods[json.Count()];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = new Goods();
			array[i].fromJson(json.getAt(i));
		}
		return array;
	}

	// Token: 0x06002457 RID: 9303 RVA: 0x000D4CC0 File Offset: 0x000D30C0
	public static Goods GetGoodsFromJson(EEJson json, string keyName)
	{
		Goods goods = null;
		EEJson goodsJson;
		// An entry that is absent, null or serialises to an empty string yields null instead of a
		// blank Goods, so callers must check for null.
		if (json.getValue(keyName, out goodsJson) && goodsJson != null && !goodsJson.getString().Equals(string.Empty))
		{
			goods = new Goods();
			goods.fromJson(goodsJson);
		}
		return goods;
	}
}
