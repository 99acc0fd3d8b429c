// Stand-in for the game's server: its plain in-memory state, seeded from seed.json. Master data (areas,
// quests, gacha pools, shop, ...) stays in the seed; each account holds its user record (the client's
// UserData), cards, items, parties, follows, presents and progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

public class Store
{
	public readonly JsonObject Seed;
	public readonly Dictionary<string, JsonObject> Accounts = new Dictionary<string, JsonObject>();
	public readonly Dictionary<string, JsonObject> Sessions = new Dictionary<string, JsonObject>();
	public readonly Random Rng = new Random(1);
	long nextId = 1000;

	public Store(string seedPath)
	{
		Seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
		foreach (var a in Seed["accounts"].AsArray()) Accounts[(string)a["account_id"]] = a.DeepClone().AsObject();
	}

	public long NextId() => ++nextId;

	public JsonNode M(string name) => Seed[name];

	// Asset server under LANG/PLATFORM/VERSION/: the list DownloadAssetBundleFilesPLATFORM.txt (a version line,
	// the [main] section with its "type|file|ext|path|category|md5|loader|tags" entries, a "[PACK]" section
	// for each pack with the entries it holds, then [EOF]), and each listed FILE as FILE.unity3d: a bundle of the
	// engine stand-in, text naming what it holds. Each scene of asset_list's and asset_bundles' "scenes" is the
	// scene bundle Assets/Scenes/NAME.unity (holding its name). Each of asset_bundles' "bundles" is one blank
	// bundle, or one for each value that its "each" paths select in the seed ("a.*.b": a's every property's b,
	// arrays walked through) and each of its "names" (names that the client itself asks for), formatted into
	// its path; "holds" is its blank main asset ("Type Component..."),
	// or a pack's entries by name (below the pack's path, or a full path), each a blank or "=resources/path".
	public string AssetList(string path)
	{
		var list = Seed["asset_list"];
		var p = path.Split('/', 4);
		if (p.Length != 4 || !list["languages"].AsArray().Any(l => (string)l == p[0])) return null;
		string version = (string)list["version"];
		var v = p[2].Split('.');
		var sv = version.Split('.');
		if (v.Length < 2 || v[0] != sv[0] || v[1] != sv[1]) return null;
		var files = AssetFiles();
		if (p[3] != "DownloadAssetBundleFiles" + p[1] + ".txt")
			return p[3].EndsWith(".unity3d") && files.TryGetValue(p[3][..^8], out var file) ? file.Text : null;
		var sb = new StringBuilder(version).Append('\n');
		foreach (var l in list["lines"].AsArray()) sb.Append((string)l).Append('\n');
		foreach (var f in files.Values) ListLine(sb, f.Type, f.Path, f);
		foreach (var f in files.Values.Where(f => f.Holds != null)) {
			sb.Append('[').Append(f.Path).Append("]\n");
			foreach (var h in f.Holds) ListLine(sb, f.Type, h, f);
		}
		return sb.Append("[EOF]\n").ToString();
	}

	record AssetFile(string Type, string Path, string Category, string Text, string[] Holds);

