// Stand-in for the game's server: the manor's commands: world map, buildings, levy, meals, profile.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>The producing buildings by type, and the role value each one's levy raises: tavern gold, smithy stone, bureau prestige.</summary>
		static readonly Dictionary<int, string> LevyKeys = new Dictionary<int, string> { [2] = "gd", [3] = "qhs", [4] = "xw" };
		/// <summary>The role's levy bonus (ten-thousandths) of the tavern and the bureau, as the panel applies it.</summary>
		static readonly Dictionary<int, string> LevyBonusKeys = new Dictionary<int, string> { [2] = "reapGoldE", [4] = "reapPresE" };
		/// <summary>The VipTemplate column of each producing building's forced levies.</summary>
		static readonly Dictionary<int, string> ForcedLevyKeys = new Dictionary<int, string> { [2] = "reapTimesA", [3] = "reapTimesB", [4] = "reapTimesC" };
		/// <summary>Free levies a producing building gives before its count is spent; forced levies follow.</summary>
		const int FreeLevies = 5;
		/// <summary>Stamina a meal gives.</summary>
		const int MealStamina = 30;
		const string StaminaPill = "213001";
		const string EnergyPill = "213002";
		const string Wine = "213003";
		/// <summary>MarketTemplate row of the gold pack (yuanbao for gold, no bag item).</summary>
		const int GoldPack = 210034;
		const int GoldPackGold = 10000;
		const int NoGoldToUpgrade = 100711;
		const int StillUpgrading = 100712;
		const int StillCoolingDown = 100713;
		const int NoYuanbao = 100714;
		const int NoLevyLeft = 100715;
		const int TopLevel = 100716;

		public partial class RoleInfo
		{
			/// <summary>Meals taken today: 1 noon, 2 evening, 3 the wine.</summary>
			public List<int> meals = new List<int>();
			/// <summary>When the buildings' timers end (unix ms), by timer key (cdEnd: upgrade, reapCdEnd: levy cooldown) and type.</summary>
			public Dictionary<string, long> timerEnds = new Dictionary<string, long>();
		}

		void AddManor()
		{
			On(202001, WorldMove);
			On(201003, UpgradeBuilding);
			On(201011, request => Hurry(request, "cdEnd", build => (Int(build, "cdEnd") + 599999) / 600000 * 2));
			On(201007, Levy);
			On(201009, request => Hurry(request, "reapCdEnd",
				build => ListAt(Row(Int(build, "type"), Int(build, "level")), "clearCdPoint", Int(build, "reapTimes") - 1)));
			On(302001, MealInfo);
			On(302003, EatMeal);
			On(302005, TakeWine);
			useEffects[StaminaPill] = new KeyValuePair<string, int>("tl", 20);
			useEffects[EnergyPill] = new KeyValuePair<string, int>("jl", 10);
			useEffects[Wine] = new KeyValuePair<string, int>("tl", 10);
			purchases[GoldPack] = (role, reply) => { reply["gold"] = Add(role.info, "gd", GoldPackGold); };
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleManor(RoleInfo role)
		{
			// 5 opens the profile and the purses, 6 the manor from the world map.
			AddOnce(role.info["ogf"].AsArray(), 5);
			AddOnce(role.info["ogf"].AsArray(), 6);
			AddOnce(role.info["mapBuild"].AsArray(), "1");
			AddOnce(role.info["mapBuild"].AsArray(), "2");
			foreach (int type in LevyKeys.Keys)
			{
				if (Build(role, type) == null)
					role.builds.Add(NewBuild(type));
			}
			// 7, the JuXianZhuang: its panel holds the heroes' and the fights' buttons (BuildingMethodTemplate).
			if (Build(role, 7) == null)
				role.builds.Add(NewBuild(7));
			Add(role.info, "gd", 4000);
			Add(role.info, "yb", 100);
			// Below the caps, a point back every 6 minutes (stamina) and 3 hours (energy), none due yet.
			Add(role.info, "tl", -50);
			Add(role.info, "jl", -50);
			if (Int(role.info, "tltime") == 0)
				Add(role.info, "tltime", 360);
			if (Int(role.info, "lasttl") == 0)
				Add(role.info, "lasttl", Int(role.info, "tltime"));
			if (Int(role.info, "lastjl") == 0)
				Add(role.info, "lastjl", 3 * 60 * 60);
			if (Int(role.info, "fexp") == 0)
				Add(role.info, "fexp", 100);
			// Levy bonuses: gold +25%, prestige +10%.
			role.info["reapGoldE"] = 2500;
			role.info["reapPresE"] = 1000;
		}

		static void AddOnce(JsonArray list, JsonNode value)
		{
			foreach (JsonNode node in list)
			{
				if (node.ToString() == value.ToString())
					return;
			}
			list.Add(value);
		}

		/// <summary>A building at level 1 with the keys of MainBuild, its lists from its BuildingUpgrade row.</summary>
		JsonObject NewBuild(int type)
		{
			JsonObject row = Row(type, 1);
			return new JsonObject
			{
				["type"] = type, ["level"] = 1, ["reapNum"] = Text(row, "reapNum"), ["forceReapPoint"] = Text(row, "forceReapPoint"),
				["clearCdPoint"] = Text(row, "clearCdPoint"), ["reapCd"] = Text(row, "reapCd"), ["canShowBook"] = "", ["cdEnd"] = 0,
				["cd"] = 0, ["state"] = 1, ["reapCdEnd"] = 0, ["reapTimes"] = 0
			};
		}

		/// <summary>The role's building of type, or null.</summary>
		static JsonObject Build(RoleInfo role, int type)
		{
			foreach (JsonNode node in role.builds)
			{
				if (Int(node.AsObject(), "type") == type)
					return node.AsObject();
			}
			return null;
		}

		/// <summary>The BuildingUpgrade row of type at level, or null.</summary>
		JsonObject Row(int type, int level)
		{
			foreach (JsonNode node in Table("BuildingUpgrade"))
			{
				if (Int(node.AsObject(), "type") == type && Int(node.AsObject(), "level") == level)
					return node.AsObject();
			}
			return null;
		}

		/// <summary>Entry index of a comma list column, the last one past its end.</summary>
		static int ListAt(JsonObject row, string key, int index)
		{
			string[] list = Text(row, key).Split(',');
			return int.Parse(list[Math.Min(index, list.Length - 1)]);
		}

		static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>Sets the building's timer key to ms and keeps when it ends.</summary>
		static void StartTimer(RoleInfo role, JsonObject build, string key, int ms)
		{
			build[key] = ms;
			role.timerEnds[key + Int(build, "type")] = ms > 0 ? Now() + ms : 0;
		}

		/// <summary>Milliseconds left on the building's timer key; 0 once it has ended.</summary>
		static int Left(RoleInfo role, JsonObject build, string key)
		{
			long end;
			return role.timerEnds.TryGetValue(key + Int(build, "type"), out end) ? (int)Math.Max(0, end - Now()) : 0;
		}

		/// <summary>The building of the request's type with its timers brought up to now (ms left), or null.</summary>
		static JsonObject BuildOf(RoleInfo role, JsonObject request)
		{
			JsonObject build = Build(role, Int(request, "type"));
			if (build != null)
			{
				build["cdEnd"] = Left(role, build, "cdEnd");
				build["reapCdEnd"] = Left(role, build, "reapCdEnd");
			}
			return build;
		}

		/// <summary>202001 {loc:"point,screen"}: the place on the world map, kept for the next 200001.</summary>
		JsonObject WorldMove(JsonObject request)
		{
			string[] loc = Text(request, "loc").Split(',');
			int point, screen;
			if (loc.Length != 2 || !int.TryParse(loc[0], out point) || !int.TryParse(loc[1], out screen))
				return Reply(request, 0);
			Current.info["loc"] = point + "," + screen;
			return Reply(request, 1);
		}

		/// <summary>
		/// 201003 {type}: the next level for the gold of the building's BuildingUpgrade row; the build
		/// takes the row's cd ms. Refused at the top level, while a build runs, and without the gold.
		/// </summary>
		JsonObject UpgradeBuilding(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject build = BuildOf(role, request);
			if (build == null)
				return Reply(request, 0);
			JsonObject row = Row(Int(build, "type"), Int(build, "level"));
			if (Row(Int(build, "type"), Int(build, "level") + 1) == null)
				return Refuse(request, TopLevel);
			if (Int(build, "cdEnd") > 0)
				return Refuse(request, StillUpgrading);
			int gold = Int(row, "exp_upgrade_subgold");
			if (Int(role.info, "gd") < gold)
				return Refuse(request, NoGoldToUpgrade);
			int cd = Int(row, "cd");
			Add(build, "level", 1);
			StartTimer(role, build, "cdEnd", cd);
			build["cd"] = cd;
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", -gold);
			reply["cd"] = cd;
			return reply;
		}

		/// <summary>
		/// 201011 (key cdEnd: 2 yuanbao per started 10 minutes left) and 201009 (key reapCdEnd: the
		/// clearCdPoint entry of the levies made) {type}: the building's running timer ends at once for
		/// the yuanbao price gives.
		/// </summary>
		JsonObject Hurry(JsonObject request, string key, Func<JsonObject, int> price)
		{
			RoleInfo role = Current;
			JsonObject build = BuildOf(role, request);
			if (build == null || Int(build, key) == 0)
				return Reply(request, 0);
			int point = price(build);
			if (Int(role.info, "yb") < point)
				return Refuse(request, NoYuanbao);
			StartTimer(role, build, key, 0);
			JsonObject reply = Reply(request, 1);
			reply["point"] = Add(role.info, "yb", -point);
			return reply;
		}

		/// <summary>
		/// 201007 {type}: a producing building gives its row's reapNum entry for the levies made so far
		/// (tavern gold, smithy stone, bureau prestige), raised by the role's levy bonus, then cools
		/// down for its reapCd entry. Past the free levies come the forced ones the panel offers: the
		/// first always, up to the VIP's count, at most the row's forceReapTimes; each costs its
		/// forceReapPoint entry in yuanbao and has no cooldown. Refused while cooling down, without the
		/// yuanbao, and past the forced levies.
		/// </summary>
		JsonObject Levy(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject build = BuildOf(role, request);
			if (build == null || !LevyKeys.ContainsKey(Int(build, "type")))
				return Reply(request, 0);
			if (Int(build, "reapCdEnd") > 0)
				return Refuse(request, StillCoolingDown);
			int type = Int(build, "type");
			int times = Int(build, "reapTimes");
			int forced = times - FreeLevies;
			JsonObject row = Row(type, Int(build, "level"));
			int vipLevies = Int(Row("VipTemplate", "vip", Text(role.info, "vip")), ForcedLevyKeys[type]);
			if (forced >= Math.Min(Int(row, "forceReapTimes"), Math.Max(1, vipLevies)))
				return Refuse(request, NoLevyLeft);
			int point = forced < 0 ? 0 : ListAt(row, "forceReapPoint", forced);
			if (Int(role.info, "yb") < point)
				return Refuse(request, NoYuanbao);
			string bonus;
			float factor = LevyBonusKeys.TryGetValue(type, out bonus) ? (10000f + Int(role.info, bonus)) / 10000f : 1f;
			Add(role.info, LevyKeys[type], (int)(ListAt(row, "reapNum", times) * factor));
			Add(role.info, "yb", -point);
			int cd = forced < 0 ? ListAt(row, "reapCd", times) : 0;
			build["reapTimes"] = times + 1;
			StartTimer(role, build, "reapCdEnd", cd);
			JsonObject reply = Reply(request, 1);
			reply["info"] = (times + 1) + ";" + cd;
			reply["point"] = Int(role.info, "yb");
			reply["gold"] = Int(role.info, "gd");
			reply["stone"] = Int(role.info, "qhs");
			reply["prestige"] = Int(role.info, "xw");
			return reply;
		}

		/// <summary>The meal slot on offer: the stand-in has no clock, so noon, evening and the wine come in turn, and the wine's slot stays.</summary>
		static int MealSlot(RoleInfo role)
		{
			for (int slot = 1; slot < 3; slot++)
			{
				if (!role.meals.Contains(slot))
					return slot;
			}
			return 3;
		}

		/// <summary>302001: the meals taken and the slot on offer.</summary>
		JsonObject MealInfo(JsonObject request)
		{
			JsonObject reply = Reply(request, 1);
			JsonArray infos = new JsonArray();
			foreach (int meal in Current.meals)
			{
				infos.Add(meal);
			}
			reply["infos"] = infos;
			reply["useType"] = MealSlot(Current);
			return reply;
		}

		/// <summary>302003: the meal of the slot on offer raises stamina; refused once both are eaten.</summary>
		JsonObject EatMeal(JsonObject request)
		{
			RoleInfo role = Current;
			int slot = MealSlot(role);
			if (slot == 3)
				return Reply(request, 0);
			role.meals.Add(slot);
			JsonObject reply = Reply(request, 1);
			reply["sp"] = Add(role.info, "tl", MealStamina);
			return reply;
		}

		/// <summary>302005: after both meals, the wine goes into the bag once.</summary>
		JsonObject TakeWine(JsonObject request)
		{
			RoleInfo role = Current;
			if (MealSlot(role) != 3 || role.meals.Contains(3))
				return Reply(request, 0);
			role.meals.Add(3);
			JsonObject reply = Reply(request, 1);
			reply["items"] = new JsonArray(GiveItem(role, Wine, 1).DeepClone());
			return reply;
		}
	}
}
