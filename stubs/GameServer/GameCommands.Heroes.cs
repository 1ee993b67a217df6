// Stand-in for the game's server: the hero commands: formation, feeding, lottery, wanted, souls, skills, talents, rebirth (jobs 12-19).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddHeroes()
		{
			On(301001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["score"] = 0;
				reply["result"] = "1,0,0;2,0,0;3,0,0";
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleHeroes(RoleInfo role)
		{
		}

	}
}