	static void ListLine(StringBuilder sb, string type, string file, AssetFile f) =>
		sb.Append(type).Append('|').Append(Path.GetFileNameWithoutExtension(file)).Append('|').Append(Path.GetExtension(file).TrimStart('.'))
			.Append('|').Append(file[..(file.LastIndexOf('/') + 1)]).Append('|').Append(f.Category).Append('|')
			.Append(Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(f.Text)))).Append("|0|").Append(f.Category).Append('\n');

	Dictionary<string, AssetFile> AssetFiles()
	{
		var files = new Dictionary<string, AssetFile>();
		var more = Seed["asset_bundles"];
		foreach (var n in Seed["asset_list"]["scenes"].AsArray().Concat(more["scenes"].AsArray()))
			files["Assets/Scenes/" + n + ".unity"] = new AssetFile("scene", "Assets/Scenes/" + n + ".unity", "scene", (string)n, null);
		foreach (var b in more["bundles"].AsArray()) {
			var values = (b["each"]?.AsArray().SelectMany(e => Select(Seed, ((string)e).Split('.'))) ?? new object[0])
				.Concat(b["names"]?.AsArray().Select(n => (object)(string)n) ?? new object[0]).Distinct().DefaultIfEmpty(null);
			foreach (var value in values) {
				string file = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)b["path"], value);
				var pack = b["holds"] as JsonObject;
				var holds = pack?.Select(h => (h.Key.StartsWith("Assets/") ? h.Key : file + "/" + h.Key, (string)h.Value)).ToArray()
					?? new[] { (file, (string)b["holds"]) };
				string text = string.Concat(holds.Select(h => h.Item1 + (h.Item2.StartsWith("=") ? "" : ":") + h.Item2 + "\n"));
				files[file] = new AssetFile("asset", file, (string)b["category"], text, pack == null ? null : holds.Select(h => h.Item1).ToArray());
			}
		}
		return files;
	}

	// The values at a path of the seed: numbers as long, strings (not empty) as they are.
	static IEnumerable<object> Select(JsonNode node, IEnumerable<string> path)
	{
		if (node is JsonArray a) return a.SelectMany(e => Select(e, path));
		if (!path.Any()) {
			if (node is not JsonValue v) return new object[0];
			object o = v.TryGetValue(out long l) ? l : (string)v;
			return o is "" ? new object[0] : new[] { o };
		}
		if (path.First() == "*") return node is JsonObject all ? all.SelectMany(kv => Select(kv.Value, path.Skip(1))) : new object[0];
		return node is JsonObject obj ? Select(obj[path.First()], path.Skip(1)) : new object[0];
	}

	public JsonObject NewAccount(string accountId, string uuid)
	{
		if (Accounts.ContainsKey(accountId)) throw new Fail(1, "account already exists");
		var a = Seed["new_account"].DeepClone().AsObject();
		long id = NextId();
		a["account_id"] = accountId;
		a["uuid"] = uuid;
		var u = a["user"];
		u["user_id"] = (int)id;
		u["friend_code"] = (int)(100000000 + id);
		u["transfer_id"] = "T" + id.ToString("D8");
		var cards = new JsonArray();
		foreach (var b in a["start_cards"].AsArray()) cards.Add(NewCard((int)b, 0));
		a["cards"] = cards;
		a.Remove("start_cards");
		// The first cards fill the main party; its other slots stay as the seed gives them (-1 empty, 0 the helper's).
		var member = a["parties"][0]["member"].AsArray();
		int i = 0;
		foreach (var c in cards.Take(3)) member[i++] = (long)c["card_id"];
		Accounts[accountId] = a;
		return a;
	}

	public JsonObject CharacterBase(int baseId) =>
		Seed["base_data"]["character_base"].AsArray().FirstOrDefault(c => (int)c["base_id"] == baseId)?.AsObject()
		?? throw new Fail(1, "unknown character " + baseId);

	// A new card (the client's CardData) of a character, at level 1 with its base stats.
	public JsonObject NewCard(int baseId, int cardType)
	{
		var b = CharacterBase(baseId);
		int rarity = (int)b["rarity"];
		var slots = new JsonArray();
		for (int i = 0; i < (int)b["max_slot"]; i++)
			slots.Add(new JsonObject { ["type"] = 1, ["card_id"] = 0L, ["is_slot_open"] = i == 0 ? 1 : 0, ["ability"] = new JsonObject { ["ability_id"] = 0, ["ability_level"] = 0 } });
		return new JsonObject {
			["card_id"] = NextId(), ["card_type"] = cardType, ["base_id"] = baseId, ["level"] = 1,
			["friendship_level"] = 1, ["friendship_exp"] = 0,
			["hp"] = (int)b["max_hp"] / 2, ["atk"] = (int)b["max_atk"] / 2, ["def"] = (int)b["max_def"] / 2,
			["rec"] = (int)b["max_rec"] / 2, ["guts"] = (int)b["max_guts"] / 2,
			["skill_lv"] = 1, ["open_ability_num"] = 0, ["slot"] = slots, ["is_lock"] = 0, ["is_new"] = 1,
			["sell_price"] = 100 * rarity, ["sell_ring"] = rarity, ["exp"] = 0, ["next_exp"] = 100,
			["friendship_next_exp"] = 100, ["chara_quest_list"] = new JsonArray()
		};
	}

	// Adds exp to a card, levelling it up (stats grow toward the character's maximum) while exp
	// reaches next_exp, up to max_level.
	public void AddCardExp(JsonNode card, int exp, int friendshipExp)
	{
		var b = CharacterBase((int)card["base_id"]);
		int e = (int)card["exp"] + exp, level = (int)card["level"], next = (int)card["next_exp"];
		while (e >= next && level < (int)b["max_level"]) {
			e -= next;
			level++;
			next = level * 100;
		}
		card["exp"] = e;
		card["level"] = level;
		card["next_exp"] = next;
		foreach (var s in new[] { "hp", "atk", "def", "rec", "guts" }) {
			int max = (int)b["max_" + s];
			card[s] = max / 2 + (max - max / 2) * (level - 1) / Math.Max(1, (int)b["max_level"] - 1);
		}
		int f = (int)card["friendship_exp"] + friendshipExp;
		while (f >= (int)card["friendship_next_exp"] && (int)card["friendship_level"] < (int)b["max_friendship_lv"]) {
			f -= (int)card["friendship_next_exp"];
			card["friendship_level"] = (int)card["friendship_level"] + 1;
		}
		card["friendship_exp"] = f;
	}

	// Gives a prize (the client's prize types: 1/2 character, 3 item, 4 CP, 5 event point, 6 gold,
	// 7 ability card, 8 battle piece, 9 opening) to an account; returns the cards it made.
	public List<JsonObject> Grant(JsonObject acc, int type, int id, int num)
	{
		var made = new List<JsonObject>();
		var u = acc["user"];
		switch (type) {
		case 1: case 2: case 7:
			for (int i = 0; i < num; i++) {
				var c = NewCard(id, type == 7 ? 1 : 0);
				acc["cards"].AsArray().Add(c);
				made.Add(c);
			}
			break;
		case 3: AddItem(acc, id, num); break;
		case 4: u["cp_num"] = (int)u["cp_num"] + num; break;
		case 5: acc["event_point"] = (int)acc["event_point"] + num; break;
		case 6: u["gold_num"] = (int)u["gold_num"] + num; break;
		case 8:
			for (int i = 0; i < num; i++) acc["battlepieces"].AsArray().Add(NewPiece(id));
			break;
		case 9: break;
		default: throw new Fail(1, "unknown prize type " + type);
		}
		return made;
	}

	public void AddItem(JsonObject acc, int itemId, int num)
	{
		var items = acc["items"].AsArray();
		var it = items.FirstOrDefault(i => (int)i["item_id"] == itemId);
		if (it == null) {
			var b = Seed["base_data"]["item_base"].AsArray().FirstOrDefault(i => (int)i["item_id"] == itemId) ?? throw new Fail(1, "unknown item " + itemId);
			items.Add(it = new JsonObject { ["item_id"] = itemId, ["num"] = 0, ["name"] = b["name"].DeepClone(), ["text"] = b["text"].DeepClone(), ["is_use"] = b["is_use"].DeepClone() });
		}
		if ((int)it["num"] + num < 0) throw new Fail(1, "not enough items");
		it["num"] = (int)it["num"] + num;
	}

	public int ItemCount(JsonObject acc, int itemId) =>
		(int?)acc["items"].AsArray().FirstOrDefault(i => (int)i["item_id"] == itemId)?["num"] ?? 0;

	public JsonObject NewPiece(int baseId)
	{
		var b = Seed["base_data"]["battlepiece_base"].AsArray().FirstOrDefault(p => (int)p["base_id"] == baseId) ?? throw new Fail(1, "unknown battle piece " + baseId);
		return new JsonObject {
			["battlepiece_id"] = NextId(), ["base_id"] = baseId, ["level"] = 1, ["next_exp"] = 100, ["exp"] = 0,
			["is_lock"] = 0, ["sell_price"] = 50 * (int)b["rarity"], ["sell_ring"] = 0, ["param"] = new JsonArray((int)b["rate"])
		};
	}
}
