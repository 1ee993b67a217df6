// Stand-in for the game's server: the fights: stages, elite dungeon, tower, digging, halls, retainers, duel.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>
		/// The first hidden gate of role creation (GateTemplate 111001, whose path leads to the
		/// scene gate1).
		/// </summary>
		const int FirstGateId = 111001;
		/// <summary>
		/// Tower waves a skip (502007) clears, and its price in yuanbao
		/// (InfiniteBattleManager.skipCount, skipYB).
		/// </summary>
		const int SkipWaves = 60;
		const int SkipPrice = 100;
		/// <summary>
		/// Seconds a retainer's reap of one kind waits for the next one, and the reaps a day.
		/// </summary>
		const int ReapCd = 600;
		const int ReapTimes = 3;
		/// <summary>Energy a raid on a hall takes.</summary>
		const int RaidEnergy = 2;
		/// <summary>
		/// Souls and bonus (percent) of the three tower buffs, by the button
		/// (ZhanDouLiInfo.expend).
		/// </summary>
		static readonly int[] BuffCost = { 3, 15, 30 };
		/// <summary>
		/// The duel's morale: what the next point costs, gold for the first, then yuanbao
		/// (DuelManager.OnEnable).
		/// </summary>
		static readonly int[] MoraleGold = { 1000, 0, 0 };
		static readonly int[] MoralePoint = { 0, 10, 30 };
		/// <summary>
		/// The hoe each level of treasure map digs with (DiggerPanelInfo.diggerGoodsName).
		/// </summary>
		static readonly string[] Hoes = { "", "4800201", "4800301", "4800401" };

		/// <summary>
		/// One of a role's retainers: its place (1..3) and, by kind (2 gold, 3 stone, 4 prestige),
		/// the reaps taken and when the next one is allowed.
		/// </summary>
		public class Retainer
		{
			public string id;
			public int slaveLoc;
			public int[] reaps = new int[5];
			public DateTimeOffset[] next = new DateTimeOffset[5];
		}

		public partial class RoleInfo
		{
			/// <summary>The acts of the stage screen by actId, as 700002 sends them.</summary>
			public Dictionary<int, JsonObject> acts = new Dictionary<int, JsonObject>();
			/// <summary>
			/// Elite passes by main gate: -1 locked, 0 cleared today, n the enemy to fight next;
			/// the gates whose chest is still shut.
			/// </summary>
			public SortedDictionary<int, int> elite = new SortedDictionary<int, int>();
			public List<int> eliteChests = new List<int>();
			/// <summary>
			/// The endless tower in the keys of 502002, and the buffs offered by the last wave.
			/// </summary>
			public JsonObject tower;
			public List<string> towerProps = new List<string>();
			/// <summary>
			/// Digs done, and the TreasureTemplate encounter of the last dig that waits for fight
			/// or flight.
			/// </summary>
			public int digs;
			public int encounter;
			/// <summary>
			/// The last role beaten in its hall (501003), who may be solicited (501005).
			/// </summary>
			public string beaten;
			/// <summary>
			/// Retainer places open, the retainers, and the role's own master (a role id, or null).
			/// </summary>
			public int slaveBox = 1;
			public List<Retainer> retainers = new List<Retainer>();
			public string master;
			/// <summary>
			/// The duel in the keys of 702004: morale, winTimes, roundWin, maxWinTimes, nowScore; a
			/// duel's reward not yet claimed, and the ranking chest.
			/// </summary>
			public JsonObject duel;
			public bool duelReward;
			public bool rankChest = true;
		}

		/// <summary>
		/// A fighter of a fight: its place (2..9 left, 12..19 right) and the values the fight uses.
		/// </summary>
		class Fighter
		{
			public int index;
			public int actorType;
			public int pid;
			public string name;
			public int hp;
			public int maxHp;
			public int att;
			public int def;
			public int qual;
		}

		void AddCombat()
		{
			On(700001, StageList);
			On(700003, EnterGate);
			On(700005, GateFight);
			On(700009, ActChest);
			On(700011, BossFight);
			On(701001, request => EliteList(Reply(request, 1)));
			On(701003, EliteFight);
			On(701005, EliteChest);
			On(701007, EliteReset);
			On(502001, request =>
			{
				JsonObject reply = Reply(request, 1);
				foreach (KeyValuePair<string, JsonNode> pair in Current.tower)
				{
					reply[pair.Key] = pair.Value.DeepClone();
				}
				reply["towerProp"] = string.Join(",", Current.towerProps);
				return reply;
			});
			On(502003, TowerFight);
			On(502005, TowerBuff);
			On(502007, TowerSkip);
			On(503001, Dig);
			On(503003, DigFight);
			On(501001, Halls);
			On(501003, Raid);
			On(501005, Solicit);
			On(501007, Reap);
			On(602013, request =>
			{
				JsonObject reply = Reply(request, 1);
				RoleInfo master = RoleById(Current.master);
				if (master != null)
				{
					reply["master"] = new JsonObject { ["id"] = master.id, ["name"] = master.name, ["lv"] = Int(master.info, "lv"), ["resName"] = master.resName };
				}
				return reply;
			});
			On(702001, DuelRivals);
			On(702003, Duel);
			On(702007, request => DuelReward(request, ref Current.duelReward,
				Find(Table("FightingWinReward"), row => Int(row, "type") == 0 && Int(row, "winTimes") == Int(Current.duel, "maxWinTimes"))));
			On(702009, Morale);
			On(702013, request => DuelReward(request, ref Current.rankChest, RankReward(Current)));
			On(702015, DuelRanking);
			purchases[211026] = RetainerPlace;
			purchases[211027] = RetainerPlace;
		}

		/// <summary>
		/// What a new role starts with for these jobs: the acts of its world buildings (mapBuild; the
		/// first cleared, its chest still shut; the second open; the others locked), the first elite
		/// pass open, the tower unclimbed, digging open (ogf 20) with a copper hoe and its map and a
		/// silver hoe without one, yuanbao for a tower skip and a retainer place, and one duel ranking
		/// chest.
		/// </summary>
		void NewRoleCombat(RoleInfo role)
		{
			List<int> acts = new List<int>();
			foreach (JsonNode build in role.info["mapBuild"].AsArray())
			{
				acts.AddRange(ActsOf(int.Parse(build.ToString())));
			}
			foreach (int actId in acts)
			{
				int isPass = acts.IndexOf(actId) == 0 ? 1 : acts.IndexOf(actId) == 1 ? 0 : 2;
				role.acts[actId] = new JsonObject
				{
					["id"] = actId * 100 + 1, ["isPass"] = isPass, ["actId"] = actId, ["gateNum"] = GatesOf(actId).Count,
					["nowAct"] = isPass == 1 ? GatesOf(actId).Count : 0, ["getBox"] = 0, ["challengeBoss"] = 0
				};
			}
			foreach (JsonNode row in Table("PurifiedGateTemplate"))
			{
				int mainGate = Int(row.AsObject(), "mainGateId");
				if (!role.elite.ContainsKey(mainGate))
				{
					role.elite[mainGate] = role.elite.Count == 0 ? 1 : -1;
				}
			}
			role.tower = new JsonObject
			{
				["nowTower"] = 0, ["canAct"] = 1, ["towerSoul"] = 0, ["allTowerSoul"] = 0, ["towerAtt"] = 0, ["towerDef"] = 0, ["towerHp"] = 0
			};
			role.duel = new JsonObject { ["morale"] = 0, ["winTimes"] = 0, ["roundWin"] = 0, ["maxWinTimes"] = 0, ["nowScore"] = 0 };
			AddOnce(role.info["ogf"].AsArray(), 20);
			GiveItem(role, Hoes[1], 1);
			GiveItem(role, "2800011", 1);
			GiveItem(role, Hoes[2], 1);
			Add(role.info, "yb", SkipPrice + Int(Row("MarketTemplate", "id", "211026"), "exp_price_subpoint"));
		}

		/// <summary>
		/// The acts of a building (GateTemplate buildId), in table order, without the hidden gate of
		/// role creation.
		/// </summary>
		List<int> ActsOf(int buildId)
		{
			List<int> acts = new List<int>();
			foreach (JsonNode row in Table("GateTemplate"))
			{
				int actId = Int(row.AsObject(), "actId");
				if (Int(row.AsObject(), "buildId") == buildId && Int(row.AsObject(), "id") != FirstGateId && !acts.Contains(actId))
					acts.Add(actId);
			}
			return acts;
		}

		/// <summary>The gates of an act by gateSort.</summary>
		List<JsonObject> GatesOf(int actId)
		{
			List<JsonObject> gates = new List<JsonObject>();
			foreach (JsonNode row in Table("GateTemplate"))
			{
				if (Int(row.AsObject(), "actId") == actId)
					gates.Add(row.AsObject());
			}
			gates.Sort((a, b) => Int(a, "gateSort").CompareTo(Int(b, "gateSort")));
			return gates;
		}

		#region Stages (700001-700012)

		/// <summary>
		/// 700001 {buildId}: the building's acts; buildId 0 (the manor) means the building of the
		/// role's last open act.
		/// </summary>
		JsonObject StageList(JsonObject request)
		{
			RoleInfo role = Current;
			int buildId = Int(request, "buildId");
			if (buildId == 0)
			{
				foreach (JsonObject act in role.acts.Values)
				{
					if (Int(act, "isPass") != 2)
						buildId = Int(GatesOf(Int(act, "actId"))[0], "buildId");
				}
			}
			JsonArray buildInfo = new JsonArray();
			foreach (int actId in ActsOf(buildId))
			{
				JsonObject act;
				if (role.acts.TryGetValue(actId, out act))
					buildInfo.Add(act.DeepClone());
			}
			if (buildInfo.Count == 0)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["buildInfo"] = buildInfo;
			return reply;
		}

		/// <summary>
		/// 700003 {actId}: the gates of the act from the first not cleared (all of them once it is
		/// cleared); a locked act is refused. actId 111001 is the first hidden gate of role creation.
		/// </summary>
		JsonObject EnterGate(JsonObject request)
		{
			int actId = Int(request, "actId");
			List<JsonObject> gates;
			JsonObject act;
			int buildId = 1;
			int from = 0;
			int isPass = 0;
			if (actId == FirstGateId)
			{
				gates = new List<JsonObject> { Row("GateTemplate", "id", FirstGateId.ToString()) };
			}
			else if (Current.acts.TryGetValue(actId, out act) && Int(act, "isPass") != 2)
			{
				gates = GatesOf(actId);
				buildId = Int(gates[0], "buildId");
				isPass = Int(act, "isPass");
				from = isPass == 1 ? 0 : Int(act, "nowAct");
			}
			else
			{
				return Reply(request, 0);
			}
			JsonObject reply = Reply(request, 1);
			reply["buildId"] = buildId;
			JsonArray gateInfo = new JsonArray();
			for (int i = from; i < gates.Count; i++)
			{
				int sort = Int(gates[i], "gateSort");
				gateInfo.Add(new JsonObject
				{
					["id"] = Int(gates[i], "id"), ["isPass"] = isPass, ["actId"] = Int(gates[i], "actId"), ["type"] = Int(gates[i], "type"),
					["gold"] = GateGold(sort), ["exp"] = GateExp(sort), ["sp"] = 1, ["sort"] = sort
				});
			}
			reply["gateInfo"] = gateInfo;
			reply["gold"] = 0;
			reply["exp"] = 0;
			reply["stone"] = 0;
			for (int i = 1; i <= 6; i++)
			{
				reply["e" + i] = 0;
				reply["ae" + i] = 0;
			}
			return reply;
		}

		static int GateGold(int sort)
		{
			return 10 * sort;
		}

		static int GateExp(int sort)
		{
			return 5 * sort;
		}

		/// <summary>
		/// 700005 {gateId}: the gate's fight, the role's heroes against the gate's mobs, for one
		/// stamina. A win moves the act on, pays the gate's gold and exp and, on its last gate, clears
		/// the act and opens the next. The reply names the gate's story (jq), which leads to the fight.
		/// </summary>
		JsonObject GateFight(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject gate = Row("GateTemplate", "id", Text(request, "gateId"));
			JsonObject act;
			if (gate == null || !role.acts.TryGetValue(Int(gate, "actId"), out act) || Int(act, "isPass") == 2 || Int(role.info, "tl") < 1)
				return Reply(request, 0);
			int sort = Int(gate, "gateSort");
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, Team(role, 1), Mobs(Int(gate, "id")));
			reply["sp"] = Add(role.info, "tl", -1);
			int nextAct = 0;
			int isNewAct = 0;
			JsonObject gateResult = new JsonObject { ["exp"] = 0, ["sexp"] = 0, ["gold"] = 0, ["sgold"] = 0, ["stone"] = 0, ["sstone"] = 0 };
			if (result == 1)
			{
				gateResult["gold"] = GateGold(sort);
				gateResult["exp"] = GateExp(sort);
				Add(role.info, "gd", GateGold(sort));
				Add(role.info, "exp", GateExp(sort));
				if (Int(act, "isPass") == 0)
				{
					act["nowAct"] = Math.Max(Int(act, "nowAct"), sort);
					if (sort == Int(act, "gateNum"))
					{
						act["isPass"] = 1;
						isNewAct = 1;
						JsonObject next;
						if (role.acts.TryGetValue(Int(act, "actId") + 1, out next) && Int(next, "isPass") == 2)
						{
							next["isPass"] = 0;
							nextAct = Int(next, "actId");
						}
					}
				}
			}
			reply["gateResult"] = gateResult;
			reply["upgrade"] = new JsonObject { ["result"] = 0 };
			reply["roleExp"] = Int(role.info, "exp");
			reply["nextBuild"] = 0;
			reply["nextAct"] = nextAct;
			reply["isNewBuild"] = 0;
			reply["isNewAct"] = isNewAct;
			JsonObject story = Row("StoryTemplate", "ScenesName", Scene(gate));
			if (story != null)
				reply["jq"] = Int(story, "id");
			return reply;
		}

		/// <summary>The scene a gate stands in: the path (gatePathData) its cj names.</summary>
		string Scene(JsonObject gate)
		{
			return Text(Row("gatePathData", "id", Text(gate, "cj")), "cj");
		}

		/// <summary>
		/// 700009 {actId}: a cleared act's chest (its last gate's giveStone and giveItem), once.
		/// </summary>
		JsonObject ActChest(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject act;
			if (!role.acts.TryGetValue(Int(request, "actId"), out act) || Int(act, "isPass") != 1 || Int(act, "getBox") == 1)
				return Reply(request, 0);
			List<JsonObject> gates = GatesOf(Int(act, "actId"));
			JsonObject last = gates[gates.Count - 1];
			act["getBox"] = 1;
			JsonObject reply = Reply(request, 1);
			reply["actId"] = Int(act, "actId");
			reply["stone"] = Add(role.info, "qhs", Int(last, "giveStone"));
			if (Text(last, "giveItem") != "0")
				reply["item"] = GiveItem(role, Text(last, "giveItem"), Math.Max(1, Int(last, "giveItemNum"))).DeepClone();
			return reply;
		}

		/// <summary>
		/// 700011 {actId}: a cleared act's boss (its last gate) again, for the gate's challengeSp
		/// stamina, challengeTimes times.
		/// </summary>
		JsonObject BossFight(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject act;
			if (!role.acts.TryGetValue(Int(request, "actId"), out act) || Int(act, "isPass") != 1)
				return Reply(request, 0);
			List<JsonObject> gates = GatesOf(Int(act, "actId"));
			JsonObject boss = gates[gates.Count - 1];
			if (Int(act, "challengeBoss") >= Int(boss, "challengeTimes") || Int(role.info, "tl") < Int(boss, "challengeSp"))
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, Team(role, 1), Mobs(Int(boss, "id")));
			reply["tl"] = Add(role.info, "tl", -Int(boss, "challengeSp"));
			int sort = Int(boss, "gateSort");
			JsonObject gateResult = new JsonObject { ["exp"] = 0, ["sexp"] = 0, ["gold"] = 0, ["sgold"] = 0, ["stone"] = 0, ["sstone"] = 0 };
			if (result == 1)
			{
				act["challengeBoss"] = Int(act, "challengeBoss") + 1;
				gateResult["gold"] = GateGold(sort);
				gateResult["exp"] = GateExp(sort);
				Add(role.info, "gd", GateGold(sort));
				Add(role.info, "exp", GateExp(sort));
			}
			reply["gateResult"] = gateResult;
			reply["roleExp"] = Int(role.info, "exp");
			return reply;
		}

		#endregion

		#region Elite dungeon (701001-701006)

		/// <summary>The elite passes: "mainGateId,state;..." (701002).</summary>
		JsonObject EliteList(JsonObject reply)
		{
			List<string> states = new List<string>();
			foreach (KeyValuePair<int, int> pass in Current.elite)
			{
				states.Add(pass.Key + "," + pass.Value);
			}
			reply["result"] = string.Join(";", states);
			return reply;
		}

		/// <summary>
		/// 701007 {gateId}: a pass cleared today whose row allows resets (canReset 1) opens on its first
		/// enemy again for its resetPoint yuanbao; the passes come back as 701008.
		/// </summary>
		JsonObject EliteReset(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject gate = Row("PurifiedGateTemplate", "mainGateId", Text(request, "gateId"));
			int state;
			if (gate == null || Int(gate, "canReset") != 1 || !role.elite.TryGetValue(Int(gate, "mainGateId"), out state) || state != 0
				|| Int(role.info, "yb") < Int(gate, "resetPoint"))
				return Reply(request, 0);
			Add(role.info, "yb", -Int(gate, "resetPoint"));
			role.elite[Int(gate, "mainGateId")] = 1;
			return EliteList(Reply(request, 1));
		}

		/// <summary>
		/// 701003 {gateId}: the enemy (PurifiedGateTemplate gateId) an open pass is at, by its
		/// gateSort, against its mobs. A win moves the pass to its next enemy; after its last one the
		/// pass is cleared for today and the next one opens. An enemy with a chest (iconType) leaves
		/// it to open (701005).
		/// </summary>
		JsonObject EliteFight(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject gate = Row("PurifiedGateTemplate", "gateId", Text(request, "gateId"));
			int state;
			if (gate == null || !role.elite.TryGetValue(Int(gate, "mainGateId"), out state) || state != Int(gate, "gateSort"))
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, Team(role, 1), Mobs(Int(gate, "gateId")));
			JsonObject gateResult = new JsonObject { ["gold"] = 0, ["exp"] = 0 };
			if (result == 1)
			{
				int mainGate = Int(gate, "mainGateId");
				role.elite[mainGate] = state + 1;
				if (Find(Table("PurifiedGateTemplate"), row => Int(row, "mainGateId") == mainGate && Int(row, "gateSort") == state + 1) == null)
				{
					role.elite[mainGate] = 0;
					if (role.elite.ContainsKey(mainGate + 1) && role.elite[mainGate + 1] == -1)
						role.elite[mainGate + 1] = 1;
				}
				if (Text(gate, "iconType").Length > 0 && !role.eliteChests.Contains(Int(gate, "gateId")))
					role.eliteChests.Add(Int(gate, "gateId"));
				gateResult["gold"] = Int(gate, "exp_reward_givegold");
				gateResult["exp"] = Int(gate, "exp_reward_giveexp");
				Add(role.info, "gd", Int(gate, "exp_reward_givegold"));
				Add(role.info, "exp", Int(gate, "exp_reward_giveexp"));
			}
			reply["gateResult"] = gateResult;
			return reply;
		}

		/// <summary>
		/// 701005 {gateId, type}: a won enemy's chest, once; type 1 (the bought chest) costs its
		/// boxPoint yuanbao. The chest holds the gate's iconName item.
		/// </summary>
		JsonObject EliteChest(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject gate = Row("PurifiedGateTemplate", "gateId", Text(request, "gateId"));
			if (gate == null || !role.eliteChests.Contains(Int(gate, "gateId")))
				return Reply(request, 0);
			int price = Int(request, "type") == 1 ? Int(gate, "boxPoint") : 0;
			if (Int(role.info, "yb") < price)
				return Reply(request, 0);
			role.eliteChests.Remove(Int(gate, "gateId"));
			Add(role.info, "yb", -price);
			JsonObject reply = Reply(request, 1);
			reply["item"] = GiveItem(role, Text(gate, "iconName"), 1).DeepClone();
			return reply;
		}

		#endregion

		#region Endless tower (502001-502008)

		/// <summary>
		/// 502003 {type}: the next wave, the role's heroes (raised by the tower's bonuses) against the
		/// tower guard, a level stronger every 60 waves. A win pays type souls (the x1..x3 of the
		/// buttons) and offers three buffs; a loss ends the climb for today.
		/// </summary>
		JsonObject TowerFight(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject tower = role.tower;
			if (Int(tower, "canAct") == 0)
				return Reply(request, 0);
			int wave = Int(tower, "nowTower") + 1;
			List<Fighter> heroes = Team(role, 1);
			foreach (Fighter hero in heroes)
			{
				hero.att += hero.att * Int(tower, "towerAtt") / 100;
				hero.def += hero.def * Int(tower, "towerDef") / 100;
				hero.hp += hero.hp * Int(tower, "towerHp") / 100;
				hero.maxHp = hero.hp;
			}
			List<Fighter> guards = Mobs(28500);
			foreach (Fighter guard in guards)
			{
				Level(guard, 1 + wave / SkipWaves);
			}
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, heroes, guards);
			tower["nowTower"] = wave;
			role.towerProps.Clear();
			if (result == 1)
			{
				int souls = Math.Max(1, Int(request, "type"));
				Add(tower, "towerSoul", souls);
				Add(tower, "allTowerSoul", souls);
				reply["towerSoul"] = souls;
				role.towerProps.AddRange(new[] { "att", "def", "hp" });
				reply["towerProp"] = string.Join(",", role.towerProps);
			}
			else
			{
				tower["canAct"] = 0;
			}
			return reply;
		}

		/// <summary>
		/// 502005 {type 1..3}: the type-th buff the last wave offered, for its souls; once per
		/// offer.
		/// </summary>
		JsonObject TowerBuff(JsonObject request)
		{
			RoleInfo role = Current;
			int type = Int(request, "type");
			if (type < 1 || type > role.towerProps.Count || Int(role.tower, "towerSoul") < BuffCost[type - 1])
				return Reply(request, 0);
			string stat = role.towerProps[type - 1];
			role.towerProps.Clear();
			JsonObject reply = Reply(request, 1);
			reply["soul"] = Add(role.tower, "towerSoul", -BuffCost[type - 1]);
			Add(role.tower, "tower" + char.ToUpper(stat[0]) + stat.Substring(1), BuffCost[type - 1]);
			reply["towerAtt"] = Int(role.tower, "towerAtt");
			reply["towerDef"] = Int(role.tower, "towerDef");
			reply["towerHp"] = Int(role.tower, "towerHp");
			return reply;
		}

		/// <summary>
		/// 502007: before the first wave, the first 60 waves are cleared for 100 yuanbao: a stone
		/// each, and a soul each to the total (souls to spend are won in fights).
		/// </summary>
		JsonObject TowerSkip(JsonObject request)
		{
			RoleInfo role = Current;
			if (Int(role.tower, "nowTower") > 0 || Int(role.info, "yb") < SkipPrice)
				return Reply(request, 0);
			Add(role.info, "yb", -SkipPrice);
			role.tower["nowTower"] = SkipWaves;
			JsonObject reply = Reply(request, 1);
			reply["addStone"] = SkipWaves;
			Add(role.info, "qhs", SkipWaves);
			reply["towerSoul"] = Add(role.tower, "allTowerSoul", SkipWaves);
			reply["soul"] = Int(role.tower, "towerSoul");
			return reply;
		}

		#endregion

		#region Digging (503001-503004)

		/// <summary>
		/// 503001 {itemId}: a dig with a treasure map and the hoe of its level (TreasureTemplate
		/// itemLV); both are used up. Refused without either. The encounter is the map's next
		/// TreasureTemplate row, in turn.
		/// </summary>
		JsonObject Dig(JsonObject request)
		{
			RoleInfo role = Current;
			string mapId = Text(request, "itemId");
			List<JsonObject> finds = new List<JsonObject>();
			foreach (JsonNode row in Table("TreasureTemplate"))
			{
				if (Text(row.AsObject(), "itemId") == mapId)
					finds.Add(row.AsObject());
			}
			JsonObject map = HeldStack(role, mapId);
			JsonObject hoe = finds.Count == 0 ? null : HeldStack(role, Hoes[Int(finds[0], "itemLV")]);
			if (map == null || hoe == null)
				return Reply(request, 0);
			JsonObject find = finds[role.digs++ % finds.Count];
			JsonArray delItem = new JsonArray();
			foreach (JsonObject used in new[] { map, hoe })
			{
				if (Add(used, "num", -1) == 0)
					role.items.Remove(used);
				delItem.Add(new JsonObject { ["id"] = Text(used, "id"), ["num"] = Int(used, "num") });
			}
			role.encounter = Int(find, "id");
			JsonObject reply = Reply(request, 1);
			reply["id"] = Int(find, "id");
			reply["delItem"] = delItem;
			return reply;
		}

		/// <summary>The role's bag stack of baseId, or null.</summary>
		static JsonObject HeldStack(RoleInfo role, string baseId)
		{
			foreach (JsonNode node in role.items)
			{
				if (Text(node.AsObject(), "baseId") == baseId && Int(node.AsObject(), "num") > 0)
					return node.AsObject();
			}
			return null;
		}

		/// <summary>
		/// 503003 {type}: the last dig's encounter; type 1 fights its mobs, type 0 runs away.
		/// </summary>
		JsonObject DigFight(JsonObject request)
		{
			RoleInfo role = Current;
			if (role.encounter == 0)
				return Reply(request, 0);
			int encounter = role.encounter;
			role.encounter = 0;
			JsonObject reply = Reply(request, 1);
			if (Int(request, "type") == 1)
				Fight(reply, Team(role, 1), Mobs(encounter));
			return reply;
		}

		#endregion

		#region Halls and retainers (501001-501008, 602001 type 3, 602011, 602013)

		/// <summary>501001: the halls to raid: the other roles on the server.</summary>
		JsonObject Halls(JsonObject request)
		{
			JsonArray kicks = new JsonArray();
			foreach (RoleInfo other in Others(Current))
			{
				kicks.Add(new JsonObject
				{
					["id"] = other.id, ["name"] = other.name, ["lv"] = Int(other.info, "lv"), ["stone"] = Int(other.info, "qhs"),
					["resName"] = other.resName, ["sex"] = other.sex
				});
			}
			JsonObject reply = Reply(request, 1);
			reply["kicks"] = kicks;
			return reply;
		}

		/// <summary>The roles other than role (every role for null), in the order they were made.</summary>
		List<RoleInfo> Others(RoleInfo role)
		{
			List<RoleInfo> others = new List<RoleInfo>();
			foreach (Account account in accounts.Values)
			{
				if (account.role != null && account.role != role)
					others.Add(account.role);
			}
			others.Sort((a, b) => string.CompareOrdinal(a.id, b.id));
			return others;
		}

		/// <summary>
		/// 501003 {id}: a raid on another role's hall for energy, against its heroes; the raider
		/// becomes one of its enemies. A win takes some exp and stone and, when the target is not the
		/// raider's own retainer, lets the raider solicit it (slave 1, with its master's name).
		/// </summary>
		JsonObject Raid(JsonObject request)
		{
			RoleInfo role = Current;
			RoleInfo target = RoleById(Text(request, "id"));
			if (target == null || target == role || Int(role.info, "jl") < RaidEnergy)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["energy"] = Add(role.info, "jl", -RaidEnergy);
			int result = Fight(reply, Team(role, 1), Team(target, 11));
			AgainstRole(reply, target);
			AddEnemy(target, role);
			JsonObject gateResult = new JsonObject { ["exp"] = 0, ["stone"] = 0 };
			bool mine = target.master == role.id;
			if (result == 1)
			{
				gateResult["exp"] = 5;
				gateResult["stone"] = 5;
				Add(role.info, "exp", 5);
				Add(role.info, "qhs", 5);
				role.beaten = mine ? null : target.id;
			}
			reply["gateResult"] = gateResult;
			reply["slave"] = mine ? 0 : 1;
			RoleInfo master = RoleById(target.master);
			reply["sMaster"] = master == null || mine ? "" : master.name;
			return reply;
		}

		/// <summary>
		/// 501005 {id}: the role beaten in its last raid joins as a retainer, in a free place. A free
		/// role joins at once (result 0); a retainer of another master is fought for against that
		/// master's heroes (result 1 won, 2 lost).
		/// </summary>
		JsonObject Solicit(JsonObject request)
		{
			RoleInfo role = Current;
			RoleInfo target = RoleById(Text(request, "id"));
			if (target == null || role.beaten != target.id || role.retainers.Count >= role.slaveBox)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["energy"] = Int(role.info, "jl");
			reply["addExp"] = 0;
			RoleInfo master = RoleById(target.master);
			int result = 0;
			if (master != null)
			{
				result = Fight(reply, Team(role, 1), Team(master, 11)) == 1 ? 1 : 2;
				AgainstRole(reply, master);
			}
			reply["result"] = result;
			if (result != 2)
			{
				if (master != null)
					master.retainers.RemoveAll(r => r.id == target.id);
				role.beaten = null;
				target.master = role.id;
				int place = 1;
				while (role.retainers.Exists(r => r.slaveLoc == place))
				{
					place++;
				}
				role.retainers.Add(new Retainer { id = target.id, slaveLoc = place });
			}
			return reply;
		}

		/// <summary>602001 type 3: the role's retainers and places.</summary>
		JsonObject Retainers(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject reply = Reply(request, 1);
			reply["type"] = 3;
			reply["slaveBox"] = role.slaveBox;
			reply["count"] = role.retainers.Count;
			JsonArray rels = new JsonArray();
			DateTimeOffset now = DateTimeOffset.UtcNow;
			foreach (Retainer retainer in role.retainers)
			{
				RoleInfo other = RoleById(retainer.id);
				List<string> times = new List<string>();
				List<string> cds = new List<string>();
				for (int kind = 2; kind <= 4; kind++)
				{
					times.Add(kind + "," + retainer.reaps[kind]);
					cds.Add(kind + "," + Math.Max(0, (int)Math.Ceiling((retainer.next[kind] - now).TotalSeconds)));
				}
				rels.Add(new JsonObject
				{
					["id"] = other.id, ["name"] = other.name, ["lv"] = Int(other.info, "lv"), ["slaveLoc"] = retainer.slaveLoc, ["sex"] = other.sex,
					["reapTimes"] = string.Join(";", times), ["reapCd"] = string.Join(";", cds)
				});
			}
			reply["rels"] = rels;
			return reply;
		}

		/// <summary>
		/// 501007 {id, type}: a retainer's reap of one kind: gold (2), stone (3) or prestige (4), by
		/// the retainer's level; three a day, each ten minutes after the last.
		/// </summary>
		JsonObject Reap(JsonObject request)
		{
			RoleInfo role = Current;
			Retainer retainer = role.retainers.Find(r => r.id == Text(request, "id"));
			int kind = Int(request, "type");
			DateTimeOffset now = DateTimeOffset.UtcNow;
			if (retainer == null || kind < 2 || kind > 4 || retainer.reaps[kind] >= ReapTimes || retainer.next[kind] > now)
				return Reply(request, 0);
			int lv = Math.Max(1, Int(RoleById(retainer.id).info, "lv"));
			retainer.reaps[kind]++;
			retainer.next[kind] = now.AddSeconds(ReapCd);
			JsonObject reply = Reply(request, 1);
			switch (kind)
			{
				case 2: reply["gold"] = Add(role.info, "gd", 100 * lv); break;
				case 3: reply["stone"] = Add(role.info, "qhs", 5 * lv); break;
				default: reply["prestige"] = Add(role.info, "xw", 10 * lv); break;
			}
			reply["info"] = retainer.reaps[kind] + "," + ReapCd;
			return reply;
		}

		/// <summary>
		/// 602011 type 3 for one of the role's retainers: dismisses it; null when roleId is none of
		/// them.
		/// </summary>
		JsonObject DismissRetainer(JsonObject request)
		{
			RoleInfo role = Current;
			string id = Text(request, "roleId");
			if (role.retainers.RemoveAll(r => r.id == id) == 0)
				return null;
			RoleInfo other = RoleById(id);
			if (other != null && other.master == role.id)
				other.master = null;
			JsonObject reply = Reply(request, 1);
			reply["roleId"] = id;
			reply["type"] = 3;
			return reply;
		}

		/// <summary>403001 211026/211027: one more retainer place.</summary>
		void RetainerPlace(RoleInfo role, JsonObject reply)
		{
			role.slaveBox = Math.Min(3, role.slaveBox + 1);
			reply["slavebox"] = role.slaveBox;
		}

		#endregion

		#region Duel (702001-702016)

		/// <summary>
		/// 702001: three rivals, the first other roles, with their heroes ("baseId,level" six
		/// times); the role's streaks.
		/// </summary>
		JsonObject DuelRivals(JsonObject request)
		{
			RoleInfo role = Current;
			JsonArray roles = new JsonArray();
			List<string> heros = new List<string>();
			foreach (RoleInfo other in Others(role))
			{
				if (roles.Count == 3)
					break;
				List<string> slots = new List<string>();
				int fighting = 0;
				foreach (Fighter hero in Team(other, 1))
				{
					slots.Add(hero.pid + "," + Level(other, hero.pid));
					fighting += hero.att + hero.def + hero.hp;
				}
				while (slots.Count < 6)
				{
					slots.Add("0,0");
				}
				heros.Add(string.Join(",", slots.GetRange(0, 6)));
				roles.Add(new JsonObject
				{
					["id"] = other.id, ["name"] = other.name, ["lv"] = Int(other.info, "lv"), ["resName"] = other.resName,
					["sex"] = other.sex, ["fighting"] = fighting
				});
			}
			JsonObject reply = Reply(request, 1);
			reply["roles"] = roles;
			reply["heros"] = string.Join(";", heros);
			reply["maxWinTimes"] = Int(role.duel, "maxWinTimes");
			reply["roundWin"] = Int(role.duel, "roundWin");
			reply["winTimes"] = Int(role.duel, "winTimes");
			return reply;
		}

		/// <summary>The level of the role's hero of baseId.</summary>
		static int Level(RoleInfo role, int baseId)
		{
			foreach (JsonNode hero in role.heros)
			{
				if (Int(hero.AsObject(), "baseId") == baseId)
					return Int(hero.AsObject(), "level");
			}
			return 1;
		}

		/// <summary>
		/// 702009: one more point of morale (up to 3): the first for 1000 gold, the next for 10 and
		/// 30 yuanbao.
		/// </summary>
		JsonObject Morale(JsonObject request)
		{
			RoleInfo role = Current;
			int morale = Int(role.duel, "morale");
			if (morale >= 3 || Int(role.info, "gd") < MoraleGold[morale] || Int(role.info, "yb") < MoralePoint[morale])
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", -MoraleGold[morale]);
			reply["point"] = Add(role.info, "yb", -MoralePoint[morale]);
			reply["morale"] = Add(role.duel, "morale", 1);
			return reply;
		}

		/// <summary>
		/// 702003 {roleId}: a duel with one of the rivals, the role's heroes (a tenth stronger for each
		/// point of morale, which the duel uses up) against the rival's. A win adds to the streak and
		/// the score; either way the duel's reward waits to be claimed (702007).
		/// </summary>
		JsonObject Duel(JsonObject request)
		{
			RoleInfo role = Current;
			RoleInfo rival = RoleById(Text(request, "roleId"));
			if (rival == null || rival == role)
				return Reply(request, 0);
			List<Fighter> heroes = Team(role, 1);
			int morale = Int(role.duel, "morale");
			foreach (Fighter hero in heroes)
			{
				hero.att += hero.att * morale / 10;
			}
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, heroes, Team(rival, 11));
			AgainstRole(reply, rival);
			JsonObject duel = role.duel;
			duel["morale"] = 0;
			if (result == 1)
			{
				Add(duel, "winTimes", 1);
				duel["roundWin"] = Int(duel, "winTimes") % 3;
				duel["maxWinTimes"] = Math.Max(Int(duel, "maxWinTimes"), Int(duel, "winTimes"));
				Add(duel, "nowScore", 10);
			}
			else
			{
				duel["winTimes"] = 0;
				duel["roundWin"] = 0;
			}
			role.duelReward = true;
			foreach (KeyValuePair<string, JsonNode> pair in duel)
			{
				reply[pair.Key] = pair.Value.DeepClone();
			}
			reply["ftTokens"] = role.info["ftTokens"].DeepClone();
			return reply;
		}

		/// <summary>
		/// 702007 (a duel's reward: the FightingWinReward type-0 row of the role's longest streak, as
		/// the result shows it) and 702013 (the ranking chest: the row of the role's bracket and
		/// place), once each: the row's gold, yuanbao, stone, practice and items. Refused without a
		/// row.
		/// </summary>
		JsonObject DuelReward(JsonObject request, ref bool waiting, JsonObject reward)
		{
			RoleInfo role = Current;
			if (!waiting || reward == null)
				return Reply(request, 0);
			waiting = false;
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", Int(reward, "exp_reward_givegold"));
			reply["stone"] = Add(role.info, "qhs", Int(reward, "exp_reward_givestone"));
			reply["practice"] = Add(role.info, "xw", Int(reward, "exp_reward_givepractice"));
			reply["point"] = Add(role.info, "yb", Int(reward, "exp_reward_givepoint"));
			JsonArray items = new JsonArray();
			for (int i = 1; i <= 6; i++)
			{
				if (Int(reward, "exp_reward_giveitem" + i) > 0)
					items.Add(GiveItem(role, Text(reward, "exp_reward_giveitem" + i), Math.Max(1, Int(reward, "exp_reward_giveitem_num" + i))).DeepClone());
			}
			reply["items"] = items;
			return reply;
		}

		/// <summary>The role's ranking bracket by level (DuelSystemInfo.typeTitle): 1 up to 30, 2 up to 45, 3 up to 60, else 4.</summary>
		static int Bracket(RoleInfo role)
		{
			int lv = Int(role.info, "lv");
			return lv <= 30 ? 1 : lv <= 45 ? 2 : lv <= 60 ? 3 : 4;
		}

		/// <summary>
		/// The role's place in its bracket, from 1: after every role of the bracket with a higher duel
		/// score, and on a tie after those made before it.
		/// </summary>
		int DuelRank(RoleInfo role)
		{
			int rank = 1;
			foreach (RoleInfo other in Others(role))
			{
				int score = Int(other.duel, "nowScore") - Int(role.duel, "nowScore");
				if (Bracket(other) == Bracket(role) && (score > 0 || score == 0 && string.CompareOrdinal(other.id, role.id) < 0))
					rank++;
			}
			return rank;
		}

		/// <summary>
		/// The FightingWinReward row of the role's ranking chest: its bracket's (type bracket + 1)
		/// whose places hold the role's (an end of 0 leaves them open).
		/// </summary>
		JsonObject RankReward(RoleInfo role)
		{
			int rank = DuelRank(role);
			return Find(Table("FightingWinReward"), row => Int(row, "type") == Bracket(role) + 1 && Int(row, "winTimesRankStart") <= rank
				&& (Int(row, "winTimesRankEnd") <= 0 || rank <= Int(row, "winTimesRankEnd")));
		}

		/// <summary>
		/// 702015: the ranking: every role by bracket and place with its level and duel score; the
		/// role's own bracket, score and place (the chest pays for that place), and its chest.
		/// </summary>
		JsonObject DuelRanking(JsonObject request)
		{
			RoleInfo role = Current;
			List<RoleInfo> ranked = Others(null);
			ranked.Sort((a, b) => (Bracket(a) * 10000 + DuelRank(a)).CompareTo(Bracket(b) * 10000 + DuelRank(b)));
			JsonArray rankList = new JsonArray();
			foreach (RoleInfo other in ranked)
			{
				rankList.Add(new JsonObject
				{
					["id"] = other.id, ["type"] = Bracket(other), ["loc"] = DuelRank(other), ["name"] = other.name,
					["fightLevel"] = Int(other.info, "lv"), ["score"] = Int(other.duel, "nowScore"), ["sex"] = other.sex
				});
			}
			JsonObject reply = Reply(request, 1);
			reply["type"] = Bracket(role);
			reply["nowScore"] = Int(role.duel, "nowScore");
			reply["nowLoc"] = DuelRank(role);
			reply["loc"] = DuelRank(role);
			reply["getBox"] = role.rankChest ? 1 : 0;
			reply["rankList"] = rankList;
			return reply;
		}

		#endregion

		#region Fights

		/// <summary>The role's placed heroes (position above 0, by position) as fighters at first + 1 on.</summary>
		static List<Fighter> Team(RoleInfo role, int first)
		{
			List<JsonObject> placed = new List<JsonObject>();
			foreach (JsonNode node in role.heros)
			{
				if (Int(node.AsObject(), "position") > 0)
					placed.Add(node.AsObject());
			}
			placed.Sort((a, b) => Int(a, "position").CompareTo(Int(b, "position")));
			List<Fighter> team = new List<Fighter>();
			for (int i = 0; i < placed.Count && i < 8; i++)
			{
				JsonObject hero = placed[i];
				team.Add(new Fighter
				{
					index = first + 1 + i, actorType = 1, pid = Int(hero, "baseId"), name = Text(hero, "name"), hp = Int(hero, "hp"),
					maxHp = Math.Max(1, Int(hero, "maxHp")), att = Int(hero, "att"), def = Int(hero, "def"), qual = Int(hero, "qual")
				});
			}
			return team;
		}

		/// <summary>
		/// The mobs of a gate (GateMobTemplate rows whose id is key × 10 + n) as fighters from
		/// index 12, by their level.
		/// </summary>
		List<Fighter> Mobs(int key)
		{
			List<Fighter> mobs = new List<Fighter>();
			foreach (JsonNode node in Table("GateMobTemplate"))
			{
				JsonObject mob = node.AsObject();
				if (Int(mob, "id") / 10 != key || mobs.Count == 8)
					continue;
				Fighter fighter = new Fighter
				{
					index = 12 + mobs.Count, actorType = 2, pid = Int(mob, "id"), name = Text(mob, "name"), qual = Int(mob, "qual")
				};
				Level(fighter, Int(mob, "level"));
				mobs.Add(fighter);
			}
			return mobs;
		}

		/// <summary>A mob's values at level: 10 hp, 6 attack and 2 defence a level.</summary>
		static void Level(Fighter mob, int level)
		{
			mob.hp = mob.maxHp = 10 * level;
			mob.att = 6 * level;
			mob.def = 2 * level;
		}

		static int Power(List<Fighter> team)
		{
			int power = 0;
			foreach (Fighter f in team)
			{
				power += f.att + f.def + f.maxHp;
			}
			return power;
		}

		/// <summary>
		/// Fights left against right and writes the fight into reply (actinfo, battleInfo, zdl1,
		/// result, score): in each round every fighter still standing, the sides taking turns, strikes
		/// the first one standing on the other side for its attack less half the defence (at least 1),
		/// for thirty rounds at most. Returns 1 when the right side falls, else 0.
		/// </summary>
		static int Fight(JsonObject reply, List<Fighter> left, List<Fighter> right)
		{
			JsonArray actinfo = new JsonArray();
			List<Fighter> order = new List<Fighter>();
			for (int i = 0; i < Math.Max(left.Count, right.Count); i++)
			{
				if (i < left.Count)
					order.Add(left[i]);
				if (i < right.Count)
					order.Add(right[i]);
			}
			foreach (Fighter f in order)
			{
				actinfo.Add(new JsonObject
				{
					["index"] = f.index, ["actorType"] = f.actorType, ["pid"] = f.pid, ["name"] = f.name, ["hp"] = f.hp, ["maxHp"] = f.maxHp,
					["xp"] = 0, ["quality"] = f.qual, ["battleType"] = 0
				});
			}
			JsonArray battleInfo = new JsonArray();
			for (int round = 1; round <= 30 && Standing(left) && Standing(right); round++)
			{
				JsonArray roundInfo = new JsonArray();
				foreach (Fighter f in order)
				{
					List<Fighter> foes = left.Contains(f) ? right : left;
					Fighter target = foes.Find(x => x.hp > 0);
					if (f.hp <= 0 || target == null)
						continue;
					int cut = Math.Max(1, f.att - target.def / 2);
					target.hp = Math.Max(0, target.hp - cut);
					roundInfo.Add(new JsonObject
					{
						["operateIndex"] = f.index, ["skillSort"] = 1, ["skillId"] = 0, ["operatorHp"] = f.hp, ["operatorXp"] = 0,
						["battleTargetInfos"] = new JsonArray(new JsonObject
						{
							["targetIndex"] = target.index, ["cut"] = -cut, ["cut1"] = -cut, ["cut2"] = 0, ["targetXp"] = 0, ["isCrit"] = 0, ["isDodge"] = 0
						})
					});
				}
				battleInfo.Add(new JsonObject { ["round"] = round, ["roundInfo"] = roundInfo });
			}
			int result = Standing(right) ? 0 : 1;
			reply["zdl1"] = Power(left).ToString();
			reply["actinfo"] = actinfo;
			reply["battleInfo"] = battleInfo;
			reply["result"] = result;
			reply["score"] = result == 1 ? Math.Max(1, 3 - left.FindAll(f => f.hp == 0).Count) : 0;
			return result;
		}

		/// <summary>
		/// Marks reply's fight as one against another role (battleType 1) and adds what the intro and
		/// the battle's top bar read of that role: its power (zdl2), name (mc), level and portrait.
		/// </summary>
		static void AgainstRole(JsonObject reply, RoleInfo rival)
		{
			reply["actinfo"][0]["battleType"] = 1;
			reply["zdl2"] = Power(Team(rival, 11)).ToString();
			reply["mc"] = rival.name;
			reply["lv"] = Int(rival.info, "lv");
			reply["resName"] = rival.resName;
		}

		static bool Standing(List<Fighter> team)
		{
			return team.Exists(f => f.hp > 0);
		}

		#endregion
	}
}
