// Stand-in for the game's server: tasks, gifts, the shop, recharge and VIP.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>A task of TaskTemplate as the server counts it: its category, target, gold reward and the role fact that counts toward it.</summary>
		class ShopTask
		{
			public int id;
			public int type;
			public int target;
			public int gold;
			public Func<RoleInfo, int> progress;
		}

		/// <summary>The daily tasks (type 1) and achievements (type 2) of TaskTemplate.</summary>
		static readonly ShopTask[] Tasks =
		{
			new ShopTask { id = 40001, type = 1, target = 1, gold = 500, progress = role => 1 },
			new ShopTask { id = 40002, type = 1, target = 1, gold = 1000, progress = role => Int(role.info, "pointAdd") > 0 ? 1 : 0 },
			new ShopTask { id = 40101, type = 2, target = 1, gold = 2000, progress = role => Int(role.info, "vip") },
			new ShopTask { id = 40102, type = 2, target = 20, gold = 300, progress = role => Int(role.info, "lv") }
		};

		/// <summary>The ButtonOn function ids a new role has open (the level and the purchase gift buttons).</summary>
		static readonly int[] GiftFunctionIds = { 4101, 4102 };

		public partial class RoleInfo
		{
			/// <summary>The tasks whose reward the role has taken.</summary>
			public List<int> claimedTasks = new List<int>();
			/// <summary>The days (UTC) the role logged in on.</summary>
			public HashSet<DateTime> loginDays = new HashSet<DateTime>();
		}

		/// <summary>A recharge order of the pay server: pending until its payment is reported once.</summary>
		class PayOrder
		{
			public RoleInfo role;
			public int count;
			public int rmb;
			public bool paid;
		}

		readonly Dictionary<string, PayOrder> payOrders = new Dictionary<string, PayOrder>();
		/// <summary>Whether the next trade a notify reports counts as paid (only a test's call sets it).</summary>
		bool answerTradePaid;

		/// <summary>
		/// Test only: the next trade a notify reports counts as paid. The stand-in has no provider to
		/// check a trade with, so without this call every notify is refused.
		/// </summary>
		public void AnswerNextTradePaidForTest()
		{
			lock (lockObj)
			{
				answerTradePaid = true;
			}
		}

		void AddShop()
		{
			On(203001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["tasks"] = TaskList(Current, Int(request, "type"));
				return reply;
			});
			On(203003, ClaimTask);
			On(900003, GiftStates);
			On(900001, ClaimGift);
			On(200007, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["point"] = Int(Current.info, "yb");
				reply["countAdd"] = Int(Current.info, "pointAdd");
				reply["vip"] = Int(Current.info, "vip");
				reply["vipPoint"] = Int(Current.info, "vipPoint");
				return reply;
			});
			On(403003, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["buyVips"] = new JsonArray();
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs: yuanbao to spend and the gift buttons open.</summary>
		void NewRoleShop(RoleInfo role)
		{
			role.loginDays.Add(DateTime.UtcNow.Date);
			Add(role.info, "yb", 500);
			JsonArray ogf = role.info["ogf"].AsArray();
			foreach (int id in GiftFunctionIds)
			{
				bool open = false;
				foreach (JsonNode node in ogf)
				{
					open |= node.ToString() == id.ToString();
				}
				if (!open)
					ogf.Add(id);
			}
		}

		/// <summary>
		/// The tasks of category type (0: every category): state 0 open, 1 done, 2 claimed; nowValue is
		/// what is done and maxValue the target.
		/// </summary>
		static JsonArray TaskList(RoleInfo role, int type)
		{
			JsonArray tasks = new JsonArray();
			foreach (ShopTask task in Tasks)
			{
				if (type != 0 && task.type != type)
					continue;
				int done = Math.Min(task.progress(role), task.target);
				tasks.Add(new JsonObject
				{
					["id"] = task.id, ["type"] = task.type, ["state"] = TaskState(role, task),
					["maxValue"] = task.target.ToString(), ["nowValue"] = done.ToString()
				});
			}
			return tasks;
		}

		static int TaskState(RoleInfo role, ShopTask task)
		{
			if (role.claimedTasks.Contains(task.id))
				return 2;
			return task.progress(role) >= task.target ? 1 : 0;
		}

		/// <summary>203003 {id}: a done task's gold, once; the reply carries its category's tasks anew.</summary>
		JsonObject ClaimTask(JsonObject request)
		{
			RoleInfo role = Current;
			ShopTask task = Array.Find(Tasks, t => t.id == Int(request, "id"));
			if (task == null || TaskState(role, task) != 1)
				return Reply(request, 0);
			role.claimedTasks.Add(task.id);
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", task.gold);
			reply["tasks"] = TaskList(role, task.type);
			return reply;
		}

		/// <summary>900003 {types}: "id,state;…" for every SystemRewardTemplate reward of those types (0 not reached, 1 open, 2 claimed).</summary>
		JsonObject GiftStates(JsonObject request)
		{
			List<string> types = new List<string>(Text(request, "types").Split(','));
			List<string> states = new List<string>();
			foreach (JsonNode node in Table("SystemRewardTemplate"))
			{
				JsonObject gift = node.AsObject();
				if (types.Contains(Text(gift, "type")))
					states.Add(Text(gift, "id") + "," + (Claimed(Current, Text(gift, "id")) ? 2 : GiftReached(Current, gift) ? 1 : 0));
			}
			JsonObject reply = Reply(request, 1);
			reply["result"] = string.Join(";", states);
			return reply;
		}

		static bool Claimed(RoleInfo role, string id)
		{
			foreach (JsonNode node in role.info["sysRws"].AsArray())
			{
				if (node.ToString() == id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The reward's conditions: role level, VIP points, recharged yuanbao (a first recharge asks for
		/// 1), recharged money (needRmb, the Recharge rmb of the paid orders) and days logged in on.
		/// </summary>
		bool GiftReached(RoleInfo role, JsonObject gift)
		{
			int rmb = 0;
			foreach (PayOrder order in payOrders.Values)
			{
				if (order.role == role && order.paid)
					rmb += order.rmb;
			}
			return Int(role.info, "lv") >= Int(gift, "exp_cond_checkrolelevel")
				&& Int(role.info, "vipPoint") >= Int(gift, "exp_cond_checkvippoint")
				&& Int(role.info, "pointAdd") >= Int(gift, "exp_cond_checkcountpoint")
				&& rmb >= Int(gift, "needRmb") && role.loginDays.Count >= Int(gift, "exp_cond_checklogintime");
		}

		/// <summary>
		/// 900001 {id}: a reached reward, once: its yuanbao price (exp_cond_subpoint; short → message
		/// 100302) is paid and its gold, yuanbao, items and VIP level are given; the id joins sysRws.
		/// </summary>
		JsonObject ClaimGift(JsonObject request)
		{
			RoleInfo role = Current;
			string id = Text(request, "id");
			JsonObject gift = Row("SystemRewardTemplate", "id", id);
			if (gift == null || Claimed(role, id) || !GiftReached(role, gift))
				return Reply(request, 0);
			int price = Int(gift, "exp_cond_subpoint");
			if (Int(role.info, "yb") < price)
			{
				JsonObject refusal = Refuse(request, 100302);
				refusal["msg"][0]["k_v"] = price + "|0";
				return refusal;
			}
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Add(role.info, "gd", Int(gift, "exp_reward_givegold"));
			reply["point"] = Add(role.info, "yb", Int(gift, "exp_reward_givepoint") - price);
			JsonArray items = new JsonArray();
			string[] giveItems = Text(gift, "exp_reward_giveitem").Split(',');
			for (int i = 0; i + 1 < giveItems.Length; i += 2)
			{
				items.Add(GiveItem(role, giveItems[i], int.Parse(giveItems[i + 1])).DeepClone());
			}
			reply["items"] = items;
			if (Int(gift, "exp_reward_givevip") > Int(role.info, "vip"))
			{
				role.info["vip"] = Int(gift, "exp_reward_givevip");
				reply["vip"] = Int(role.info, "vip");
				reply["vipPoint"] = Int(role.info, "vipPoint");
			}
			role.info["sysRws"].AsArray().Add(id);
			reply["limit"] = 0;
			return reply;
		}

		/// <summary>
		/// The pay server. createTrade {count, accountId, …}: a pending order for the Recharge tier of
		/// count, answered "orderId,rmb,tierId". notify {tradeId, orderId}: a known pending order whose
		/// trade counts as paid (AnswerNextTradePaidForTest) is paid once: yuanbao (count and the tier's
		/// present), recharged total and VIP points grow by it and the VIP level follows the
		/// SystemRewardTemplate type-1 tiers. Any other notify is refused.
		/// </summary>
		public JsonObject Pay(JsonObject request)
		{
			lock (lockObj)
			{
				JsonObject reply;
				if (request["tradeId"] != null)
				{
					PayOrder order;
					bool tradePaid = answerTradePaid;
					answerTradePaid = false;
					if (!tradePaid || !payOrders.TryGetValue(Text(request, "orderId"), out order) || order.paid || Text(request, "tradeId").Length == 0)
						return Reply(request, 0);
					order.paid = true;
					JsonObject tier = Row("Recharge", "point", order.count.ToString());
					Add(order.role.info, "yb", order.count + Int(tier, "present"));
					Add(order.role.info, "pointAdd", order.count);
					int vipPoint = Add(order.role.info, "vipPoint", order.count);
					foreach (JsonNode node in Table("SystemRewardTemplate"))
					{
						JsonObject reward = node.AsObject();
						if (Int(reward, "type") == 1 && Int(reward, "exp_cond_checkvippoint") <= vipPoint && Int(reward, "exp_autoReward_givevip") > Int(order.role.info, "vip"))
							order.role.info["vip"] = Int(reward, "exp_autoReward_givevip");
					}
					return Reply(request, 1);
				}
				Account account;
				JsonObject recharge = Row("Recharge", "point", Text(request, "count"));
				if (!accounts.TryGetValue(Text(request, "accountId"), out account) || account.role == null || recharge == null)
					return Reply(request, 0);
				string orderId = "order-" + (payOrders.Count + 1);
				payOrders.Add(orderId, new PayOrder { role = account.role, count = Int(recharge, "point"), rmb = Int(recharge, "rmb") });
				reply = Reply(request, 1);
				reply["tradeInfo"] = orderId + "," + Text(recharge, "rmb") + "," + Text(recharge, "id");
				return reply;
			}
		}
	}
}
