// Stand-in for the game's server: the command answers, and the few facts the player's own input changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// Answers each command with reply code request + 1 and rs. Accounts are kept by accountId; the
	/// commands after login carry no account, so they answer for the account that logged in last.
	/// That login is the session: with none (the stand-in restarted, or its sessions dropped) every
	/// other command answers rs -99, which makes the client log in again and resend it.
	/// </summary>
	public partial class GameCommands
	{
		/// <summary>Hero index 0..2 sent in "select" picks these hero templates (CreatePlayer.mHeroId).</summary>
		static readonly int[] HeroBaseIds = { 50304, 50204, 50104 };

		public class Account
		{
			public string accountId;
			/// <summary>The platform session (sid) the account last logged in with.</summary>
			public string sid;
			public RoleInfo role;
		}

		/// <summary>
		/// A role and the facts the replies change, kept in the shapes the replies send them: the role
		/// object of 200001, the heroes of 300001, the bag of 400001 and the home buildings of 200003.
		/// Each area's file adds what its commands keep.
		/// </summary>
		public partial class RoleInfo
		{
			public string id;
			public string name;
			public int sex;
			public int heroIndex;
			public string resName;
			public JsonObject info;
			public JsonArray heros = new JsonArray();
			public JsonArray items = new JsonArray();
			public JsonArray builds = new JsonArray();
			int lastId;

			/// <summary>A new hero or item id: the role id and a running number.</summary>
			public string NextId()
			{
				return id + (++lastId).ToString("D3");
			}
		}

		readonly object lockObj = new object();
		readonly string baseUrl;
		readonly string tablesFolder;
		readonly Dictionary<string, JsonArray> tables = new Dictionary<string, JsonArray>();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		/// <summary>The answers of the commands past the login, by request code, added by each area's file.</summary>
		readonly Dictionary<int, Func<JsonObject, JsonObject>> handlers = new Dictionary<int, Func<JsonObject, JsonObject>>();
		Account current;
		int nextRoleId = 10001;

		/// <summary>What using an item does, by its baseId: the role value it raises and by how much; each area's file adds its goods.</summary>
		readonly Dictionary<string, KeyValuePair<string, int>> useEffects = new Dictionary<string, KeyValuePair<string, int>>();
		/// <summary>Goods of MarketTemplate that are no bag item (places, slots, packs), by goodsId: what buying one does.</summary>
		readonly Dictionary<int, Action<RoleInfo, JsonObject>> purchases = new Dictionary<int, Action<RoleInfo, JsonObject>>();
		/// <summary>The role values and the reply keys that report their new totals.</summary>
		static readonly Dictionary<string, string> ReplyKeys = new Dictionary<string, string>
		{
			["gd"] = "gold", ["yb"] = "point", ["tl"] = "sp", ["jl"] = "energy", ["qhs"] = "stone", ["xw"] = "practice"
		};

		/// <summary>tablesFolder holds the game tables (src/Resources/Data): prices, items and rewards are read there.</summary>
		public GameCommands(string baseUrl, string tablesFolder)
		{
			this.baseUrl = baseUrl;
			this.tablesFolder = tablesFolder;
			On(403001, Buy);
			On(400003, UseItem);
			AddEntry();
			AddManor();
			AddHeroes();
			AddItems();
			AddCombat();
			AddSocial();
			AddShop();
		}

		/// <summary>Registers the answer of a request code; a code has one answer.</summary>
		void On(int code, Func<JsonObject, JsonObject> handler)
		{
			handlers.Add(code, handler);
		}

		/// <summary>The role of accountId, or null: what the replies have changed, for a host to read.</summary>
		public RoleInfo RoleOf(string accountId)
		{
			lock (lockObj)
			{
				Account account;
				return accounts.TryGetValue(accountId, out account) ? account.role : null;
			}
		}

		/// <summary>The role of the account that logged in last, or null.</summary>
		RoleInfo Current
		{
			get { return current == null ? null : current.role; }
		}

		/// <summary>
		/// The server list: two servers (S1 and S2, groups 1 and 2), both this stand-in, whose address is
		/// base64(base64("127.0.0.1:port")).
		/// </summary>
		public JsonObject ServerList()
		{
			string host = baseUrl.Substring("http://".Length);
			string once = Convert.ToBase64String(Encoding.UTF8.GetBytes(host));
			string twice = Convert.ToBase64String(Encoding.UTF8.GetBytes(once));
			JsonArray servers = new JsonArray();
			for (int i = 1; i <= 2; i++)
			{
				servers.Add(new JsonObject
				{
					["icon"] = "", ["sort"] = i, ["name"] = "S" + i, ["state"] = 2, ["show"] = true, ["number"] = 0,
					["server"] = twice, ["type"] = 0, ["group"] = i.ToString(), ["gameareaId"] = i
				});
			}
			return new JsonObject { ["data"] = servers };
		}

		public JsonObject ActivateDevice(JsonObject request)
		{
			return Reply(request, 1);
		}

		public JsonObject Game(JsonObject request)
		{
			lock (lockObj)
			{
				int c = Code(request);
				JsonObject reply;
				Func<JsonObject, JsonObject> handler;
				if (c != 100001 && current == null)
					return Reply(request, -99);
				reply = GameSession(request);
				if (reply != null)
					return reply;
				switch (c)
				{
					case 100001: return Login(request);
					case 100005: return CreateRole(request);
					case 300001:
						reply = Reply(request, 1);
						reply["heros"] = Current == null ? new JsonArray() : Current.heros.DeepClone();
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
					case 200001:
						if (Current == null)
							return Reply(request, 0);
						reply = Reply(request, 1);
						reply["role"] = Current.info.DeepClone();
						FirstEntry(reply);
						return reply;
					case 400001:
						reply = Reply(request, 1);
						reply["items"] = Current == null ? new JsonArray() : Current.items.DeepClone();
						return reply;
					case 200003:
						reply = Reply(request, 1);
						reply["home"] = new JsonObject { ["builds"] = Current == null ? new JsonArray() : Current.builds.DeepClone() };
						return reply;
					default:
						if (Current != null && handlers.TryGetValue(c, out handler))
							return handler(request);
						return Reply(request, 0);
				}
			}
		}

		/// <summary>
		/// 100001: rs 1001 while the account has no role; rs 1 once it has one, with its hidden first gate:
		/// home 1 (the manor) once the gate is passed, else home 0 with the gate unpassed, which the game
		/// resumes.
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
			account.sid = Text(request, "sid");
			JsonObject reply = Reply(request, account.role == null ? 1001 : 1);
			reply["systemTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
			if (account.role != null)
			{
				account.role.loginDays.Add(DateTime.UtcNow.Date);
				JsonObject first = account.role.acts[FirstActId];
				reply["home"] = Int(first, "isPass") == 1 ? 1 : 0;
				reply["hideGates"] = new JsonArray(first.DeepClone());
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
			RoleInfo role = new RoleInfo
			{
				id = (nextRoleId++).ToString(), name = name, sex = sex,
				heroIndex = heroIndex, resName = Text(request, "resName")
			};
			role.info = NewRole(current.accountId, role);
			JsonObject chosen = TemplateHero(role, HeroBaseIds[heroIndex]);
			chosen["position"] = 1;
			role.heros.Add(chosen);
			role.builds.Add(MainBuild());
			// Ahead of the stage screen's acts, so that the last open act stays one of theirs.
			role.acts[FirstActId] = FirstAct();
			NewRoleEntry(role);
			NewRoleManor(role);
			NewRoleHeroes(role);
			NewRoleItems(role);
			NewRoleCombat(role);
			NewRoleSocial(role);
			NewRoleShop(role);
			current.role = role;
			JsonObject reply = Reply(request, 1);
			reply["hideGates"] = new JsonArray(role.acts[FirstActId].DeepClone());
			return reply;
		}

		/// <summary>The act of the hidden first gate (GateTemplate 111001), which a new role plays first.</summary>
		const int FirstActId = 111001;

		static JsonObject FirstAct()
		{
			return new JsonObject
			{
				["id"] = 111001, ["isPass"] = 0, ["actId"] = FirstActId, ["gateNum"] = 1,
				["nowAct"] = 1, ["getBox"] = 0, ["challengeBoss"] = 0
			};
		}

		/// <summary>A hero of baseId at level 1 on the bench; TemplateHero gives it its template's name, stats and skills.</summary>
		static JsonObject NewHero(RoleInfo role, int baseId)
		{
			return new JsonObject
			{
				["id"] = role.NextId(), ["roleId"] = role.id, ["baseId"] = baseId, ["level"] = 1, ["exp"] = 0, ["position"] = 0,
				["feture1"] = "", ["feture2"] = "", ["feture3"] = "", ["feture4"] = "", ["feture5"] = ""
			};
		}

		/// <summary>The role object of 200001 for a new role; the replies change it in place.</summary>
		static JsonObject NewRole(string accountId, RoleInfo r)
		{
			return new JsonObject
			{
				["id"] = r.id, ["aid"] = accountId, ["sid"] = 1, ["name"] = r.name,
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

		/// <summary>The rows of a game table, read once.</summary>
		JsonArray Table(string name)
		{
			JsonArray rows;
			if (!tables.TryGetValue(name, out rows))
			{
				rows = JsonNode.Parse(File.ReadAllText(Path.Combine(tablesFolder, name + ".txt"))).AsArray();
				tables[name] = rows;
			}
			return rows;
		}

		/// <summary>The first row of table whose key reads value, or null.</summary>
		JsonObject Row(string table, string key, string value)
		{
			return Find(Table(table), row => Text(row, key) == value);
		}

		/// <summary>
		/// Puts num of baseId into the role's bag: onto its stack, or as a new item with its ItemTemplate
		/// columns. Returns the stack.
		/// </summary>
		JsonObject GiveItem(RoleInfo role, string baseId, int num)
		{
			foreach (JsonNode node in role.items)
			{
				JsonObject stack = node.AsObject();
				if (Text(stack, "baseId") == baseId && Int(stack, "location") == 2)
				{
					Add(stack, "num", num);
					return stack;
				}
			}
			JsonObject item = Row("ItemTemplate", "baseId", baseId).DeepClone().AsObject();
			item["id"] = role.NextId();
			item["roleId"] = role.id;
			item["heroId"] = "";
			item["num"] = num;
			item["location"] = 2;
			item["grid"] = role.items.Count;
			role.items.Add(item);
			return item;
		}

		/// <summary>The item of the role with id, or null.</summary>
		static JsonObject Item(RoleInfo role, string id)
		{
			return Find(role.items, item => Text(item, "id") == id);
		}

		/// <summary>The first object of rows that match accepts, or null.</summary>
		static JsonObject Find(JsonArray rows, Predicate<JsonObject> match)
		{
			foreach (JsonNode node in rows)
			{
				if (match(node.AsObject()))
					return node.AsObject();
			}
			return null;
		}

		/// <summary>
		/// 403001 {goodsId}: the MarketTemplate row's price (its discount price when it has one) in gold or
		/// yuanbao; short → message 100301 (gold) or 100302 (yuanbao) with the price. The goods go into the
		/// bag, or do what purchases holds for them.
		/// </summary>
		JsonObject Buy(JsonObject request)
		{
			JsonObject store = Row("MarketTemplate", "id", Text(request, "goodsId"));
			if (store == null)
				return Reply(request, 0);
			RoleInfo role = Current;
			int gold = Int(store, "exp_discountPrice_subgold") > 0 ? Int(store, "exp_discountPrice_subgold") : Int(store, "exp_price_subgold");
			int point = Int(store, "exp_discountPrice_subpoint") > 0 ? Int(store, "exp_discountPrice_subpoint") : Int(store, "exp_price_subpoint");
			if (Int(role.info, "gd") < gold || Int(role.info, "yb") < point)
			{
				JsonObject refusal = Refuse(request, Int(role.info, "gd") < gold ? 100301 : 100302);
				refusal["msg"][0]["k_v"] = (Int(role.info, "gd") < gold ? gold : point) + "|0";
				return refusal;
			}
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", -gold);
			reply["point"] = Add(role.info, "yb", -point);
			Action<RoleInfo, JsonObject> purchase;
			if (purchases.TryGetValue(Int(store, "id"), out purchase))
				purchase(role, reply);
			else
				reply["item"] = GiveItem(role, Text(store, "goods"), Math.Max(1, Int(store, "goodsNum"))).DeepClone();
			return reply;
		}

		/// <summary>
		/// 400003 {itemId, heroId}: one of the stack is used up and raises the role value useEffects names
		/// for its baseId; the reply carries that value's new total. An item with no use is refused.
		/// </summary>
		JsonObject UseItem(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject item = Item(role, Text(request, "itemId"));
			KeyValuePair<string, int> effect;
			if (item == null || Int(item, "num") < 1 || !useEffects.TryGetValue(Text(item, "baseId"), out effect))
				return Reply(request, 0);
			if (Add(item, "num", -1) == 0)
				role.items.Remove(item);
			JsonObject reply = Reply(request, 1);
			reply[ReplyKeys[effect.Key]] = Add(role.info, effect.Key, effect.Value);
			return reply;
		}

		/// <summary>A refusal that shows MessageTemplate msgId: rs 0 with one message.</summary>
		static JsonObject Refuse(JsonObject request, int msgId)
		{
			JsonObject reply = Reply(request, 0);
			reply["msg"] = new JsonArray(new JsonObject { ["k_m"] = msgId, ["k_v"] = "", ["k_t"] = "", ["k_at"] = 0 });
			return reply;
		}

		static int Int(JsonObject o, string key)
		{
			int n;
			return int.TryParse(Text(o, key), out n) ? n : 0;
		}

		/// <summary>Adds n to the number o[key] and returns the new value.</summary>
		static int Add(JsonObject o, string key, int n)
		{
			int value = Int(o, key) + n;
			o[key] = value;
			return value;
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
