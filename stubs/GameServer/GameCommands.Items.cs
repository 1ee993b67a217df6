// Stand-in for the game's server: the item commands: backpack, equipment, strengthen, wash, evolve, melt, workshop, book fragments (jobs 20-27).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddItems()
		{
			On(402001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["books"] = new JsonArray();
				reply["proEnd"] = 0;
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleItems(RoleInfo role)
		{
		}

	}
}
