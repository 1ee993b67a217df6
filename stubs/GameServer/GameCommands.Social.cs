// Stand-in for the game's server: friends, mail and the chat channel (jobs 36-39).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddSocial()
		{
			On(602001, request =>
			{
				if (Int(request, "type") == 3)
					return Retainers(request);
				JsonObject reply = Reply(request, 1);
				reply["slaveBox"] = 0;
				reply["count"] = 0;
				reply["rels"] = new JsonArray();
				return reply;
			});
			On(601003, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["emails"] = new JsonArray();
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleSocial(RoleInfo role)
		{
		}

		/// <summary>A raid makes the raider one of the target's enemies (602001 type 2).</summary>
		void AddEnemy(RoleInfo target, RoleInfo raider)
		{
		}

		/// <summary>The chat channel: the poll and its login.</summary>
		public JsonObject Chat(JsonObject request)
		{
			lock (lockObj)
			{
				JsonObject reply = ChatSession(request);
				if (reply != null)
					return reply;
				reply = Reply(request, 1);
				reply["chats"] = new JsonArray();
				AddUpdateNotice(request, reply["chats"].AsArray());
				return reply;
			}
		}
	}
}
