// Stand-in for the game's server: the item commands: backpack, equipment, strengthen, wash, evolve, melt, workshop, book fragments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameCommands
	{
		/// <summary>The gold pouch: using one adds 1000 gold.</summary>
		const string GoldPouch = "2101001";
		/// <summary>The stone a wash spends (WashManager counts this baseId).</summary>
		const string WashStone = "4101301";
		/// <summary>What melting three green pieces of gear gives.</summary>
		const string MeltProduct = "4201101";
		/// <summary>The growth of each growType 1..5; a wash moves an item to the next one.</summary>
		static readonly string[] GrowProps = { "1.0", "1.1", "1.2", "1.3", "1.5" };

		public partial class RoleInfo
		{
			/// <summary>Book combines that take time, as 402001 sends them: {bookId, state (1 done), second, pieces, grabPieces}.</summary>
			public JsonArray bookCombines = new JsonArray();
		}

		void AddItems()
		{
			useEffects[GoldPouch] = new KeyValuePair<string, int>("gd", 1000);
			purchases[211025] = (role, reply) => reply["bagbox"] = Add(role.info, "bbsx", Int(Row("MarketTemplate", "id", "211025"), "goodsNum"));
			On(400007, Sell);
			On(400019, Settle);
			On(400017, WearOrUnfix);
			// 400015 {id}: the item's strengthen view.
			On(400015, request =>
			{
				JsonObject item = Item(Current, Text(request, "id"));
				if (item == null)
					return Reply(request, 0);
				JsonObject reply = Reply(request, 1);
				reply["stength"] = Stength(item);
				return reply;
			});
			On(400013, Strengthen);
			On(400021, Wash);
			On(404007, Evolve);
			On(404005, MeltOrExchange);
			// 404001: the workshop products the role holds pieces of.
			On(404001, request =>
			{
				List<string> products = new List<string>();
				foreach (JsonNode node in Current.items)
				{
					JsonObject piece = node.AsObject();
					if (Int(piece, "location") == 3 && Int(piece, "subType") == 5 && !products.Contains(Text(piece, "effect")))
						products.Add(Text(piece, "effect"));
				}
				JsonObject reply = Reply(request, 1);
				reply["result"] = new JsonArray(products.ConvertAll(x => (JsonNode)x).ToArray());
				return reply;
			});
			On(404003, MakeProduct);
			// 402001: the role's timed book combines.
			On(402001, request =>
			{
				JsonObject reply = Reply(request, 1);
				reply["books"] = Current.bookCombines.DeepClone();
				reply["proEnd"] = 0;
				return reply;
			});
			On(402003, Rivals);
			On(402005, Rob);
			On(402009, CombineBook);
			On(402011, CollectBook);
		}

		/// <summary>
		/// What a new role starts with for these jobs: level 10, gold, yuanbao, stones, 20 more bag
		/// places; the first hero wears an iron sword at level 3, cloth armour and a skill book; the bag
		/// holds better gear, two rings, a spare sword, a second book, pouches, wash stones and ores;
		/// the fragments hold pages of the three books and pieces of a workshop sword; a combine of the
		/// third book is done; a ChuanGongTa stands in the home.
		/// </summary>
		void NewRoleItems(RoleInfo role)
		{
			role.info["lv"] = Math.Max(Int(role.info, "lv"), 10);
			Add(role.info, "gd", 20000);
			Add(role.info, "yb", 100);
			Add(role.info, "qhs", 50);
			Add(role.info, "bbsx", 20);
			JsonObject hero = role.heros[0].AsObject();
			foreach (string worn in new[] { "1101101", "1201101", "1401101" })
			{
				JsonObject item = GiveItem(role, worn, 1);
				item["location"] = 1;
				item["heroId"] = Text(hero, "id");
				item["itemLevel"] = worn == "1101101" ? 3 : Int(item, "itemLevel");
				Restat(item);
				AddStats(hero, item, 1);
			}
			foreach (string gear in new[] { "1102101", "1202101", "1302101", "1301101", "1101101", "1401101" })
			{
				Restat(GiveItem(role, gear, 1));
			}
			GiveItem(role, GoldPouch, 3);
			GiveItem(role, WashStone, 2);
			foreach (string ore in new[] { "4201101", "4201102", "4201103" })
			{
				GiveItem(role, ore, 1);
			}
			foreach (string page in new[] { "4301101", "4301201", "4301202", "4301203", "4301204", "4301301", "4301302", "4301303", "4301304" })
			{
				GivePiece(role, page, 1);
			}
			GivePiece(role, "4501101", 3);
			GivePiece(role, "4501102", 1);
			role.bookCombines.Add(new JsonObject { ["bookId"] = "1401301", ["state"] = 1, ["second"] = 0, ["pieces"] = "", ["grabPieces"] = "" });
			if (Building(role, 6) == null)
			{
				JsonObject tower = MainBuild();
				tower["type"] = 6;
				role.builds.Add(tower);
			}
		}

		/// <summary>The role's home building of type, or null.</summary>
		static JsonObject Building(RoleInfo role, int type)
		{
			return Find(role.builds, build => Int(build, "type") == type);
		}

		/// <summary>Puts num of a fragment (book page, workshop piece) on its stack in the fragments (location 3).</summary>
		JsonObject GivePiece(RoleInfo role, string baseId, int num)
		{
			JsonObject stack = Piece(role, baseId);
			if (stack != null)
			{
				Add(stack, "num", num);
				return stack;
			}
			stack = GiveItem(role, baseId, num);
			stack["location"] = 3;
			return stack;
		}

		/// <summary>The role's fragment stack of baseId, or null.</summary>
		static JsonObject Piece(RoleInfo role, string baseId)
		{
			return Find(role.items, item => Text(item, "baseId") == baseId && Int(item, "location") == 3);
		}

		/// <summary>How many of baseId the bag holds, over all its stacks.</summary>
		static int BagCount(RoleInfo role, string baseId)
		{
			int count = 0;
			foreach (JsonNode node in role.items)
			{
				if (Text(node.AsObject(), "baseId") == baseId && Int(node.AsObject(), "location") == 2)
					count += Int(node.AsObject(), "num");
			}
			return count;
		}

		/// <summary>Takes num from the stack (gone at 0) and returns {id, num remaining}, as delItems lists it.</summary>
		static JsonObject Take(RoleInfo role, JsonObject stack, int num)
		{
			if (Add(stack, "num", -num) <= 0)
				role.items.Remove(stack);
			return new JsonObject { ["id"] = Text(stack, "id"), ["baseId"] = Text(stack, "baseId"), ["num"] = Math.Max(0, Int(stack, "num")) };
		}

		/// <summary>The ItemTemplate rows of the fragments (itemType 4) of subType whose effect names product.</summary>
		List<JsonObject> PiecesOf(string product, int subType)
		{
			List<JsonObject> pieces = new List<JsonObject>();
			foreach (JsonNode node in Table("ItemTemplate"))
			{
				JsonObject row = node.AsObject();
				if (Int(row, "itemType") == 4 && Int(row, "subType") == subType && Text(row, "effect") == product)
					pieces.Add(row);
			}
			return pieces;
		}

		/// <summary>The hero who wears item, or null for an item off the heroes.</summary>
		static JsonObject Wearer(RoleInfo role, JsonObject item)
		{
			return Int(item, "location") != 1 ? null : Find(role.heros, hero => Text(hero, "id") == Text(item, "heroId"));
		}

		/// <summary>Adds sign times the item's attack, defence and life to the hero (null: nothing).</summary>
		static void AddStats(JsonObject hero, JsonObject item, int sign)
		{
			if (hero == null)
				return;
			Add(hero, "att", sign * Int(item, "att"));
			Add(hero, "def", sign * Int(item, "def"));
			Add(hero, "hp", sign * Int(item, "hp"));
			Add(hero, "maxHp", sign * Int(item, "hp"));
		}

		/// <summary>The ItemStrengthTemplate row of an item: by subType for gear, by baseId for books; and its quality.</summary>
		JsonObject StrengthRow(JsonObject item)
		{
			string type = Int(item, "subType") < 4 ? Text(item, "subType") : Text(item, "baseId");
			return Find(Table("ItemStrengthTemplate"), row => Text(row, "type") == type && Int(row, "qual") == Int(item, "qual")) ?? new JsonObject();
		}

		/// <summary>
		/// Sets an item's stats for its level and growth: the template's attack, defence and life
		/// (times growProp for gear) plus level × the strengthen row's value / 100; a book's bonuses
		/// add level × the row's value / 10000.
		/// </summary>
		void Restat(JsonObject item)
		{
			JsonObject template = Row("ItemTemplate", "baseId", Text(item, "baseId"));
			JsonObject strength = StrengthRow(item);
			int level = Int(item, "itemLevel");
			double grow;
			if (Int(item, "subType") >= 4 || !double.TryParse(Text(item, "growProp"), NumberStyles.Float, CultureInfo.InvariantCulture, out grow))
				grow = 1;
			foreach (string key in new[] { "att", "def", "hp" })
			{
				item[key] = (int)Math.Floor(Int(template, key) * grow) + level * Int(strength, key) / 100;
			}
			foreach (string key in new[] { "attImpose", "exAtt", "exHurt" })
			{
				item[key] = Int(template, key) + level * Int(strength, key) / 10000;
			}
		}

		/// <summary>Gold to strengthen an item from its level to the next: the row's gold × (level + 1).</summary>
		int LevelGold(JsonObject item)
		{
			return Int(StrengthRow(item), "gold") * (Int(item, "itemLevel") + 1);
		}

		/// <summary>The strengthen view of an item (400015 stength, 400013 nextItem): its stats now and one level up.</summary>
		JsonObject Stength(JsonObject item)
		{
			JsonObject next = item.DeepClone().AsObject();
			Add(next, "itemLevel", 1);
			Restat(next);
			JsonObject view = new JsonObject
			{
				["id"] = Text(item, "id"), ["baseId"] = Text(item, "baseId"), ["name"] = Text(item, "name"),
				["itemLevel"] = Int(item, "itemLevel"), ["nextItemLevel"] = Int(next, "itemLevel"), ["exp"] = Int(item, "exp"),
				["needPoint"] = Int(StrengthRow(item), "num"), ["itemNum"] = LevelGold(item)
			};
			foreach (string key in new[] { "att", "def", "hp", "attImpose", "exAtt", "exHurt" })
			{
				view[key] = Int(item, key);
				view["next" + char.ToUpper(key[0]) + key.Substring(1)] = Int(next, key);
			}
			return view;
		}

		/// <summary>400007 {ids:"a,b"}: each bag item that can be sold goes, for its price × count in gold.</summary>
		JsonObject Sell(JsonObject request)
		{
			RoleInfo role = Current;
			List<JsonObject> sold = new List<JsonObject>();
			foreach (string id in Text(request, "ids").Split(','))
			{
				JsonObject item = Item(role, id);
				if (item == null || Int(item, "location") != 2 || Int(Row("ItemTemplate", "baseId", Text(item, "baseId")), "canSale") != 1 || sold.Contains(item))
					return Reply(request, 0);
				sold.Add(item);
			}
			foreach (JsonObject item in sold)
			{
				Add(role.info, "gd", Int(item, "jg") * Int(item, "num"));
				role.items.Remove(item);
			}
			JsonObject reply = Reply(request, 1);
			reply["gold"] = Int(role.info, "gd");
			reply["stone"] = Int(role.info, "qhs");
			return reply;
		}

		/// <summary>400019: settles the bag: stacks of the same goods (not gear) join, then the bag is laid out by sort and baseId from grid 0.</summary>
		JsonObject Settle(JsonObject request)
		{
			RoleInfo role = Current;
			List<JsonObject> bag = new List<JsonObject>(), others = new List<JsonObject>();
			foreach (JsonNode node in role.items)
			{
				JsonObject item = node.AsObject();
				JsonObject stack = bag.Find(x => Int(item, "itemType") != 1 && Text(x, "baseId") == Text(item, "baseId"));
				if (Int(item, "location") != 2)
					others.Add(item);
				else if (stack != null)
					Add(stack, "num", Int(item, "num"));
				else
					bag.Add(item);
			}
			role.items.Clear();
			bag.Sort((x, y) => Int(x, "sort") != Int(y, "sort") ? Int(x, "sort").CompareTo(Int(y, "sort")) : string.CompareOrdinal(Text(x, "baseId"), Text(y, "baseId")));
			JsonObject reply = Reply(request, 1);
			reply["items"] = new JsonArray();
			for (int i = 0; i < bag.Count; i++)
			{
				bag[i]["grid"] = i;
				role.items.Add(bag[i]);
				reply["items"].AsArray().Add(bag[i].DeepClone());
			}
			foreach (JsonObject item in others)
			{
				role.items.Add(item);
			}
			return reply;
		}

		/// <summary>
		/// 400017 {itemId, heroId, type}: type 1 puts a bag piece of gear on the hero, and the piece he
		/// wore in that slot (same subType) back in the bag; type 0 takes a worn piece off. The reply
		/// carries the hero with his stats as his gear now makes them.
		/// </summary>
		JsonObject WearOrUnfix(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject item = Item(role, Text(request, "itemId"));
			JsonObject hero = Find(role.heros, x => Text(x, "id") == Text(request, "heroId"));
			bool wear = Int(request, "type") == 1;
			if (item == null || hero == null || Int(item, "itemType") != 1
				|| (wear ? Int(item, "location") != 2 || Int(item, "num") != 1 : Wearer(role, item) != hero))
				return Reply(request, 0);
			if (wear)
			{
				foreach (JsonNode node in role.items)
				{
					JsonObject worn = node.AsObject();
					if (Wearer(role, worn) == hero && Int(worn, "subType") == Int(item, "subType"))
						Unfix(hero, worn);
				}
				item["location"] = 1;
				item["heroId"] = Text(hero, "id");
				AddStats(hero, item, 1);
			}
			else
			{
				Unfix(hero, item);
			}
			JsonObject reply = Reply(request, 1);
			reply["hero"] = hero.DeepClone();
			return reply;
		}

		static void Unfix(JsonObject hero, JsonObject item)
		{
			AddStats(hero, item, -1);
			item["location"] = 2;
			item["heroId"] = "";
		}

		/// <summary>
		/// 400013 {id, type[, id1]}. Gear: type 0 one level for gold (the row's gold × next level), type
		/// 1 up to five levels for gold, type 2 up to five levels for yuanbao (the row's num a level); the
		/// cap is twice the role's level (message 130001). With id1 the bag books named there feed the
		/// item: their exp (Exp 300+qual addExp, +2% a ChuanGongTa level) raises its levels by the Exp
		/// rows of its quality, for gold as StrengthenManager reckons it; the fed books go.
		/// </summary>
		JsonObject Strengthen(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject item = Item(role, Text(request, "id"));
			int cap = 2 * Int(role.info, "lv");
			if (item == null || Int(item, "itemType") != 1)
				return Reply(request, 0);
			if (Int(item, "itemLevel") >= cap)
				return Refuse(request, 130001);
			JsonObject hero = Wearer(role, item);
			AddStats(hero, item, -1);
			bool done = Text(request, "id1").Length > 0 ? FeedBooks(role, item, Text(request, "id1"), cap) : StrengthenLevels(role, item, Int(request, "type"), cap);
			Restat(item);
			AddStats(hero, item, 1);
			if (!done)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["nextItem"] = Stength(item);
			reply["gd"] = Int(role.info, "gd");
			reply["qhs"] = Int(role.info, "qhs");
			reply["point"] = Int(role.info, "yb");
			if (hero != null)
				reply["hero"] = hero.DeepClone();
			return reply;
		}

		/// <summary>Raises the item's level once (type 0) or up to five times while the purse holds; false when not one level is paid.</summary>
		bool StrengthenLevels(RoleInfo role, JsonObject item, int type, int cap)
		{
			string purse = type == 2 ? "yb" : "gd";
			int levels = 0;
			while (levels < (type == 0 ? 1 : 5) && Int(item, "itemLevel") < cap)
			{
				int cost = type == 2 ? Int(StrengthRow(item), "num") : LevelGold(item);
				if (Int(role.info, purse) < cost)
					break;
				Add(role.info, purse, -cost);
				Add(item, "itemLevel", 1);
				levels++;
			}
			return levels > 0;
		}

		/// <summary>Feeds the bag books of ids to the item; false (nothing changed) when one is no bag book or the gold is short.</summary>
		bool FeedBooks(RoleInfo role, JsonObject item, string ids, int cap)
		{
			JsonObject tower = Building(role, 6);
			List<JsonObject> books = new List<JsonObject>();
			int exp = 0, gold = 0;
			foreach (string id in ids.Split(','))
			{
				JsonObject book = Item(role, id);
				if (book == null || book == item || books.Contains(book) || Int(book, "location") != 2 || Int(book, "subType") != 4)
					return false;
				int qual = Int(book, "qual"), level = Int(book, "itemLevel");
				exp += (int)Math.Ceiling(Int(ExpRow(300 + qual, level), "addExp") * (1 + 0.02f * (tower == null ? 0 : Int(tower, "level"))));
				gold += 10 * (int)Math.Ceiling(qual * qual * (float)Math.Pow(1.02f, level) * (level + 1) / 2 * 2.4f);
				books.Add(book);
			}
			if (Int(role.info, "gd") < gold)
				return false;
			Add(role.info, "gd", -gold);
			foreach (JsonObject book in books)
			{
				role.items.Remove(book);
			}
			exp += Int(item, "exp");
			JsonObject row = ExpRow(300 + Int(item, "qual"), Int(item, "itemLevel"));
			while (Int(item, "itemLevel") < cap && row != null && exp >= Int(row, "exp"))
			{
				exp -= Int(row, "exp");
				row = ExpRow(300 + Int(item, "qual"), Add(item, "itemLevel", 1));
			}
			item["exp"] = exp;
			return true;
		}

		/// <summary>
		/// 400021 {id}: washes a piece of gear for its baptizeStone count of wash stones: its growth moves
		/// to the next growType (after 5 comes 1) and its stats follow.
		/// </summary>
		JsonObject Wash(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject item = Item(role, Text(request, "id"));
			int stones = item == null ? 0 : Math.Max(1, Int(item, "baptizeStone"));
			if (item == null || Int(item, "itemType") != 1 || Int(item, "subType") >= 4 || BagCount(role, WashStone) < stones)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			reply["delItems"] = TakeFromBag(role, WashStone, stones);
			JsonObject hero = Wearer(role, item);
			AddStats(hero, item, -1);
			int growType = Int(item, "growType") % GrowProps.Length + 1;
			item["growType"] = growType;
			item["growProp"] = GrowProps[growType - 1];
			Restat(item);
			AddStats(hero, item, 1);
			reply["item"] = item.DeepClone();
			reply["stone"] = Int(role.info, "qhs");
			if (hero != null)
				reply["hero"] = hero.DeepClone();
			return reply;
		}

		/// <summary>Takes num of baseId from the bag's stacks and lists each stack touched as {id, num remaining}.</summary>
		static JsonArray TakeFromBag(RoleInfo role, string baseId, int num)
		{
			JsonArray taken = new JsonArray();
			for (int i = role.items.Count - 1; i >= 0 && num > 0; i--)
			{
				JsonObject stack = role.items[i].AsObject();
				if (Text(stack, "baseId") != baseId || Int(stack, "location") != 2)
					continue;
				int n = Math.Min(num, Int(stack, "num"));
				num -= n;
				taken.Add(Take(role, stack, n));
			}
			return taken;
		}

		/// <summary>
		/// 404007 {itemId}: a piece of gear that can evolve becomes its nextItem (a new item at the same
		/// level, growth and place) for the materials of its evolutionItem ("baseId,count" × 3) and the
		/// stones the next quality costs more to strengthen to that level.
		/// </summary>
		JsonObject Evolve(JsonObject request)
		{
			RoleInfo role = Current;
			JsonObject item = Item(role, Text(request, "itemId"));
			JsonObject template = item == null ? null : Row("ItemTemplate", "baseId", Text(item, "baseId"));
			if (template == null || Int(template, "canEvolution") != 1)
				return Reply(request, 0);
			JsonObject next = Row("ItemTemplate", "baseId", Text(template, "nextItem")).DeepClone().AsObject();
			string[] materials = Text(template, "evolutionItem").Split(',');
			int stones = StrengthenStones(Int(next, "qual"), Int(item, "itemLevel")) - StrengthenStones(Int(item, "qual"), Int(item, "itemLevel"));
			for (int i = 0; i + 1 < materials.Length; i += 2)
			{
				if (BagCount(role, materials[i]) < int.Parse(materials[i + 1]))
					return Reply(request, 0);
			}
			if (Int(role.info, "qhs") < stones)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			JsonArray delItems = new JsonArray();
			for (int i = 0; i + 1 < materials.Length; i += 2)
			{
				foreach (JsonNode taken in TakeFromBag(role, materials[i], int.Parse(materials[i + 1])))
				{
					delItems.Add(taken.DeepClone());
				}
			}
			reply["delItems"] = delItems;
			reply["stone"] = Add(role.info, "qhs", -stones);
			foreach (string key in new[] { "roleId", "heroId", "location", "grid", "itemLevel", "growType", "growProp" })
			{
				next[key] = item[key]?.DeepClone();
			}
			next["id"] = role.NextId();
			next["num"] = 1;
			Restat(next);
			JsonObject hero = Wearer(role, item);
			AddStats(hero, item, -1);
			AddStats(hero, next, 1);
			role.items[role.items.IndexOf(item)] = next;
			reply["newItem"] = next.DeepClone();
			return reply;
		}

		/// <summary>Stones to strengthen gear of qual from level 0 to level, as ToolManager.getUpLvQHS reckons them.</summary>
		static int StrengthenStones(int qual, int level)
		{
			int stones = 0;
			for (int i = 0; i < level; i++)
			{
				stones += (int)Math.Floor((2 + 2 * (int)Math.Floor(i / 20f)) * (float)Math.Pow(1.8f, 0.03f * i) * (float)Math.Pow(1.8f, qual));
			}
			return stones;
		}

		/// <summary>
		/// 404005 {debris:"ids"}. Bag gear: exactly three green pieces (qual 2, subType 1-3) melt into one
		/// more of the melt product. Workshop pieces (one id per unit, at least two units, all of one
		/// product) are exchanged for one piece of that product, the one held least.
		/// </summary>
		JsonObject MeltOrExchange(JsonObject request)
		{
			RoleInfo role = Current;
			string[] ids = Text(request, "debris").Split(',');
			JsonObject first = Item(role, ids[0]);
			if (first == null)
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			JsonArray debris = new JsonArray();
			if (Int(first, "location") == 2)
			{
				List<JsonObject> gear = new List<JsonObject>();
				foreach (string id in ids)
				{
					JsonObject item = Item(role, id);
					if (item == null || gear.Contains(item) || Int(item, "location") != 2 || Int(item, "itemType") != 1
						|| Int(item, "subType") >= 4 || Int(item, "qual") != 2)
						return Reply(request, 0);
					gear.Add(item);
				}
				if (gear.Count != 3)
					return Reply(request, 0);
				foreach (JsonObject item in gear)
				{
					role.items.Remove(item);
					debris.Add(new JsonObject { ["id"] = Text(item, "id"), ["baseId"] = Text(item, "baseId") });
				}
				reply["item"] = GiveItem(role, MeltProduct, 1).DeepClone();
			}
			else
			{
				Dictionary<JsonObject, int> units = new Dictionary<JsonObject, int>();
				foreach (string id in ids)
				{
					JsonObject piece = Item(role, id);
					if (piece == null || Int(piece, "location") != 3 || Int(piece, "subType") != 5 || Text(piece, "effect") != Text(first, "effect"))
						return Reply(request, 0);
					units[piece] = units.ContainsKey(piece) ? units[piece] + 1 : 1;
					if (units[piece] > Int(piece, "num"))
						return Reply(request, 0);
				}
				if (ids.Length < 2)
					return Reply(request, 0);
				foreach (KeyValuePair<JsonObject, int> unit in units)
				{
					JsonObject taken = Take(role, unit.Key, unit.Value);
					for (int i = 0; i < unit.Value; i++)
					{
						debris.Add(new JsonObject { ["id"] = Text(taken, "id"), ["baseId"] = Text(taken, "baseId") });
					}
				}
				JsonObject least = null;
				foreach (JsonObject row in PiecesOf(Text(first, "effect"), 5))
				{
					if (least == null || PieceCount(role, Text(row, "baseId")) < PieceCount(role, Text(least, "baseId")))
						least = row;
				}
				reply["item"] = GivePiece(role, Text(least, "baseId"), 1).DeepClone();
			}
			reply["debris"] = debris;
			return reply;
		}

		static int PieceCount(RoleInfo role, string baseId)
		{
			JsonObject stack = Piece(role, baseId);
			return stack == null ? 0 : Int(stack, "num");
		}

		/// <summary>404003 {id}: makes the workshop product id from one of each of its pieces; the product joins the bag.</summary>
		JsonObject MakeProduct(JsonObject request)
		{
			RoleInfo role = Current;
			List<JsonObject> pieces = PiecesOf(Text(request, "id"), 5);
			if (pieces.Count == 0 || pieces.Exists(row => PieceCount(role, Text(row, "baseId")) < 1))
				return Reply(request, 0);
			JsonObject reply = Reply(request, 1);
			JsonArray debris = new JsonArray();
			foreach (JsonObject row in pieces)
			{
				JsonObject taken = Take(role, Piece(role, Text(row, "baseId")), 1);
				debris.Add(new JsonObject { ["id"] = Text(taken, "id"), ["baseId"] = Text(taken, "baseId") });
			}
			JsonObject product = GiveItem(role, Text(request, "id"), 1);
			Restat(product);
			reply["item"] = product.DeepClone();
			reply["debris"] = debris;
			return reply;
		}

		/// <summary>
		/// 402009 {bookId, type}: with one of each page of the book held, the pages go and the book
		/// joins the bag. Else (a page missing, or a timed combine of it running) rs 0 with itemList,
		/// the pages held.
		/// </summary>
		JsonObject CombineBook(JsonObject request)
		{
			RoleInfo role = Current;
			string bookId = Text(request, "bookId");
			List<JsonObject> pages = PiecesOf(bookId, 3);
			if (pages.Count == 0 || CombineOf(role, bookId) != null || pages.Exists(row => PieceCount(role, Text(row, "baseId")) < 1))
			{
				JsonObject refusal = Reply(request, 0);
				refusal["itemList"] = new JsonArray();
				foreach (JsonObject row in pages)
				{
					if (Piece(role, Text(row, "baseId")) != null)
						refusal["itemList"].AsArray().Add(Piece(role, Text(row, "baseId")).DeepClone());
				}
				return refusal;
			}
			return GiveBook(request, role, bookId, pages);
		}

		/// <summary>402011 {bookId}: a finished timed combine of the book gives the book for one of each of its pages.</summary>
		JsonObject CollectBook(JsonObject request)
		{
			RoleInfo role = Current;
			string bookId = Text(request, "bookId");
			JsonObject combine = CombineOf(role, bookId);
			List<JsonObject> pages = PiecesOf(bookId, 3);
			if (combine == null || Int(combine, "second") > 0 || pages.Exists(row => PieceCount(role, Text(row, "baseId")) < 1))
				return Reply(request, 0);
			role.bookCombines.Remove(combine);
			return GiveBook(request, role, bookId, pages);
		}

		JsonObject GiveBook(JsonObject request, RoleInfo role, string bookId, List<JsonObject> pages)
		{
			JsonObject reply = Reply(request, 1);
			reply["delItem"] = new JsonArray();
			foreach (JsonObject row in pages)
			{
				reply["delItem"].AsArray().Add(Take(role, Piece(role, Text(row, "baseId")), 1));
			}
			JsonObject book = GiveItem(role, bookId, 1);
			Restat(book);
			reply["book"] = book.DeepClone();
			return reply;
		}

		static JsonObject CombineOf(RoleInfo role, string bookId)
		{
			return Find(role.bookCombines, combine => Text(combine, "bookId") == bookId);
		}

		/// <summary>
		/// 402003 {pieceId}: the rivals to rob a book page from: every other role that holds it, or,
		/// when none does, a robot at the role's own level.
		/// </summary>
		JsonObject Rivals(JsonObject request)
		{
			RoleInfo role = Current;
			JsonArray grabs = new JsonArray();
			foreach (Account account in accounts.Values)
			{
				RoleInfo rival = account.role;
				if (rival != null && rival != role && PieceCount(rival, Text(request, "pieceId")) > 0)
					grabs.Add(new JsonObject { ["id"] = rival.id, ["name"] = rival.name, ["lv"] = Int(rival.info, "lv"), ["resName"] = rival.resName, ["sex"] = rival.sex, ["isRobot"] = 0 });
			}
			if (grabs.Count == 0)
				grabs.Add(new JsonObject { ["id"] = "robot", ["name"] = "Robot", ["lv"] = Int(role.info, "lv"), ["resName"] = role.resName, ["sex"] = role.sex, ["isRobot"] = 1 });
			JsonObject reply = Reply(request, 1);
			reply["grabs"] = grabs;
			return reply;
		}

		/// <summary>
		/// 402005 {grabRole, pieceId}: robs a book page for one energy. The role must hold another page
		/// of that book (else rs -3, pieceId naming the book) and not this one. The placed heroes fight
		/// the rival's (a robot's are the role's heroes at their HeroTemplate stats) as the combat
		/// file's fights go, and a win moves one page from the rival (a robot loses none) to the role.
		/// </summary>
		JsonObject Rob(JsonObject request)
		{
			RoleInfo role = Current;
			string pieceId = Text(request, "pieceId");
			JsonObject page = Row("ItemTemplate", "baseId", pieceId);
			if (page == null || Int(page, "subType") != 3 || Int(page, "itemType") != 4 || PieceCount(role, pieceId) > 0 || Int(role.info, "jl") < 1)
				return Reply(request, 0);
			if (!PiecesOf(Text(page, "effect"), 3).Exists(row => PieceCount(role, Text(row, "baseId")) > 0))
			{
				JsonObject refusal = Reply(request, -3);
				refusal["pieceId"] = Text(page, "effect");
				return refusal;
			}
			RoleInfo rival = null;
			foreach (Account account in accounts.Values)
			{
				if (account.role != null && account.role != role && account.role.id == Text(request, "grabRole") && PieceCount(account.role, pieceId) > 0)
					rival = account.role;
			}
			if (rival == null && Text(request, "grabRole") != "robot")
				return Reply(request, 0);
			List<Fighter> mine = Team(role, 1), theirs;
			if (rival != null)
			{
				theirs = Team(rival, 11);
			}
			else
			{
				theirs = Team(role, 11);
				foreach (Fighter robot in theirs)
				{
					JsonObject hero = Row("HeroTemplate", "baseId", robot.pid.ToString());
					robot.hp = robot.maxHp = Math.Max(1, Int(hero, "maxHp"));
					robot.att = Int(hero, "att");
					robot.def = Int(hero, "def");
				}
			}
			JsonObject reply = Reply(request, 1);
			int result = Fight(reply, mine, theirs);
			reply["energy"] = Add(role.info, "jl", -1);
			reply["exp"] = Int(role.info, "exp");
			reply["pieceId"] = pieceId;
			if (result == 1)
			{
				reply["bookPiece"] = GivePiece(role, pieceId, 1).DeepClone();
				if (rival != null)
				{
					Take(rival, Piece(rival, pieceId), 1);
					AddEnemy(rival, role);
				}
			}
			return reply;
		}
	}
}
