// Stand-in for the game's server: role creation, staying connected, guide and story (jobs 4, 6, 44, 45).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddEntry()
		{

		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleEntry(RoleInfo role)
		{
		}

	}
}
