// Stand-in for the game's server: the hero commands: formation, feeding, lottery, wanted, souls, skills, talents, rebirth.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>Hero places a purchase of MarketTemplate 211024 adds.</summary>
		const int HeroPlacesBought = 10;

		public partial class RoleInfo
		{
			/// <summary>Free draws left in the three hero-wanted slots (TalentTemplate 1-3).</summary>
			public int[] wantedNum;
			/// <summary>1 once a slot has had its first paid draw.</summary>
			public int[] wantedFirst = new int[3];
			/// <summary>Hero-wanted score: each draw adds its slot's talentScore, an exchange spends one.</summary>
			public int wantedScore;
		}

		void AddHeroes()
		{
			On(300017, Place);
			On(300009, Feed);
			On(700007, Lottery);
			On(301001, WantedInfo);
			On(301003, WantedDraw);
			On(301005, WantedExchange);
			On(300023, RecruitBySouls);
			On(300027, BreakthroughPreview);
			On(300025, Breakthrough);
			On(300029, UpgradeSkill);
			On(401003, UpgradeTalent);
			On(401005, ResetTalents);
			On(300013, Rebirth);
			purchases[211024] = (role, reply) => { reply["herobox"] = Add(role.info, "wjsx", HeroPlacesBought); };
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleHeroes(RoleInfo role)
		{
			for (int i = 0; i < HeroBaseIds.Length; i++)
			{
				if (i != role.heroIndex)
					role.heros.Add(TemplateHero(role, HeroBaseIds[i]));
			}
			JsonArray owz = role.info["owz"].AsArray();
			owz[1] = 1;
			owz[2] = 1;
			JsonArray ogf = role.info["ogf"].AsArray();
			foreach (int building in new[] { 5, 7, 10, 16 })
			{
				if (!ogf.Any(n => (int)n == building))
					ogf.Add(building);
			}
			AppendIds(role.info, "jytf", "1001,1011");
			AppendIds(role.info, "wjtf", "2001");
			AppendIds(role.info, "jntf", "3001");
			JsonArray souls = role.info["heroSoul"].AsArray();
			foreach (string itemId in new[] { "45501", "45502", "45503", "4590004" })
			{
				JsonObject item = Row("ItemTemplate", "baseId", itemId);
				souls.Add(new JsonObject
				{
					["id"] = Int(Row("HeroTemplate", "baseId", Text(item, "rechargeHero")), "groupid"), ["num"] = 10,
					["itemId"] = itemId, ["heroId"] = Int(item, "rechargeHero")
				});
			}
			GiveItem(role, "46001", 2);
			GiveItem(role, "46105", 1);
			GiveItem(role, "46106", 1);
			Add(role.info, "gd", 5000);
			Add(role.info, "yb", 20);
			Add(role.info, "xw", 1000);
			role.wantedNum = new int[3];
			for (int i = 0; i < 3; i++)
			{
				role.wantedNum[i] = Int(Row("TalentTemplate", "id", (i + 1).ToString()), "num");
			}
		}

		/// <summary>Appends the comma list ids to the role's comma list at key.</summary>
		static void AppendIds(JsonObject info, string key, string ids)
		{
			string now = Text(info, key);
			info[key] = now.Length == 0 ? ids : now + "," + ids;
		}

		/// <summary>The hero of the role with id, or null.</summary>
		static JsonObject Hero(RoleInfo role, string id)
		{
			return role.heros.Select(node => node.AsObject()).FirstOrDefault(hero => Text(hero, "id") == id);
		}

		JsonObject HeroRow(JsonObject hero)
		{
			return Row("HeroTemplate", "baseId", Text(hero, "baseId"));
		}

		/// <summary>A new bench hero of baseId with its HeroTemplate name, quality, stats and skills, and its level's Exp.</summary>
		JsonObject TemplateHero(RoleInfo role, int baseId)
		{
			JsonObject row = Row("HeroTemplate", "baseId", baseId.ToString());
			JsonObject hero = NewHero(role, baseId);
			foreach (string key in new[] { "name", "qual", "att", "def", "hp", "maxHp", "speed", "normalSkill", "rageSkill" })
			{
				hero[key] = row[key].DeepClone();
			}
			hero["specialLv"] = 0;
			hero["levelExp"] = Value(ExpRow(200 + Int(hero, "qual"), 1), "exp");
			return hero;
		}

		/// <summary>Adds n steps of the template's growth (attGrow ...) to the hero's stats.</summary>
		void Grow(JsonObject hero, JsonObject row, int n)
		{
			Add(hero, "att", n * Int(row, "attGrow"));
			Add(hero, "def", n * Int(row, "defGrow"));
			Add(hero, "hp", n * Int(row, "hpGrow"));
			Add(hero, "maxHp", n * Int(row, "hpGrow"));
			Add(hero, "speed", n * Int(row, "speedGrow"));
		}

		/// <summary>
		/// 300017 {heroId, position}: places the hero on an open slot (the hero there goes to the bench)
		/// or benches it (position 0); benching the last placed hero → message 120105.
		/// </summary>
		JsonObject Place(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject hero = Hero(role, Text(request, "heroId"));
			int position = Int(request, "position");
			JsonArray owz = role.info["owz"].AsArray();
			if (hero == null || position < 0 || position > owz.Count || (position > 0 && (int)owz[position - 1] == 0))
				return Reply(request, 0);
			JsonArray changed = new JsonArray();
			if (position == 0)
			{
				if (Int(hero, "position") > 0 && role.heros.Count(node => Int(node.AsObject(), "position") > 0) <= 1)
					return Refuse(request, 120105);
			}
			else
			{
				foreach (JsonNode node in role.heros)
				{
					JsonObject other = node.AsObject();
					if (other != hero && Int(other, "position") == position)
					{
						other["position"] = 0;
						changed.Add(other.DeepClone());
					}
				}
			}
			hero["position"] = position;
			changed.Add(hero.DeepClone());
			JsonObject reply = Reply(request, 1);
			reply["heros"] = changed;
			return reply;
		}

		/// <summary>The number at key of a table row, 0 when there is no row.</summary>
		static int Value(JsonObject row, string key)
		{
			return row == null ? 0 : Int(row, key);
		}

		/// <summary>The Exp row of type and level, or null.</summary>
		JsonObject ExpRow(int type, int level)
		{
			return Table("Exp").Select(node => node.AsObject()).FirstOrDefault(row => Int(row, "type") == type && Int(row, "level") == level);
		}

		/// <summary>
		/// 300009 {heroId, ids}: the bench heroes of ids are fed to the hero: their Exp addExp (type 200 +
		/// qual, their level) raises its exp and level (up to twice the role level), for gold
		/// addExp × 2.10 × 2.72^(0.72 × qual), as the screen shows.
		/// </summary>
		JsonObject Feed(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject hero = Hero(role, Text(request, "heroId"));
			List<JsonObject> fed = new List<JsonObject>();
			foreach (string id in Text(request, "ids").Split(','))
			{
				JsonObject food = Hero(role, id);
				if (hero == null || food == null || food == hero || Int(food, "position") > 0 || fed.Contains(food))
					return Reply(request, 0);
				fed.Add(food);
			}
			int addExp = 0;
			foreach (JsonObject food in fed)
			{
				addExp += Value(ExpRow(200 + Int(food, "qual"), Int(food, "level")), "addExp");
			}
			int qual = Int(hero, "qual");
			int gold = (int)Math.Floor(addExp * (float)(2.10f * Math.Pow(2.72f, 0.72f * qual)));
			if (Int(role.info, "gd") < gold)
				return Reply(request, 0);
			JsonObject row = HeroRow(hero);
			int maxLevel = 2 * Int(role.info, "lv");
			int exp = Int(hero, "exp") + addExp;
			JsonObject need;
			while (Int(hero, "level") < maxLevel && (need = ExpRow(200 + qual, Int(hero, "level"))) != null && exp >= Int(need, "exp"))
			{
				exp -= Int(need, "exp");
				Add(hero, "level", 1);
				Grow(hero, row, 1);
			}
			hero["exp"] = exp;
			hero["levelExp"] = Value(ExpRow(200 + qual, Int(hero, "level")), "exp");
			foreach (JsonObject food in fed)
			{
				role.heros.Remove(food);
			}
			JsonObject reply = Reply(request, 1);
			reply["hero"] = hero.DeepClone();
			reply["gold"] = Add(role.info, "gd", -gold);
			return reply;
		}

		/// <summary>
		/// 700007 {gateId, type}: type 0 skips (no boxes); book 1..3 of the gate's GateRollTemplate group
		/// (rollRewardId, 0 read as 1) costs its price and gives rollTimes heroes, giveBox1.. in order.
		/// </summary>
		JsonObject Lottery(JsonObject request)
		{
			RoleInfo role = Current;
			int type = Int(request, "type");
			JsonArray boxes = new JsonArray();
			if (type != 0)
			{
				int rewardId = Math.Max(1, Value(Row("GateTemplate", "id", Text(request, "gateId")), "rollRewardId"));
				JsonObject book = Table("GateRollTemplate").Select(node => node.AsObject())
					.FirstOrDefault(row => Int(row, "rewardId") == rewardId && Int(row, "type") == type);
				if (book == null || Int(role.info, "gd") < Int(book, "exp_price_subgold") || Int(role.info, "yb") < Int(book, "exp_price_subpoint"))
					return Reply(request, 0);
				Add(role.info, "gd", -Int(book, "exp_price_subgold"));
				Add(role.info, "yb", -Int(book, "exp_price_subpoint"));
				for (int i = 1; i <= Int(book, "rollTimes"); i++)
				{
					boxes.Add(HeroBox(role, Int(book, "giveBox" + i)));
				}
			}
			JsonObject reply = Reply(request, 1);
			reply["boxes"] = boxes;
			reply["gold"] = Int(role.info, "gd");
			reply["point"] = Int(role.info, "yb");
			return reply;
		}

		/// <summary>A new hero of baseId joins the role; the box (type 2) that brings it.</summary>
		JsonObject HeroBox(RoleInfo role, int baseId)
		{
			JsonObject hero = TemplateHero(role, baseId);
			role.heros.Add(hero);
			return new JsonObject { ["id"] = hero["id"].DeepClone(), ["type"] = 2, ["content"] = new JsonArray(hero.DeepClone()) };
		}

		/// <summary>301001: the three wanted slots as "type,num,cd,first;..." and the score.</summary>
		JsonObject WantedInfo(JsonObject request)
		{
			RoleInfo role = Current;
			string[] slots = new string[3];
			for (int i = 0; i < 3; i++)
			{
				slots[i] = (i + 1) + "," + role.wantedNum[i] + ",0," + role.wantedFirst[i];
			}
			JsonObject reply = Reply(request, 1);
			reply["score"] = role.wantedScore;
			reply["result"] = string.Join(";", slots);
			return reply;
		}

		/// <summary>
		/// 301003 {id, type}: a draw in slot id (TalentTemplate row id), free (type 0, while free draws are
		/// left) or paid (type 1, its gold or point price); the row's heroId joins the role and its
		/// talentScore adds to the score.
		/// </summary>
		JsonObject WantedDraw(JsonObject request)
		{
			RoleInfo role = Current;
			int id = Int(request, "id");
			bool paid = Int(request, "type") == 1;
			JsonObject row = id >= 1 && id <= 3 ? Row("TalentTemplate", "id", id.ToString()) : null;
			if (row == null || (!paid && role.wantedNum[id - 1] < 1)
				|| (paid && (Int(role.info, "gd") < Int(row, "gold") || Int(role.info, "yb") < Int(row, "point"))))
				return Reply(request, 0);
			if (paid)
			{
				Add(role.info, "gd", -Int(row, "gold"));
				Add(role.info, "yb", -Int(row, "point"));
				role.wantedFirst[id - 1] = 1;
			}
			else
			{
				role.wantedNum[id - 1]--;
			}
			role.wantedScore += Int(row, "talentScore");
			JsonObject reply = Reply(request, 1);
			reply["id"] = id;
			reply["hasNum"] = role.wantedNum[id - 1];
			reply["cd"] = 0;
			reply["box"] = HeroBox(role, Int(row, "heroId"));
			reply["gold"] = Int(role.info, "gd");
			reply["point"] = Int(role.info, "yb");
			reply["score"] = role.wantedScore;
			reply["first"] = role.wantedFirst[id - 1];
			return reply;
		}

		/// <summary>301005 {id 4..7}: spends the row's talentScore of the score for its heroId.</summary>
		JsonObject WantedExchange(JsonObject request)
		{
			RoleInfo role = Current;
			int id = Int(request, "id");
			JsonObject row = id >= 4 && id <= 7 ? Row("TalentTemplate", "id", id.ToString()) : null;
			if (row == null || role.wantedScore < Int(row, "talentScore"))
				return Reply(request, 0);
			role.wantedScore -= Int(row, "talentScore");
			JsonObject reply = Reply(request, 1);
			reply["score"] = role.wantedScore;
			reply["box"] = HeroBox(role, Int(row, "heroId"));
			return reply;
		}

		/// <summary>The role's bag stack of baseId, or an empty one.</summary>
		static JsonObject Stack(RoleInfo role, string baseId)
		{
			return role.items.Select(node => node.AsObject()).FirstOrDefault(item => Text(item, "baseId") == baseId) ?? new JsonObject();
		}

		/// <summary>The role's soul stack of hero group id, or null.</summary>
		static JsonObject Soul(RoleInfo role, int group)
		{
			return role.info["heroSoul"].AsArray().Select(node => node.AsObject()).FirstOrDefault(soul => Int(soul, "id") == group);
		}

		/// <summary>Takes need souls off the stack (dropped when empty) and returns the stack as the reply sends it.</summary>
		static JsonObject SpendSouls(RoleInfo role, JsonObject soul, int need)
		{
			if (Add(soul, "num", -need) == 0)
				role.info["heroSoul"].AsArray().Remove(soul);
			return soul.DeepClone().AsObject();
		}

		/// <summary>
		/// 300023 {heroGroupId}: with getHeroNeedNum souls of the group's item, its rechargeHero joins the role.
		/// </summary>
		JsonObject RecruitBySouls(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject soul = Soul(role, Int(request, "heroGroupId"));
			JsonObject item = soul == null ? null : Row("ItemTemplate", "baseId", Text(soul, "itemId"));
			if (item == null || Int(soul, "num") < Int(item, "getHeroNeedNum"))
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			JsonObject hero = TemplateHero(role, Int(item, "rechargeHero"));
			role.heros.Add(hero);
			reply["heroInfo"] = hero.DeepClone();
			reply["soul"] = SpendSouls(role, soul, Int(item, "getHeroNeedNum"));
			return reply;
		}

		/// <summary>The hero after one more breakthrough: specialLv + 1 and one step of growth.</summary>
		JsonObject BrokenThrough(JsonObject hero)
		{
			JsonObject next = hero.DeepClone().AsObject();
			Add(next, "specialLv", 1);
			Grow(next, HeroRow(hero), 1);
			return next;
		}

		/// <summary>300027 {heroId}: the hero as one more breakthrough would make it.</summary>
		JsonObject BreakthroughPreview(JsonObject request)
		{
			JsonObject hero = Hero(Current, Text(request, "heroId"));
			if (hero == null)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["heroInfo"] = BrokenThrough(hero);
			return reply;
		}

		/// <summary>
		/// 300025 {heroGroupId}: the role's hero of the group breaks through for its breakthroughNeedItem souls.
		/// </summary>
		JsonObject Breakthrough(JsonObject request)
		{
			RoleInfo role = Current;
			int group = Int(request, "heroGroupId");
			JsonObject soul = Soul(role, group);
			JsonObject owned = role.heros.Select(node => node.AsObject()).FirstOrDefault(hero => Int(HeroRow(hero), "groupid") == group);
			int need = owned == null ? 0 : Int(HeroRow(owned), "breakthroughNeedItem");
			if (soul == null || owned == null || Int(soul, "num") < need)
				return Reply(request, 0);
			JsonObject hero = BrokenThrough(owned);
			role.heros[role.heros.IndexOf(owned)] = hero;
			JsonObject reply = Reply(request, 1);
			reply["heroInfo"] = hero.DeepClone();
			reply["soul"] = SpendSouls(role, soul, need);
			return reply;
		}

		/// <summary>
		/// 300029 {heroId, skillId, itemIds}: the books' rates (SkillUpgradeTemplate of the skill's qual and
		/// level: cBookRate by book qual for sort 3100, cSpecialBookRate for the skill's own specicalSkillBook,
		/// sort 3101) give the chance; the skill's needPrestige and one book per id listed (an id listed
		/// twice spends two of its stack) are spent, and on success the skill becomes its SkillTemplate
		/// row of the same name one level up.
		/// </summary>
		JsonObject UpgradeSkill(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject hero = Hero(role, Text(request, "heroId"));
			string skillId = Text(request, "skillId");
			string slot = hero == null ? null : Text(hero, "normalSkill") == skillId ? "normalSkill" : Text(hero, "rageSkill") == skillId ? "rageSkill" : null;
			JsonObject skill = Row("SkillTemplate", "id", skillId) ?? new JsonObject();
			JsonObject next = Table("SkillTemplate").Select(node => node.AsObject())
				.FirstOrDefault(row => Text(row, "name") == Text(skill, "name") && Int(row, "level") == Int(skill, "level") + 1);
			JsonObject rates = Table("SkillUpgradeTemplate").Select(node => node.AsObject())
				.FirstOrDefault(row => Int(row, "qual") == Int(skill, "qual") && Int(row, "level") == Int(skill, "level"));
			if (slot == null || next == null || rates == null || Int(role.info, "xw") < Int(skill, "needPrestige"))
				return Reply(request, 0);
			List<JsonObject> books = new List<JsonObject>();
			int rate = 0;
			foreach (string id in Text(request, "itemIds").Split(','))
			{
				JsonObject book = Item(role, id);
				if (book == null || books.Count(x => x == book) >= Int(book, "num"))
					return Reply(request, 0);
				if (Int(book, "sort") == 3101 && Text(book, "baseId") == Text(skill, "specicalSkillBook"))
					rate += Int(rates, "cSpecialBookRate") / 10000;
				else if (Int(book, "sort") == 3100)
					rate += BookRate(Text(rates, "cBookRate"), Int(book, "qual"));
				else
					return Reply(request, 0);
				books.Add(book);
			}
			JsonArray used = new JsonArray();
			foreach (JsonObject book in books.Distinct())
			{
				if (Add(book, "num", -books.Count(x => x == book)) == 0)
					role.items.Remove(book);
				used.Add(new JsonObject { ["id"] = book["id"].DeepClone(), ["num"] = book["num"].DeepClone() });
			}
			if (rate >= 100 || new Random().Next(100) < rate)
				hero[slot] = Text(next, "id");
			JsonObject reply = Reply(request, 1);
			reply["delItemList"] = used;
			reply["prestige"] = Add(role.info, "xw", -Int(skill, "needPrestige"));
			reply["hero"] = new JsonObject { ["id"] = hero["id"].DeepClone(), ["normalSkill"] = hero["normalSkill"].DeepClone(), ["rageSkill"] = hero["rageSkill"].DeepClone() };
			return reply;
		}

		/// <summary>The rate of a book of qual in "qual,rate,qual,rate" (rates in ten-thousandths of a percent).</summary>
		static int BookRate(string bookRates, int qual)
		{
			string[] pairs = bookRates.Split(',');
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				if (pairs[i] == qual.ToString())
					return int.Parse(pairs[i + 1]) / 10000;
			}
			return 0;
		}

		/// <summary>The keys of the role's talent lists, by GiftTemplate type 1..3.</summary>
		static readonly string[] TalentKeys = { "jytf", "wjtf", "jntf" };

		/// <summary>
		/// 401003 {id}: one of the role's talents becomes its nextId for its prestige.
		/// </summary>
		JsonObject UpgradeTalent(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject talent = Row("GiftTemplate", "id", Text(request, "id"));
			if (talent == null || Int(talent, "type") < 1 || Int(talent, "type") > 3 || Int(talent, "nextId") == 0
				|| Int(role.info, "xw") < Int(talent, "prestige"))
				return Reply(request, 0);
			string key = TalentKeys[Int(talent, "type") - 1];
			List<string> ids = new List<string>(Text(role.info, key).Split(','));
			int index = ids.IndexOf(Text(talent, "id"));
			if (index < 0)
				return Reply(request, 0);
			ids[index] = Text(talent, "nextId");
			role.info[key] = string.Join(",", ids);
			JsonObject reply = Reply(request, 1);
			reply["xw"] = Add(role.info, "xw", -Int(talent, "prestige"));
			reply["id"] = Int(talent, "nextId");
			return reply;
		}

		/// <summary>
		/// 401005 {type}: every talent goes back to its first level; the prestige spent on them comes back,
		/// 70% for the free reset (type 0), all of it for 5 yuanbao (type 1).
		/// </summary>
		JsonObject ResetTalents(JsonObject request)
		{
			RoleInfo role = Current;
			bool paid = Int(request, "type") == 1;
			if (paid && Int(role.info, "yb") < 5)
				return Refuse(request, 100203);
			int spent = 0;
			foreach (string key in TalentKeys)
			{
				List<string> ids = new List<string>();
				foreach (string id in Text(role.info, key).Split(',', StringSplitOptions.RemoveEmptyEntries))
				{
					string first = id;
					JsonObject before;
					while ((before = Row("GiftTemplate", "nextId", first)) != null)
					{
						spent += Int(before, "prestige");
						first = Text(before, "id");
					}
					ids.Add(first);
				}
				role.info[key] = string.Join(",", ids);
			}
			if (paid)
				Add(role.info, "yb", -5);
			JsonObject reply = Reply(request, 1);
			reply["xw"] = Add(role.info, "xw", paid ? spent : spent * 7 / 10);
			foreach (string key in TalentKeys)
			{
				reply[key] = Text(role.info, key);
			}
			return reply;
		}

		/// <summary>
		/// 300013 {heroId}: a hero whose HeroTemplate names a nextHero becomes it, at level 1 with its
		/// breakthroughs kept, in the same slot, for nextgold and the template's items.
		/// </summary>
		JsonObject Rebirth(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject hero = Hero(role, Text(request, "heroId"));
			JsonObject row = hero == null ? null : HeroRow(hero);
			if (row == null || Int(row, "nextHero") == 0 || Int(role.info, "gd") < Int(row, "nextgold"))
				return Reply(request, 0);
			for (int i = 1; i <= 5; i++)
			{
				if (Int(row, "num" + i) > 0 && Int(Stack(role, Text(row, "item" + i)), "num") < Int(row, "num" + i))
					return Reply(request, 0);
			}
			JsonArray used = new JsonArray();
			for (int i = 1; i <= 5; i++)
			{
				JsonObject stack = Stack(role, Text(row, "item" + i));
				if (Int(row, "num" + i) == 0)
					continue;
				if (Add(stack, "num", -Int(row, "num" + i)) == 0)
					role.items.Remove(stack);
				used.Add(stack.DeepClone());
			}
			JsonObject next = TemplateHero(role, Int(row, "nextHero"));
			Grow(next, Row("HeroTemplate", "baseId", Text(row, "nextHero")), Int(hero, "specialLv"));
			foreach (string key in new[] { "id", "position", "specialLv" })
			{
				next[key] = hero[key] == null ? (JsonNode)0 : hero[key].DeepClone();
			}
			role.heros[role.heros.IndexOf(hero)] = next;
			JsonObject reply = Reply(request, 1);
			reply["heroInfo"] = next.DeepClone();
			reply["gold"] = Add(role.info, "gd", -Int(row, "nextgold"));
			reply["delItem"] = used;
			return reply;
		}
	}
}
