// Stand-in for the game's server: the manor's commands: world map, buildings, levy, meals, profile (jobs 7-11).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddManor()
		{
			On(302001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["infos"] = new JsonArray();
				reply["useType"] = 0;
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleManor(RoleInfo role)
		{
		}

	}
}
