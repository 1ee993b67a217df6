// Stand-in for the game's server: tasks, gifts, the shop, recharge and VIP (jobs 40-43).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddShop()
		{
			On(203001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["tasks"] = new JsonArray();
				return reply;
			});
			On(900003, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["result"] = "";
				return reply;
			});
			On(403003, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["buyVips"] = new JsonArray();
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleShop(RoleInfo role)
		{
		}

		/// <summary>No billing here: every pay request is refused.</summary>
		public JsonObject Pay(JsonObject request)
		{
			return Reply(request, 0);
		}
	}
}
