// Stand-in for the game's server: friends, mail and the chat channel.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>The horn that one world-chat line uses up (603001).</summary>
		const string HornBaseId = "4602000";
		/// <summary>Gold in the welcome mail of a new role (attachType 3).</summary>
		const int WelcomeGold = 1000;

		/// <summary>What one role keeps of friends, enemies, mail and chat.</summary>
		public partial class RoleInfo
		{
			/// <summary>Role ids of the friends (602001 type 1); a friendship is kept on both sides.</summary>
			public List<string> friends = new List<string>();
			/// <summary>Role ids of the roles that raided this one (602001 type 2).</summary>
			public List<string> enemies = new List<string>();
			/// <summary>The mailbox, each mail whole: the header of 601003 plus content and attachs.</summary>
			public JsonArray mails = new JsonArray();
			/// <summary>How many lines of the chat channel this role has had (600003).</summary>
			public int chatSeen;
		}

		/// <summary>The chat channel, oldest first: world lines, notices, and mail notes for one role (to_id).</summary>
		readonly JsonArray chats = new JsonArray();
		int nextMailId = 1;

		void AddSocial()
		{
			On(602001, request =>
			{
				int type = Int(request, "type");
				if (type == 3)
					return Retainers(request);
				JsonObject reply = Reply(request, 1);
				reply["type"] = type;
				JsonArray rels = new JsonArray();
				foreach (string id in type == 2 ? Current.enemies : Current.friends)
				{
					rels.Add(RoleItem(RoleById(id), type));
				}
				reply["rels"] = rels;
				return reply;
			});
			On(602011, DeleteRelation);
			On(300021, request =>
			{
				RoleInfo target = RoleById(Text(request, "roleId"));
				if (target == null)
					return Reply(request, 0);
				JsonArray heros = new JsonArray();
				foreach (JsonNode hero in target.heros)
				{
					if (Int(hero.AsObject(), "position") > 0)
						heros.Add(hero.DeepClone());
				}
				int places = 0;
				foreach (JsonNode open in target.info["owz"].AsArray())
				{
					if ((int)open > 0)
						places++;
				}
				JsonObject reply = Reply(request, 1);
				reply["heros"] = heros;
				reply["maxPosNum"] = places;
				return reply;
			});
			On(602003, FindRoles);
			On(602005, request =>
			{
				RoleInfo target = RoleById(Text(request, "roleId"));
				if (target == null || target == Current || target.friends.Contains(Current.id))
					return Reply(request, 0);
				SendMail(Current, target, 1, "Friend request", Current.name + " would like to be your friend.", null);
				return Reply(request, 1);
			});
			On(602007, request =>
			{
				RoleInfo sender = RoleById(Text(request, "roleId"));
				JsonObject mail = Mail(Current, Text(request, "emailId"));
				if (sender == null || mail == null || Int(mail, "mailType") != 1 || Text(mail, "sendRole") != sender.id)
					return Reply(request, 0);
				Current.mails.Remove(mail);
				if (!Current.friends.Contains(sender.id))
					Current.friends.Add(sender.id);
				if (!sender.friends.Contains(Current.id))
					sender.friends.Add(Current.id);
				return Reply(request, 1);
			});
			On(601003, request =>
			{
				JsonArray emails = new JsonArray();
				foreach (JsonNode mail in Current.mails)
				{
					emails.Add(MailHeader(mail.AsObject()));
				}
				JsonObject reply = Reply(request, 1);
				reply["emails"] = emails;
				return reply;
			});
			On(601009, request =>
			{
				JsonObject mail = Mail(Current, Text(request, "emailId"));
				if (mail == null)
					return Reply(request, 0);
				mail["state"] = 1;
				JsonObject reply = Reply(request, 1);
				reply["email"] = mail.DeepClone();
				return reply;
			});
			On(601005, request =>
			{
				JsonObject mail = Mail(Current, Text(request, "emailId"));
				if (mail == null || Int(mail, "attachState") != 1)
					return Reply(request, 0);
				JsonArray attachs = mail["attachs"].AsArray();
				foreach (JsonNode attach in attachs)
				{
					if (Int(attach.AsObject(), "attachType") == 3)
						Add(Current.info, "gd", Int(attach.AsObject(), "value"));
				}
				mail["attachState"] = 2;
				mail["attachs"] = new JsonArray();
				JsonObject reply = Reply(request, 1);
				reply["attachs"] = attachs;
				return reply;
			});
			On(601001, request =>
			{
				RoleInfo target = Int(request, "toRole") > 0 ? RoleById(Text(request, "toRole")) : RoleByName(Text(request, "toRoleName").Trim());
				if (target == null)
					return Reply(request, -1);
				SendMail(Current, target, 2, Text(request, "title"), Text(request, "content"), null);
				return Reply(request, 1);
			});
			On(601007, request =>
			{
				List<string> ids = new List<string>(Text(request, "emailId").Split(','));
				for (int i = Current.mails.Count - 1; i >= 0; i--)
				{
					if (ids.Contains(Text(Current.mails[i].AsObject(), "id")))
						Current.mails.RemoveAt(i);
				}
				return Reply(request, 1);
			});
			On(603001, request =>
			{
				JsonObject horn = null;
				foreach (JsonNode node in Current.items)
				{
					if (Text(node.AsObject(), "baseId") == HornBaseId && Int(node.AsObject(), "location") == 2 && Int(node.AsObject(), "num") > 0)
						horn = node.AsObject();
				}
				string content = Text(request, "content").Trim();
				if (horn == null)
					return Refuse(request, 200100);
				if (content.Length == 0)
					return Refuse(request, 200101);
				if (Add(horn, "num", -1) == 0)
					Current.items.Remove(horn);
				chats.Add(new JsonObject
				{
					["send_id"] = Current.id, ["send_name"] = Current.name, ["to_id"] = "", ["to_name"] = "",
					["content"] = content, ["send_time"] = SendTime(), ["chatType"] = 1, ["send_vip"] = Int(Current.info, "vip")
				});
				JsonObject reply = Reply(request, 1);
				reply["delItem"] = new JsonArray(new JsonObject { ["id"] = Text(horn, "id"), ["baseId"] = HornBaseId, ["num"] = Int(horn, "num") });
				return reply;
			});
		}

		/// <summary>What a new role starts with for these jobs: a horn, and a welcome mail with gold.</summary>
		void NewRoleSocial(RoleInfo role)
		{
			GiveItem(role, HornBaseId, 1);
			JsonArray gold = new JsonArray(new JsonObject { ["attachType"] = 3, ["value"] = WelcomeGold });
			SendMail(null, role, 0, "Welcome", "Welcome to the game. Here is some gold to start with.", gold);
		}

		/// <summary>A raid makes the raider one of the target's enemies (602001 type 2).</summary>
		void AddEnemy(RoleInfo target, RoleInfo raider)
		{
			if (target != raider && !target.enemies.Contains(raider.id))
				target.enemies.Add(raider.id);
		}

		/// <summary>
		/// 602011 {roleId, type}: type 1 ends a friendship on both sides; type 3 dismisses a retainer,
		/// or else ends an enmity (CJItemInfo.Del sends type 3 too).
		/// </summary>
		JsonObject DeleteRelation(JsonObject request)
		{
			int type = Int(request, "type");
			if (type == 3)
			{
				JsonObject dismissed = DismissRetainer(request);
				if (dismissed != null)
					return dismissed;
			}
			RoleInfo other = RoleById(Text(request, "roleId"));
			List<string> mine = type == 1 ? Current.friends : Current.enemies;
			if (other == null || (type != 1 && type != 3) || !mine.Remove(other.id))
				return Reply(request, 0);
			(type == 1 ? other.friends : other.enemies).Remove(Current.id);
			JsonObject reply = Reply(request, 1);
			reply["roleId"] = other.id;
			reply["type"] = type;
			return reply;
		}

		/// <summary>
		/// 602003: {type:1} recommends the roles that are neither this one nor its friends; {name}
		/// finds the role of that name (none for an unknown name).
		/// </summary>
		JsonObject FindRoles(JsonObject request)
		{
			JsonArray users = new JsonArray();
			if (Int(request, "type") == 1)
			{
				foreach (Account account in accounts.Values)
				{
					if (account.role != null && account.role != Current && !Current.friends.Contains(account.role.id))
						users.Add(RoleItem(account.role, 0));
				}
			}
			else
			{
				RoleInfo found = RoleByName(Text(request, "name").Trim());
				if (found != null && found != Current)
					users.Add(RoleItem(found, 0));
			}
			JsonObject reply = Reply(request, 1);
			reply["users"] = users;
			return reply;
		}

		/// <summary>A role as RolesItem reads it, with its relation type to the asker.</summary>
		static JsonObject RoleItem(RoleInfo role, int relType)
		{
			return new JsonObject
			{
				["id"] = role.id, ["name"] = role.name, ["lv"] = Int(role.info, "lv"), ["sex"] = role.sex,
				["resName"] = role.resName, ["relType"] = relType
			};
		}

		/// <summary>
		/// Puts a mail into the target's box (from is null for a system mail) and a note of it on the
		/// target's chat poll (chatType 4).
		/// </summary>
		void SendMail(RoleInfo from, RoleInfo target, int mailType, string title, string content, JsonArray attachs)
		{
			JsonObject mail = new JsonObject
			{
				["id"] = (nextMailId++).ToString(), ["mailType"] = mailType,
				["sendRole"] = from == null ? "0" : from.id, ["sendRoleName"] = from == null ? "System" : from.name,
				["receiveRole"] = target.id, ["receiveRoleName"] = target.name, ["title"] = title, ["content"] = content,
				["state"] = 0, ["attachState"] = attachs == null ? 0 : 1, ["sendTime"] = SendTime(), ["attachs"] = attachs ?? new JsonArray()
			};
			target.mails.Add(mail);
			if (from != null)
			{
				chats.Add(new JsonObject
				{
					["send_id"] = from.id, ["send_name"] = from.name, ["to_id"] = target.id, ["to_name"] = target.name,
					["content"] = title, ["send_time"] = SendTime(), ["chatType"] = 4, ["send_vip"] = 0, ["email"] = MailHeader(mail)
				});
			}
		}

		/// <summary>A mail as the list (601003) and the chat note send it: without content and attachs.</summary>
		static JsonObject MailHeader(JsonObject mail)
		{
			JsonObject header = mail.DeepClone().AsObject();
			header.Remove("content");
			header.Remove("attachs");
			return header;
		}

		static JsonObject Mail(RoleInfo role, string id)
		{
			return Find(role.mails, mail => Text(mail, "id") == id);
		}

		RoleInfo RoleById(string id)
		{
			return FindRole(role => role.id == id);
		}

		RoleInfo RoleByName(string name)
		{
			return FindRole(role => role.name == name);
		}

		/// <summary>The first role that match accepts, or null.</summary>
		RoleInfo FindRole(Func<RoleInfo, bool> match)
		{
			foreach (Account account in accounts.Values)
			{
				if (account.role != null && match(account.role))
					return account.role;
			}
			return null;
		}

		/// <summary>When a mail or chat line is sent, as the mail list shows it.</summary>
		static string SendTime()
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		}

		/// <summary>What read finds in the role of accountId, read under the server's lock while replies run.</summary>
		public T Read<T>(string accountId, Func<RoleInfo, T> read)
		{
			lock (lockObj)
			{
				return read(accounts[accountId].role);
			}
		}

		/// <summary>Posts a system notice (chatType 0) to every role's chat poll, as the operators do.</summary>
		public void Notice(string content)
		{
			lock (lockObj)
			{
				chats.Add(new JsonObject
				{
					["send_id"] = "0", ["send_name"] = "", ["to_id"] = "", ["to_name"] = "",
					["content"] = content, ["send_time"] = SendTime(), ["chatType"] = 0, ["send_vip"] = 0
				});
			}
		}

		/// <summary>
		/// The chat channel: 600005 opens the chat session; the poll 600003 {id} answers the lines the
		/// role {id} hasn't had yet, newest first (mail notes only to their role).
		/// </summary>
		public JsonObject Chat(JsonObject request)
		{
			lock (lockObj)
			{
				JsonObject reply = ChatSession(request);
				if (reply != null)
					return reply;
				RoleInfo role = RoleById(Text(request, "id"));
				if (Code(request) != 600003 || role == null)
					return Reply(request, 0);
				JsonArray lines = new JsonArray();
				for (int i = chats.Count - 1; i >= role.chatSeen; i--)
				{
					JsonObject line = chats[i].AsObject();
					if (Int(line, "chatType") != 4 || Text(line, "to_id") == role.id)
						lines.Add(line.DeepClone());
				}
				role.chatSeen = chats.Count;
				reply = Reply(request, 1);
				reply["chats"] = lines;
				AddUpdateNotice(request, lines);
				return reply;
			}
		}
	}
}
