// Stand-in for the game's server: the command answers, and the few facts the player's own input changes.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// Answers each command with reply code request + 1 and rs. Accounts are kept by accountId; the
	/// commands after login carry no account, so they answer for the account that logged in last.
	/// </summary>
	public class GameCommands
	{
		/// <summary>Hero index 0..2 sent in "select" picks these hero templates (CreatePlayer.mHeroId).</summary>
		static readonly int[] HeroBaseIds = { 50304, 50204, 50104 };
		/// <summary>Normal and rage skill of each of those heroes, as in HeroTemplate.</summary>
		static readonly string[][] HeroSkills = { new[] { "1005", "1006" }, new[] { "1003", "1004" }, new[] { "1001", "1002" } };

		class Account
		{
			public string accountId;
			public RoleInfo role;
		}

		class RoleInfo
		{
			public string id;
			public string name;
			public int sex;
			public int heroIndex;
			public string resName;
		}

		readonly object lockObj = new object();
		readonly string baseUrl;
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		Account current;
		int nextRoleId = 10001;

		public GameCommands(string baseUrl)
		{
			this.baseUrl = baseUrl;
		}

		/// <summary>
		/// The server list: one server whose address is base64(base64("127.0.0.1:port")).
		/// </summary>
		public JsonObject ServerList()
		{
			string host = baseUrl.Substring("http://".Length);
			string once = Convert.ToBase64String(Encoding.UTF8.GetBytes(host));
			string twice = Convert.ToBase64String(Encoding.UTF8.GetBytes(once));
			JsonObject server = new JsonObject
			{
				["icon"] = "", ["sort"] = 1, ["name"] = "S1", ["state"] = 2, ["show"] = true, ["number"] = 0,
				["server"] = twice, ["type"] = 0, ["group"] = "1", ["gameareaId"] = 1
			};
			return new JsonObject { ["data"] = new JsonArray(server) };
		}

		public JsonObject ActivateDevice(JsonObject request)
		{
			return Reply(request, 1);
		}

		public JsonObject Chat(JsonObject request)
		{
			JsonObject reply = Reply(request, 1);
			reply["chats"] = new JsonArray();
			return reply;
		}

		/// <summary>No billing here: every pay request is refused.</summary>
		public JsonObject Pay(JsonObject request)
		{
			return Reply(request, 0);
		}

		public JsonObject Game(JsonObject request)
		{
			lock (lockObj)
			{
				int c = Code(request);
				JsonObject reply;
				switch (c)
				{
					case 100001: return Login(request);
					case 100005: return CreateRole(request);
					case 700003: return EnterGate(request);
					case 300001:
						reply = Reply(request, 1);
						reply["heros"] = Heros();
						return reply;
					case 998005:
						reply = Reply(request, 1);
						reply["chatUrl"] = baseUrl + GameServerHost.ChatPath;
						reply["payUrl"] = baseUrl + GameServerHost.PayPath;
						return reply;
					case 998003:
						reply = Reply(request, 1);
						reply["boards"] = new JsonArray();
						return reply;
					case 403003:
						reply = Reply(request, 1);
						reply["buyVips"] = new JsonArray();
						return reply;
					case 200001:
						if (current == null || current.role == null)
							return Reply(request, 0);
						reply = Reply(request, 1);
						reply["role"] = Role(current);
						return reply;
					case 900003:
						reply = Reply(request, 1);
						reply["result"] = "";
						return reply;
					case 701001:
						reply = Reply(request, 1);
						reply["result"] = "0,0";
						return reply;
					case 602001:
						reply = Reply(request, 1);
						reply["slaveBox"] = 0;
						reply["count"] = 0;
						reply["rels"] = new JsonArray();
						return reply;
					case 702001:
						reply = Reply(request, 1);
						reply["roles"] = new JsonArray();
						reply["heros"] = "";
						reply["roundWin"] = 0;
						reply["winTimes"] = 0;
						return reply;
					case 702015:
						reply = Reply(request, 1);
						reply["type"] = 0;
						reply["nowScore"] = 0;
						reply["nowLoc"] = 0;
						reply["loc"] = 0;
						reply["getBox"] = 0;
						reply["rankList"] = new JsonArray();
						return reply;
					case 400001:
						reply = Reply(request, 1);
						reply["items"] = new JsonArray();
						return reply;
					case 402001:
						reply = Reply(request, 1);
						reply["books"] = new JsonArray();
						reply["proEnd"] = 0;
						return reply;
					case 502001:
						reply = Reply(request, 1);
						reply["nowTower"] = 0;
						reply["canAct"] = 0;
						reply["towerSoul"] = 0;
						reply["allTowerSoul"] = 0;
						reply["towerProp"] = "";
						return reply;
					case 203001:
						reply = Reply(request, 1);
						reply["tasks"] = new JsonArray();
						return reply;
					case 200003:
						reply = Reply(request, 1);
						reply["home"] = new JsonObject { ["builds"] = new JsonArray(MainBuild()) };
						return reply;
					case 301001:
						reply = Reply(request, 1);
						reply["score"] = 0;
						reply["result"] = "1,0,0;2,0,0;3,0,0";
						return reply;
					case 302001:
						reply = Reply(request, 1);
						reply["infos"] = new JsonArray();
						reply["useType"] = 0;
						return reply;
					case 601003:
						reply = Reply(request, 1);
						reply["emails"] = new JsonArray();
						return reply;
					default:
						return Reply(request, 0);
				}
			}
		}

		/// <summary>
		/// 100001: rs 1001 while the account has no role; rs 1 with home 1 (the city) once it has one.
		/// </summary>
		JsonObject Login(JsonObject request)
		{
			string accountId = Text(request, "accountId");
			Account account;
			if (!accounts.TryGetValue(accountId, out account))
			{
				account = new Account { accountId = accountId };
				accounts.Add(accountId, account);
			}
			current = account;
			JsonObject reply = Reply(request, account.role == null ? 1001 : 1);
			reply["systemTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
			if (account.role != null)
			{
				reply["home"] = 1;
				reply["hideGates"] = new JsonArray();
			}
			return reply;
		}

		/// <summary>
		/// 100005 {select:"sex,heroIndex", name, resName}: rs -1 when another role has the name.
		/// </summary>
		JsonObject CreateRole(JsonObject request)
		{
			string name = Text(request, "name").Trim();
			string[] select = Text(request, "select").Split(',');
			int sex, heroIndex;
			if (current == null || current.role != null || name.Length == 0 || select.Length != 2
				|| !int.TryParse(select[0], out sex) || !int.TryParse(select[1], out heroIndex)
				|| heroIndex < 0 || heroIndex >= HeroBaseIds.Length)
				return Reply(request, 0);
			foreach (Account a in accounts.Values)
			{
				if (a.role != null && a.role.name == name)
					return Reply(request, -1);
			}
			current.role = new RoleInfo
			{
				id = (nextRoleId++).ToString(), name = name, sex = sex,
				heroIndex = heroIndex, resName = Text(request, "resName")
			};
			JsonObject reply = Reply(request, 1);
			reply["hideGates"] = new JsonArray(FirstAct());
			return reply;
		}

		/// <summary>
		/// 700003: the first gate (GateTemplate 111001, whose path leads to the scene gate1).
		/// </summary>
		JsonObject EnterGate(JsonObject request)
		{
			JsonObject reply = Reply(request, 1);
			reply["buildId"] = 1;
			JsonObject gate = new JsonObject
			{
				["id"] = 111001, ["isPass"] = 0, ["actId"] = 11100, ["type"] = 0,
				["gold"] = 0, ["exp"] = 0, ["sp"] = 0, ["sort"] = 1
			};
			reply["gateInfo"] = new JsonArray(gate);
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

		static JsonObject FirstAct()
		{
			return new JsonObject
			{
				["id"] = 111001, ["isPass"] = 0, ["actId"] = 11100, ["gateNum"] = 1,
				["nowAct"] = 1, ["getBox"] = 0, ["challengeBoss"] = 0
			};
		}

		JsonArray Heros()
		{
			JsonArray heros = new JsonArray();
			if (current == null || current.role == null)
				return heros;
			RoleInfo role = current.role;
			heros.Add(new JsonObject
			{
				["id"] = role.id + "1", ["roleId"] = role.id, ["baseId"] = HeroBaseIds[role.heroIndex], ["name"] = "hero",
				["att"] = 10, ["hp"] = 100, ["maxHp"] = 100, ["def"] = 10, ["speed"] = 10, ["qual"] = 1,
				["level"] = 1, ["exp"] = 0, ["position"] = 1, ["feture1"] = "", ["feture2"] = "", ["feture3"] = "",
				["feture4"] = "", ["feture5"] = "", ["normalSkill"] = HeroSkills[role.heroIndex][0],
				["rageSkill"] = HeroSkills[role.heroIndex][1]
			});
			return heros;
		}

		static JsonObject Role(Account account)
		{
			RoleInfo r = account.role;
			return new JsonObject
			{
				["id"] = r.id, ["aid"] = account.accountId, ["sid"] = 1, ["name"] = r.name,
				["tl"] = 100, ["jl"] = 100, ["mo"] = 0, ["tlsx"] = 100, ["jlsx"] = 100, ["xw"] = 0, ["lv"] = 1,
				["gd"] = 1000, ["yb"] = 0, ["pointAdd"] = 0, ["vipPoint"] = 0, ["exp"] = 0, ["fexp"] = 0, ["xb"] = r.sex,
				["owz"] = new JsonArray(1, 0, 0, 0, 0, 0), ["qhs"] = 0, ["mapBuild"] = new JsonArray(),
				["jytf"] = "", ["wjtf"] = "", ["jntf"] = "", ["reapGoldE"] = 0, ["reapPresE"] = 0, ["buyLimits"] = "",
				["slaveCount"] = 0, ["bbsx"] = 100, ["wjsx"] = 100, ["resName"] = r.resName, ["lasttl"] = 0,
				["tltime"] = 0, ["lastjl"] = 0, ["ogf"] = new JsonArray(), ["vip"] = 0, ["sysRws"] = new JsonArray(),
				["vipLimit"] = new JsonArray(), ["ftTokens"] = new JsonArray(0), ["heroSoul"] = new JsonArray(),
				["loc"] = "0,0", ["treasureNum"] = ""
			};
		}

		/// <summary>The main building at level 1, with the same keys as its BuildingUpgrade row.</summary>
		static JsonObject MainBuild()
		{
			return new JsonObject
			{
				["type"] = 1, ["level"] = 1, ["reapNum"] = "0", ["forceReapPoint"] = "0", ["clearCdPoint"] = "0",
				["reapCd"] = "0", ["canShowBook"] = "", ["cdEnd"] = 0, ["cd"] = 0, ["state"] = 1, ["reapCdEnd"] = 0
			};
		}

		static JsonObject Reply(JsonObject request, int rs)
		{
			return new JsonObject { ["c"] = Code(request) + 1, ["rs"] = rs };
		}

		/// <summary>"c" may come as a number or as a numeric string.</summary>
		static int Code(JsonObject request)
		{
			int c;
			return int.TryParse(Text(request, "c"), out c) ? c : 0;
		}

		static string Text(JsonObject request, string key)
		{
			JsonNode node = request[key];
			return node == null ? "" : node.ToString();
		}
	}
}
