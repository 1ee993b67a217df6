// Stand-in for the game's server: the fights: stages, elite dungeon, tower, digging, halls, retainers, duel (jobs 28-35).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		void AddCombat()
		{
			On(700003, EnterGate);
			On(701001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["result"] = "0,0";
				return reply;
			});
			On(702001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["roles"] = new JsonArray();
				reply["heros"] = "";
				reply["roundWin"] = 0;
				reply["winTimes"] = 0;
				return reply;
			});
			On(702015, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["type"] = 0;
				reply["nowScore"] = 0;
				reply["nowLoc"] = 0;
				reply["loc"] = 0;
				reply["getBox"] = 0;
				reply["rankList"] = new JsonArray();
				return reply;
			});
			On(502001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["nowTower"] = 0;
				reply["canAct"] = 0;
				reply["towerSoul"] = 0;
				reply["allTowerSoul"] = 0;
				reply["towerProp"] = "";
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleCombat(RoleInfo role)
		{
		}

		/// <summary>602001 type 3: the role's retainers and slots.</summary>
		JsonObject Retainers(JsonObject request)
		{
			JsonObject reply = Reply(request, 1);
			reply["type"] = 3;
			reply["slaveBox"] = 0;
			reply["count"] = 0;
			reply["rels"] = new JsonArray();
			return reply;
		}

		/// <summary>602011 type 3 for one of the role's retainers: dismisses it; null when roleId is none of them.</summary>
		JsonObject DismissRetainer(JsonObject request)
		{
			return null;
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
	}
}
