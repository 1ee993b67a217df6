// Stand-in for the game's server: role creation, staying connected, guide and story.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		public partial class RoleInfo
		{
			/// <summary>The last new client version the chat poll has told this role of.</summary>
			public string noticedVersion;
			/// <summary>Whether the role has entered the game once (its first 200001).</summary>
			public bool entered;
		}

		/// <summary>The guide (IdtTemplate id) and story (StoryTemplate id) a new role starts with.</summary>
		const int FirstGuide = 5, FirstStory = 4501;

		/// <summary>Role ids logged in to the chat channel (600005).</summary>
		readonly HashSet<string> chatSessions = new HashSet<string>();
		/// <summary>The client version the chat poll announces as new, or null.</summary>
		string newVersion;
		/// <summary>Whether the server is busy (SetBusy).</summary>
		bool busy;

		void AddEntry()
		{

		}

		/// <summary>What a new role starts with for these jobs.</summary>
		void NewRoleEntry(RoleInfo role)
		{
		}

		/// <summary>200001 of a role's first entry starts its first guide (yd) and story (jq).</summary>
		void FirstEntry(JsonObject reply)
		{
			if (Current.entered)
				return;
			Current.entered = true;
			reply["yd"] = FirstGuide;
			reply["jq"] = FirstStory;
		}

		/// <summary>
		/// What a restart of the real server does to the sessions: the game and chat sessions are lost,
		/// accounts and roles stay.
		/// </summary>
		public void DropSessions()
		{
			lock (lockObj)
			{
				current = null;
				chatSessions.Clear();
			}
		}

		/// <summary>
		/// The server is busy, or no longer: while it is, it closes its game session (the session's next
		/// request answers rs -602) and refuses logins with rs -600 (full); the client shows "The server
		/// is busy, please log in again" and logs in again from Login1.
		/// </summary>
		public void SetBusy(bool busy)
		{
			lock (lockObj)
			{
				this.busy = busy;
			}
		}

		/// <summary>
		/// The game session's answer ahead of the command's own, or null when the request goes on: while
		/// the server is busy the session's request answers rs -602, which ends the session, and a login
		/// rs -600; a reconnecting login whose sid is not the one its account last logged in with (the
		/// account has logged in elsewhere since) answers rs -1007, the login failed.
		/// </summary>
		JsonObject GameSession(JsonObject request)
		{
			Account account;
			if (Code(request) != 100001)
			{
				if (!busy)
					return null;
				current = null;
				return Reply(request, -602);
			}
			if (busy)
				return Reply(request, -600);
			if (Text(request, "reconnect") == "true" && accounts.TryGetValue(Text(request, "accountId"), out account) && account.sid != Text(request, "sid"))
				return Reply(request, -1007);
			return null;
		}

		/// <summary>From now on each role's next chat poll carries an update notice (chatType 6) naming version.</summary>
		public void AnnounceVersion(string version)
		{
			lock (lockObj)
			{
				newVersion = version;
			}
		}

		/// <summary>
		/// The chat channel's session: 600005 {user_id} logs the role in; any other chat request whose
		/// role (id) has not logged in answers rs -99. Null when the request goes on.
		/// </summary>
		JsonObject ChatSession(JsonObject request)
		{
			if (Code(request) == 600005)
			{
				chatSessions.Add(Text(request, "user_id"));
				return Reply(request, 1);
			}
			return chatSessions.Contains(Text(request, "id")) ? null : Reply(request, -99);
		}

		/// <summary>Adds the update notice to a poll's chats once per role and announced version.</summary>
		void AddUpdateNotice(JsonObject request, JsonArray chats)
		{
			RoleInfo role = null;
			foreach (Account account in accounts.Values)
			{
				if (account.role != null && account.role.id == Text(request, "id"))
					role = account.role;
			}
			if (role == null || newVersion == null || role.noticedVersion == newVersion)
				return;
			role.noticedVersion = newVersion;
			chats.Add(new JsonObject
			{
				["send_id"] = "", ["send_name"] = "", ["to_id"] = role.id, ["to_name"] = role.name, ["content"] = newVersion,
				["send_time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), ["chatType"] = 6, ["send_vip"] = 0
			});
		}
	}
}
