// Stand-in for the game's server: one handler per endpoint the client builds (socialsv/NAME.do).
// Each answer holds the fields that the client's parse helper for that response reads, taken from
// the account's state or the seed's master data; calls that change something change the state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public class Call
{
	public GameServer Server;
	public string Host, Session, NewSession;
	public JsonObject Account;
	public Dictionary<string, List<string>> Params;
	public Store S => Server.State;
	public JsonObject A => Account ?? throw new Fail(-2, "not logged in");
	public JsonNode U => A["user"];

	public string Str(string k) => Params.TryGetValue(k, out var v) && v.Count > 0 ? v[0] : throw new Fail(1, "missing parameter " + k);
	public long Long(string k) => long.TryParse(Str(k), out long n) ? n : throw new Fail(1, "bad parameter " + k);
	public int Int(string k) => (int)Long(k);
	public List<long> Longs(string k) => Params.TryGetValue(k, out var v)
		? v.Select(x => long.TryParse(x, out long n) ? n : throw new Fail(1, "bad parameter " + k)).ToList() : new List<long>();

	public JsonArray Cards => A["cards"].AsArray();
	public JsonNode Card(long id) => Cards.FirstOrDefault(c => (long)c["card_id"] == id) ?? throw new Fail(1, "unknown card " + id);
	public JsonNode Main => A["parties"][(int)A["main_party"]];
	public JsonNode Leader(JsonObject acc) {
		var p = acc["parties"][(int)acc["main_party"]];
		long id = (long)p["member"][(int)p["leader_index"]];
		return acc["cards"].AsArray().First(c => (long)c["card_id"] == id);
	}
	public bool InParty(long id) => A["parties"].AsArray().Any(p => p["member"].AsArray().Any(m => (long)m == id));
	public void Pay(string field, int price) {
		if ((int)U[field] < price) throw new Fail(1, "not enough " + field);
		U[field] = (int)U[field] - price;
	}
}

public static class Handlers
{
	static JsonObject R(params (string k, JsonNode v)[] f)
	{
		var o = new JsonObject();
		foreach (var (k, v) in f) if (v != null) o[k] = v;
		return o;
	}
	static JsonNode C(JsonNode n) => n?.DeepClone();
	static JsonArray Arr(IEnumerable<JsonNode> e) => new JsonArray(e.Select(C).ToArray());
	static JsonNode Find(JsonNode arr, string key, long id, string what) =>
		arr.AsArray().FirstOrDefault(x => (long)x[key] == id) ?? throw new Fail(1, "unknown " + what + " " + id);
	static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	static JsonObject Friend(Call c, JsonObject acc) => R(("user_id", C(acc["user"]["user_id"])), ("name", C(acc["user"]["name"])),
		("rank", C(acc["user"]["rank"])), ("last_time", (long)acc["last_time"]), ("user_message", C(acc["user"]["message"])),
		("is_follow", c.A["follows"].AsArray().Any(f => (int)f == (int)acc["user"]["user_id"]) ? 1 : 0), ("card", C(c.Leader(acc))));
	static JsonObject ByUserId(Call c, long id) => c.S.Accounts.Values.FirstOrDefault(a => (int)a["user"]["user_id"] == id) ?? throw new Fail(1, "unknown user " + id);
	static IEnumerable<JsonObject> Others(Call c) => c.S.Accounts.Values.Where(a => a != c.A && a["cards"].AsArray().Count > 0);

	static JsonNode TimeRecover(Call c, int type) => c.U["time_recover"].AsArray().First(t => (int)t["type"] == type);

	// One party member as the client's BattleCharacterData.
	static JsonObject Fighter(Call c, JsonNode card, int pos)
	{
		var b = c.S.CharacterBase((int)card["base_id"]);
		return R(("base_id", C(b["base_id"])), ("name", C(b["name"])), ("sd_chara_id", C(b["sd_chara_id"])), ("character_id", C(b["base_id"])),
			("lv", C(card["level"])), ("hp", C(card["hp"])), ("atk", C(card["atk"])), ("def", C(card["def"])), ("rec", C(card["rec"])),
			("guts", C(card["guts"])), ("style", C(b["job_type"])), ("gender", C(b["gender"])), ("legion", C(b["legion"])),
			("skill_id", C(b["skill_id"])), ("skill_lv", C(card["skill_lv"])), ("ai_name", ""),
			("ability_list", Arr(card["slot"].AsArray().Where(s => (int)s["ability"]["ability_id"] != 0).Select(s => s["ability"]))),
			("position_idx", pos), ("size_x", 1), ("size_y", 1), ("drop_type", new JsonArray()), ("gold", 0), ("boss", 0));
	}
	static JsonArray Fighters(Call c, JsonObject acc, JsonNode party) => new JsonArray(party["member"].AsArray().Select((m, i) => (m, i))
		.Where(x => (long)x.m > 0).Select(x => (JsonNode)Fighter(c, acc["cards"].AsArray().First(k => (long)k["card_id"] == (long)x.m), x.i)).ToArray());
	static JsonNode Party(Call c, long pt) => pt >= 0 && pt < c.A["parties"].AsArray().Count ? c.A["parties"][(int)pt] : throw new Fail(1, "unknown party " + pt);

	static JsonArray Quests(Call c, int areaId)
	{
		var places = c.S.M("maps")[areaId.ToString()]?["place_data"].AsArray().Select(p => (int)p["place_id"]).ToList() ?? throw new Fail(1, "unknown area " + areaId);
		var list = new JsonArray();
		foreach (var q in c.S.M("quests").AsArray().Where(q => places.Contains((int)q["place_id"]))) {
			var o = C(q);
			bool clear = c.A["cleared"].AsArray().Any(x => (int)x == (int)q["quest_id"]);
			o["is_clear"] = clear ? 1 : 0;
			o["is_new"] = clear ? 0 : 1;
			list.Add(o);
		}
		return list;
	}
	// A quest of the map (the master "quests") or a level of a boss area ("boss").
	static JsonNode Quest(Call c, long qid) => c.S.M("quests").AsArray().Concat(BossQuests(c.S.M("boss"))).FirstOrDefault(q => (long)q["quest_id"] == qid)
		?? throw new Fail(1, "unknown quest " + qid);
	static IEnumerable<JsonNode> BossQuests(JsonNode areas) => areas.AsArray().SelectMany(a => a["boss_list"].AsArray()).SelectMany(b => b["quest_list"].AsArray()).Select(l => l["quest"]);
	// The boss areas as the account sees them: a level cleared is no longer new.
	static JsonNode BossAreas(Call c)
	{
		var areas = C(c.S.M("boss"));
		foreach (var q in BossQuests(areas)) {
			bool clear = c.A["cleared"].AsArray().Any(x => (int)x == (int)q["quest_id"]);
			q["is_clear"] = clear ? 1 : 0;
			q["is_new"] = clear ? 0 : 1;
		}
		return areas;
	}
	static JsonNode Rule(Call c, long qid) => c.S.M("quest_rules")[qid.ToString()] ?? throw new Fail(1, "unknown quest " + qid);

	// The chosen helper (fid, 0 for none) fights with its leader card, as UserHelp lists it, in the party's helper slot (member 0).
	static JsonObject Battle(Call c, long qid, JsonNode party, long fid = 0)
	{
		var info = C(c.S.M("battles")[qid.ToString()] ?? throw new Fail(1, "unknown quest " + qid)).AsObject();
		info["party"] = Fighters(c, c.A, party);
		int slot = party["member"].AsArray().Select(m => (long)m).ToList().LastIndexOf(0);
		if (fid != 0 && slot >= 0) info["party"].AsArray().Add(Fighter(c, c.Leader(ByUserId(c, fid)), slot));
		return info;
	}

	// Sells or spends cards: the cards must be owned, unlocked and in no party.
	static List<JsonNode> TakeCards(Call c, IEnumerable<long> ids, long keep = 0)
	{
		var list = ids.Distinct().Select(c.Card).ToList();
		foreach (var k in list) {
			long id = (long)k["card_id"];
			if (id == keep || (int)k["is_lock"] != 0 || c.InParty(id)) throw new Fail(1, "card " + id + " cannot be used");
		}
		return list;
	}
	static void Remove(Call c, IEnumerable<JsonNode> cards) { foreach (var k in cards) c.Cards.Remove(k); }

	static int ComposeExp(IEnumerable<JsonNode> materials) => materials.Sum(m => 50 + 10 * (int)m["level"]);

	static JsonObject Prize(JsonNode p) => R(("type", C(p["type"])), ("id", C(p["id"])), ("num", C(p["num"])));
	static void GrantAll(Call c, JsonNode prizes) { foreach (var p in prizes.AsArray()) c.S.Grant(c.A, (int)p["type"], (int)p["id"], (int)p["num"]); }

	static JsonObject Present(Call c, JsonNode p, string message) => R(("present_id", c.S.NextId()), ("message", message), ("type", C(p["type"])),
		("id", C(p["id"])), ("num", C(p["num"])), ("name", C(p["name"]) ?? ""));

	// Fills AP (1), BP (2) or TP (3) up, paying CP (item 0) or one recovery item of that kind.
	static JsonObject Recover(Call c, int type, int item)
	{
		var t = TimeRecover(c, type);
		if (item == 0) c.Pay("cp_num", (int)c.S.M("recover")["cp"]);
		else if (item == (int)c.S.M("recover")["items"][type - 1]) c.S.AddItem(c.A, item, -1);
		else throw new Fail(1, "item " + item + " does not recover this");
		t["val"] = (int)t["max"];
		return R(("val", C(t["val"])), ("cp_num", C(c.U["cp_num"])));
	}

	// Sign-in: a session cookie for the account.
	static JsonObject Login(Call c, JsonObject acc)
	{
		c.NewSession = Guid.NewGuid().ToString("N");
		c.S.Sessions[c.NewSession] = acc;
		c.Account = acc;
		acc["last_time"] = Now;
		return R();
	}

	static JsonObject Tour(Call c, long id)
	{
		var t = c.S.M("tournament");
		if ((int)t["detail"]["tournament_info"]["tournament_id"] != id) throw new Fail(1, "unknown tournament " + id);
		return c.A["tournament"].AsObject();
	}
	static JsonObject TourInfo(Call c, JsonObject bt) => R(("bgm", C(c.S.M("tournament")["bgm"])), ("background_id", C(c.S.M("tournament")["background_id"])),
		("rule_timelimit", C(c.S.M("tournament")["rule_timelimit"])), ("my_party", C(bt["my_party"])), ("enemy_party", C(bt["enemy_party"])),
		("my_record", C(c.A["tournament"]["record"])), ("enemy_record", C(bt["enemy_record"])), ("rand_seed", C(bt["rand_seed"])));
	static JsonObject TourEntry(Call c, JsonObject acc)
	{
		var tp = acc["tournament"]["party"];
		var order = tp["order"].AsArray().Select(o => (int)o).ToArray();
		var party = new JsonArray();
		int i = 0;
		foreach (var m in tp["member"].AsArray()) {
			if ((long)m != 0) party.Add(Fighter(c, acc["cards"].AsArray().First(k => (long)k["card_id"] == (long)m), i));
			i++;
		}
		return R(("attack_order", C(tp["order"])), ("connect_limit", C(tp["connect_limit"])), ("user_name", C(acc["user"]["name"])),
			("party", party), ("battlepiece", new JsonArray()));
	}

	public static readonly Dictionary<string, Func<Call, JsonObject>> Table = new Dictionary<string, Func<Call, JsonObject>> {
		// --- boot, accounts, sign-in ---
		["common/GetUrl"] = c => {
			c.Str("check_code"); c.Str("platform");
			var o = C(c.S.M("urls")).AsObject();
			foreach (var k in o.Select(kv => kv.Key).ToList())
				if (o[k] is JsonValue v && v.TryGetValue(out string s)) o[k] = s.Replace("{host}", c.Host);
			return o;
		},
		["RegistAccount"] = c => {
			var a = c.S.NewAccount(Guid.NewGuid().ToString("N").Substring(0, 16), c.Str("uuid"));
			c.Int("platform");
			return R(("account_id", C(a["account_id"])));
		},
		["dbg/DbgRegistAccount"] = c => R(("account_id", C(c.S.NewAccount(c.Str("dbg_account"), null)["account_id"]))),
		["Login"] = c => {
			c.Str("secure_id"); c.Int("platform");
			if (!c.S.Accounts.TryGetValue(c.Str("account"), out var a)) throw new Fail(1, "unknown account");
			string uuid = c.Str("uuid");
			if ((string)a["uuid"] != null && (string)a["uuid"] != uuid) throw new Fail(1, "account belongs to another device");
			return Login(c, a);
		},
		["common/AccountTransfer"] = c => {
			c.Int("platform");
			if (c.Int("is_agree") != 1) throw new Fail(1, "terms not agreed");
			string id = c.Str("transfer_id"), pw = c.Str("password");
			var a = c.S.Accounts.Values.FirstOrDefault(x => (string)x["user"]["transfer_id"] == id && (string)x["password"] == pw && pw != "" && (long)x["transfer_limit"] > Now)
				?? throw new Fail(1, "wrong transfer id or password");
			a["uuid"] = c.Str("uuid");
			a["password"] = "";
			return R(("account_id", C(a["account_id"])));
		},
		["common/GetAccountTransferInfo"] = c => R(("transfer_id", C(c.U["transfer_id"])), ("is_enable_password", (string)c.A["password"] != "" ? 1 : 0), ("limit_time", (long)c.A["transfer_limit"] * 1000)),
		["common/AccountTransferPasswordRegist"] = c => {
			c.Str("secure_id");
			if (c.Str("transfer_id") != (string)c.U["transfer_id"] || ((string)c.A["uuid"] != null && c.Str("uuid") != (string)c.A["uuid"])) throw new Fail(1, "transfer id does not match");
			string pw = c.Str("password");
			if (pw.Length < 4) throw new Fail(1, "password too short");
			c.A["password"] = pw;
			c.A["transfer_limit"] = Now + 30 * 86400;
			return R(("limit_time", (long)c.A["transfer_limit"] * 1000)); // the client reads milliseconds
		},
		["RegistNoahId"] = c => { c.A["noah_id"] = c.Str("noah_id"); return R(); },
		["GetBaseData"] = c => {
			var o = R(("tutorial_step", C(c.A["tutorial_step"])));
			var keys = c.S.M("base_data_types")[c.Int("type").ToString()] ?? throw new Fail(1, "unknown base data type");
			foreach (var k in keys.AsArray()) o[(string)k] = C(c.S.M("base_data")[(string)k]);
			return o;
		},
		["OptionGet"] = c => {
			if (c.Str("account") != (string)c.A["account_id"]) throw new Fail(1, "wrong account");
			return R(("param_array", C(c.A["options"])));
		},
		["OptionSet"] = c => {
			if (c.Str("account") != (string)c.A["account_id"]) throw new Fail(1, "wrong account");
			var opts = c.A["options"].AsArray();
			foreach (var kv in c.Str("p").Split(':', StringSplitOptions.RemoveEmptyEntries)) {
				var p = kv.Split(',');
				if (p.Length != 2 || !int.TryParse(p[0], out int t) || !int.TryParse(p[1], out int v)) throw new Fail(1, "bad option " + kv);
				var o = opts.FirstOrDefault(x => (int)x["type"] == t);
				if (o == null) opts.Add(R(("type", t), ("val", v))); else o["val"] = v;
			}
			return R();
		},

		// --- home, tutorial, user ---
		["Home"] = c => {
			var h = c.S.M("home");
			var t = c.S.M("tournament");
			return R(("user_data", C(c.U)), ("present_num", c.A["presents"].AsArray().Count), ("area", C(c.S.M("areas"))),
				("login_bonus", C(h["login_bonus"])), ("help_bonus", C(h["help_bonus"])),
				("party", new JsonArray(c.Main["member"].AsArray().Select((m, i) => (m, i)).Where(x => (long)x.m > 0).OrderBy(x => x.i != (int)c.Main["leader_index"])
					.Select(x => (JsonNode)(int)c.Card((long)x.m)["base_id"]).ToArray())),
				("next_map_area_id", C(c.A["next_map_area_id"])), ("last_clear_episode", C(c.A["last_clear_episode"])),
				("slot_lot_all_ticket", C(c.A["slot_lot_all_ticket"])), ("slot_lot_single_ticket", C(c.A["slot_lot_single_ticket"])),
				("raid_event_info", C(c.A["raid_event_info"])), ("info_message", C(h["info_message"])), ("caltavan_story_list", C(h["caltavan_story_list"])),
				("tournament_home_info", R(("tournament_info", C(t["detail"]["tournament_info"])), ("tournament_round_info", C(t["detail"]["tournament_round_info"][0])),
					("ranking", C(c.A["tournament"]["record"]["rank_order"])), ("is_entry", C(c.A["tournament"]["is_entry"])), ("round_max", t["detail"]["tournament_round_info"].AsArray().Count))));
		},
		["TutorialStatus"] = c => {
			string s = c.Str("status");
			if (s.Any(ch => ch != '0' && ch != '1')) throw new Fail(1, "bad status");
			c.U["tutorial_status"] = s;
			return R();
		},
		["TutorialQuestEntry"] = c => {
			var t = c.S.M("tutorial");
			c.A["tutorial_step"] = Math.Max(1, (int)c.A["tutorial_step"]);
			return R(("prologue_quest_id", C(t["prologue_quest_id"])), ("start_area_id", C(t["start_area_id"])),
				("drama_list", new JsonArray(t["drama_ids"].AsArray().Select(d => C(c.S.M("dramas")[(string)d])).ToArray())),
				("prologue_anime", C(t["prologue_anime"])), ("opening_anime", C(t["opening_anime"])), ("battle_movie", C(t["battle_movie"])), ("user_data", C(c.U)));
		},
		["UserRename"] = c => {
			string name = c.Str("name").Trim(), msg = c.Str("message");
			if (name.Length == 0 || name.Length > 10) throw new Fail(1, "name must be 1 to 10 characters");
			c.U["name"] = name;
			c.U["message"] = msg;
			return R(("name", name), ("message", msg));
		},
		["UserRecoverAp"] = c => Recover(c, 1, c.Int("type")),
		["UserRecoverBp"] = c => Recover(c, 2, c.Int("type") == 0 ? 0 : (int)c.S.M("recover")["items"][1]),
		["UserRecoverTp"] = c => { var r = Recover(c, 3, (int)c.S.M("recover")["items"][2]); r.Remove("cp_num"); return r; },
		["ItemList"] = c => R(("item_list", C(c.A["items"]))),

		// --- map, quests, battle ---
		["MapArea"] = c => {
			int area = c.Int("area_id");
			var m = c.S.M("maps")[area.ToString()] ?? throw new Fail(1, "unknown area " + area);
			if (!c.S.M("areas").AsArray().Any(a => (int)a["area_id"] == area && (int)a["is_open"] == 1)) throw new Fail(1, "area not open");
			return R(("map_data", C(m)), ("quest_list", Quests(c, area)), ("leader_character_id", C(c.Leader(c.A)["base_id"])),
				("next_map_area_id", C(c.A["next_map_area_id"])), ("raid_event_info", C(c.A["raid_event_info"])), ("user_data", C(c.U)), ("popup_list", new JsonArray()));
		},
		["QuestDramaList"] = c => R(("drama_list", new JsonArray(Rule(c, c.Long("quest_id"))["drama_ids"].AsArray().Select(d => C(c.S.M("dramas")[(string)d])).ToArray()))),
		["DramaView"] = c => R(("drama", C(c.S.M("dramas")[c.Long("drama_id").ToString()] ?? throw new Fail(1, "unknown drama")))),
		["ScenarioList"] = c => {
			var eps = C(c.S.M("episodes")[c.Int("scenario_type").ToString()] ?? throw new Fail(1, "unknown scenario type")).AsArray();
			foreach (var e in eps) {
				foreach (var s in e["stage"].AsArray()) s["is_clear"] = c.A["cleared"].AsArray().Any(x => (int)x == (int)s["quest_id"]) ? 1 : 0;
				e["is_clear"] = e["stage"].AsArray().All(s => (int)s["is_clear"] == 1) ? 1 : 0;
			}
			return R(("episode", eps));
		},
		["AnimeList"] = c => R(("anime_list", C(c.S.M("anime")))),
		["common/GetBchPlayerParam"] = c => {
			var an = Find(c.S.M("anime"), "id", c.Long("pv_c"), "anime");
			return R(("pid", C(c.S.M("bch")["pid"])), ("plyr_ssn", c.Session ?? ""), ("page_ssn", c.Int("pt") + "-" + c.S.NextId()),
				("d", C(an["thumbnail"])), ("bk", C(c.S.M("bch")["bk"])));
		},
		["UserHelp"] = c => {
			c.Long("qid");
			c.Int("help_type");
			return R(("helper_list", new JsonArray(Others(c).OrderByDescending(a => c.A["follows"].AsArray().Any(f => (int)f == (int)a["user"]["user_id"])).Select(a => (JsonNode)Friend(c, a)).ToArray())));
		},
		["QuestEntry"] = c => {
			long qid = c.Long("qid");
			var quest = Quest(c, qid);
			var rule = Rule(c, qid);
			c.Int("type");
			long fid = c.Long("fid");
			if (fid != 0) ByUserId(c, fid);
			var party = Party(c, c.Long("pt"));
			var ap = TimeRecover(c, 1);
			if ((int)ap["val"] < (int)quest["ap"]) throw new Fail(1, "not enough AP");
			// A boss quest takes one of the boss tries (TP) too.
			var tp = TimeRecover(c, 3);
			bool boss = (int)quest["type"] == 3;
			if (boss && (int)tp["val"] < 1) throw new Fail(1, "no boss tries left");
			ap["val"] = (int)ap["val"] - (int)quest["ap"];
			if (boss) tp["val"] = (int)tp["val"] - 1;
			c.A["battle"] = R(("kind", "quest"), ("id", qid), ("party", C(party)), ("fid", fid));
			return R(("battle_information", Battle(c, qid, party, fid)), ("drama", C(c.S.M("dramas")[(string)rule["drama_ids"][0]])), ("cp_num", C(c.U["cp_num"])),
				("revive_item_num", c.S.ItemCount(c.A, (int)c.S.M("recover")["continue_item"])), ("time_recover", C(c.U["time_recover"])), ("title", C(rule["title"])));
		},
		["UserContinue"] = c => {
			if (c.A["battle"] == null) throw new Fail(1, "no battle in progress");
			if (c.Int("type") != 0) c.S.AddItem(c.A, (int)c.S.M("recover")["continue_item"], -1);
			else c.Pay("cp_num", (int)c.S.M("recover")["cp"]);
			return R(("battlepiece_drop_rate", C(c.S.M("battles")[c.A["battle"]["id"].ToString()]?["battlepiece_drop_rate"]) ?? 0),
				("cp_num", C(c.U["cp_num"])), ("item_num", c.S.ItemCount(c.A, (int)c.S.M("recover")["continue_item"])));
		},
		["QuestResult"] = c => {
			long qid = c.Long("qid");
			var b = c.A["battle"];
			if (b == null || (string)b["kind"] != "quest" || (long)b["id"] != qid) throw new Fail(1, "quest " + qid + " was not entered");
			bool win = c.Int("res") == 1;
			var missions = new[] { c.Int("m1_clear"), c.Int("m2_clear"), c.Int("m3_clear") };
			int damage = c.Int("damage");
			string sk = qid.ToString();
			if (damage > ((int?)c.A["boss_scores"][sk] ?? 0)) c.A["boss_scores"][sk] = damage;
			var rule = Rule(c, qid);
			var before = C(c.U);
			var members = b["party"]["member"].AsArray().Where(m => (long)m > 0).Select(m => c.Card((long)m)).ToList();
			var cardsBefore = Arr(members);
			var drops = new JsonArray();
			var missionReward = new JsonArray();
			var clearReward = new JsonArray();
			int exp = 0, gold = 0, cardExp = 0, fexp = 0;
			if (win) {
				exp = (int)rule["exp"]; gold = (int)rule["gold"]; cardExp = (int)rule["card_exp"]; fexp = (int)rule["friendship_exp"];
				c.U["gold_num"] = (int)c.U["gold_num"] + gold;
				c.U["exp"] = (int)c.U["exp"] + exp;
				while ((int)c.U["exp"] >= (int)c.U["next_exp"]) {
					c.U["exp"] = (int)c.U["exp"] - (int)c.U["next_exp"];
					c.U["rank"] = (int)c.U["rank"] + 1;
					c.U["next_exp"] = (int)c.U["rank"] * 100;
				}
				foreach (var k in members) c.S.AddCardExp(k, cardExp, fexp);
				foreach (var p in rule["drop"].AsArray()) drops.Add(Prize(p));
				GrantAll(c, rule["drop"]);
				var cleared = c.A["cleared"].AsArray();
				if (!cleared.Any(x => (int)x == qid)) {
					cleared.Add((int)qid);
					foreach (var p in rule["clear_reward"].AsArray()) clearReward.Add(Prize(p));
					GrantAll(c, rule["clear_reward"]);
					c.A["next_map_area_id"] = C(rule["next_map_area_id"]);
				}
				var qm = Quest(c, qid)["mission"].AsArray();
				for (int i = 0; i < qm.Count && i < 3; i++)
					if (missions[i] == 1) { missionReward.Add(R(("mission_id", C(qm[i]["mission_id"])), ("prize", C(qm[i]["prize"])))); c.S.Grant(c.A, (int)qm[i]["prize"]["type"], (int)qm[i]["prize"]["id"], (int)qm[i]["prize"]["num"]); }
				int step = (int)c.A["tutorial_step"];
				if (step >= 1 && step <= 2) c.A["tutorial_step"] = step + 1;
			}
			var fid = (long)b["fid"];
			c.A.Remove("battle");
			return R(("add_exp", exp), ("add_card_exp", cardExp), ("add_friendship_exp", fexp), ("add_gold", gold), ("party", C(b["party"])),
				("friend", fid != 0 ? Friend(c, ByUserId(c, fid)) : null), ("user_data_before", before), ("user_data_after", C(c.U)),
				("next_map_area_id", C(c.A["next_map_area_id"])), ("drama", C(c.S.M("dramas")[(string)rule["drama_ids"][0]])),
				("card_before", cardsBefore), ("card_after", Arr(members)), ("mission_reward", missionReward), ("drop_card_list", new JsonArray()),
				("drop_battlepiece_list", new JsonArray()), ("drop_prize_list", drops), ("clear_reward", clearReward), ("is_appear_raid_boss", 0),
				("open_character_quest_list", new JsonArray()), ("result_event", new JsonArray()), ("quest_character_id", C(Quest(c, qid)["character_id"])),
				// is_present: prizes over the limits sent to the present box; every prize goes to the account here.
				("open_ability_id", 0), ("is_present", 0));
		},

		// --- cards, parties ---
		["CardList"] = c => { c.Int("party"); return R(("card_list", C(c.Cards)), ("party_list", C(c.A["parties"]))); },
		["AlbumCardList"] = c => {
			c.Int("type");
			var owned = c.Cards.GroupBy(k => (int)k["base_id"]);
			return R(("list", new JsonArray(owned.Select(g => (JsonNode)R(("base_id", g.Key), ("ability_count", g.Sum(k => (int)k["open_ability_num"])),
				("friendship_level", g.Max(k => (int)k["friendship_level"])), ("chara_quest_list", new JsonArray()))).ToArray())));
		},
		["CardLock"] = c => {
			var lk = c.Longs("lock_list").Select(c.Card).ToList();
			var ul = c.Longs("unlock_list").Select(c.Card).ToList();
			foreach (var k in lk) k["is_lock"] = 1;
			foreach (var k in ul) k["is_lock"] = 0;
			return R();
		},
		["CardSell"] = c => {
			var ids = c.Longs("card_list");
			if (ids.Count == 0) throw new Fail(1, "missing parameter card_list");
			var list = TakeCards(c, ids);
			int money = list.Sum(k => (int)k["sell_price"]), ring = list.Sum(k => (int)k["sell_ring"]);
			Remove(c, list);
			c.U["gold_num"] = (int)c.U["gold_num"] + money;
			c.U["ring_num"] = (int)c.U["ring_num"] + ring;
			return R(("card_list", C(c.Cards)), ("get_money", money), ("get_ring", ring), ("total_money", C(c.U["gold_num"])), ("total_ring", C(c.U["ring_num"])));
		},
		["CardComposeSimulate"] = c => {
			var b = c.Card(c.Long("base_id"));
			var mats = TakeCards(c, c.Longs("material_list"), (long)b["card_id"]);
			if (mats.Count == 0) throw new Fail(1, "missing parameter material_list");
			var after = C(b);
			int exp = ComposeExp(mats), fexp = 10 * mats.Count(m => (int)m["base_id"] == (int)b["base_id"]);
			c.S.AddCardExp(after, exp, fexp);
			return R(("before_data", C(b)), ("after_data", after), ("add_exp", exp), ("add_friendship_exp", fexp));
		},
		["CardCompose"] = c => {
			var b = c.Card(c.Long("base_id"));
			var mats = TakeCards(c, c.Longs("material_list"), (long)b["card_id"]);
			if (mats.Count == 0) throw new Fail(1, "missing parameter material_list");
			c.Pay("gold_num", 100 * mats.Count * (int)b["level"]);
			var before = C(b);
			c.S.AddCardExp(b, ComposeExp(mats), 10 * mats.Count(m => (int)m["base_id"] == (int)b["base_id"]));
			Remove(c, mats);
			return R(("card_list", C(c.Cards)), ("result", 1), ("money", C(c.U["gold_num"])), ("before_data", before), ("after_data", C(b)),
				("open_character_quest", R(("area_name", ""), ("place_name", ""), ("quest_name", ""))));
		},
		["CardEvolve"] = c => {
			var b = c.Card(c.Long("base_id"));
			var ev = Find(c.S.M("base_data")["evolve_base"], "evolve_id", c.Long("evolve_id"), "evolution");
			if (!c.S.CharacterBase((int)b["base_id"])["evolution_id"].AsArray().Any(e => (int)e == (int)ev["evolve_id"])) throw new Fail(1, "card cannot take this evolution");
			var mats = new List<JsonNode>();
			foreach (var mid in ev["material_id"].AsArray())
				mats.Add(c.Cards.FirstOrDefault(k => (int)k["base_id"] == (int)mid && !mats.Contains(k) && k != b && (int)k["is_lock"] == 0 && !c.InParty((long)k["card_id"])) ?? throw new Fail(1, "missing material " + mid));
			c.Pay("gold_num", (int)ev["need_gold"]);
			Remove(c, mats);
			var before = C(b);
			var fresh = c.S.NewCard((int)ev["after_id"], (int)b["card_type"]);
			foreach (var kv in fresh.ToList()) if (kv.Key != "card_id" && kv.Key != "slot" && kv.Key != "is_lock") b[kv.Key] = C(kv.Value);
			return R(("card_list", C(c.Cards)), ("money", C(c.U["gold_num"])), ("before_data", before), ("after_data", C(b)));
		},
		["AbilitySlotSet"] = c => {
			var b = c.Card(c.Long("base_id"));
			var slot = b["slot"].AsArray().ElementAtOrDefault(c.Int("slot_no")) ?? throw new Fail(1, "unknown slot");
			if ((int)slot["is_slot_open"] != 1) throw new Fail(1, "slot is closed");
			long addId = c.Long("add_id");
			JsonNode ability = R(("ability_id", 0), ("ability_level", 0));
			if (addId != 0) {
				var add = c.Card(addId);
				if (addId == (long)b["card_id"] || ((int)add["card_type"] == 0 && c.InParty(addId))) throw new Fail(1, "card " + addId + " cannot be used");
				// The client takes an ability card's base id as its ability id, and a character card's
				// friendship ability at its skill level (the list's Character mode).
				ability = (int)add["card_type"] == 0
					? R(("ability_id", C(c.S.CharacterBase((int)add["base_id"])["friendship_ability_id"])), ("ability_level", C(add["skill_lv"])))
					: R(("ability_id", C(add["base_id"])), ("ability_level", C(add["level"])));
				// A card moved from another slot leaves it.
				foreach (var old in c.Cards.SelectMany(k => k["slot"].AsArray()).Where(s => (long)s["card_id"] == addId).ToList()) {
					old["card_id"] = 0L;
					old["ability"] = R(("ability_id", 0), ("ability_level", 0));
				}
			}
			slot["card_id"] = addId;
			slot["ability"] = ability;
			return R(("card_data", C(b)));
		},
		["AbilitySlotTypeChange"] = c => {
			// item_id is what the draw costs (slot_items: friend ring, all-slot ticket, single-slot ticket);
			// slot_no is the slot of a single draw, -1 for all slots.
			var b = c.Card(c.Long("card_id"));
			var r = c.S.M("recover");
			int no = c.Int("slot_no"), item = c.Int("item_id");
			var slots = b["slot"].AsArray().Where((s, i) => no < 0 || i == no).ToList();
			bool single = item == (int)r["slot_items"][2];
			if (slots.Count == 0 || single != (no >= 0)) throw new Fail(1, "unknown slot");
			if (item == (int)r["slot_items"][0]) c.Pay("ring_num", (int)r["slot_ring"]);
			else if (single || item == (int)r["slot_items"][1]) {
				string k = single ? "slot_lot_single_ticket" : "slot_lot_all_ticket";
				if ((int)c.A[k] < 1) throw new Fail(1, "no ticket");
				c.A[k] = (int)c.A[k] - 1;
			} else throw new Fail(1, "unknown item " + item);
			foreach (var slot in slots) slot["type"] = 1 + c.S.Rng.Next((int)r["slot_types"]);
			return R(("card_data", C(b)), ("ring_num", C(c.U["ring_num"])), ("slot_lot_all_ticket", C(c.A["slot_lot_all_ticket"])), ("slot_lot_single_ticket", C(c.A["slot_lot_single_ticket"])));
		},
		["PartyList"] = c => R(("cost_max", C(c.U["cost_max"])), ("main_party", C(c.A["main_party"])), ("party_list", C(c.A["parties"])),
			("card_list", C(c.Cards)), ("is_tutorial", (int)c.A["tutorial_step"] < 5 ? 1 : 0)),
		// A party member is a card id, -1 for an empty slot or 0 for the helper's slot.
		["PartySet"] = c => {
			int main = c.Int("main_party");
			var parties = new JsonArray();
			for (int p = 0; p < 5; p++) {
				var member = new JsonArray();
				for (int i = 0; i < 6; i++) {
					long id = c.Long("party" + p + "_" + i);
					if (id > 0) c.Card(id);
					else if (id < -1) throw new Fail(1, "unknown card " + id);
					member.Add(id);
				}
				int leader = c.Int("party" + p + "_leader");
				if (leader < 0 || leader > 5 || (p == main && (long)member[leader] <= 0)) throw new Fail(1, "bad leader in party " + p);
				parties.Add(R(("member", member), ("leader_index", leader)));
			}
			if (main < 0 || main > 4) throw new Fail(1, "bad main_party");
			c.A["parties"] = parties;
			c.A["main_party"] = main;
			if ((int)c.A["tutorial_step"] == 4) c.A["tutorial_step"] = 5;
			return R();
		},

		// --- friends, presents ---
		["FollowList"] = c => R(("follow_list", new JsonArray(c.A["follows"].AsArray().Select(f => (JsonNode)Friend(c, ByUserId(c, (int)f))).ToArray()))),
		["FollowerList"] = c => {
			int limit = c.Int("limit"), me = (int)c.U["user_id"];
			return R(("follower_list", new JsonArray(c.S.Accounts.Values.Where(a => a["follows"].AsArray().Any(f => (int)f == me)).Take(limit).Select(a => (JsonNode)Friend(c, a)).ToArray())));
		},
		["FriendSearch"] = c => {
			long code = c.Long("fcode");
			var a = c.S.Accounts.Values.FirstOrDefault(x => (int)x["user"]["friend_code"] == code && x["cards"].AsArray().Count > 0) ?? throw new Fail(1, "no user with that friend code");
			return R(("friend", Friend(c, a)));
		},
		["Follow"] = c => {
			var a = ByUserId(c, c.Long("fid"));
			var f = c.A["follows"].AsArray();
			if (a == c.A || f.Any(x => (int)x == (int)a["user"]["user_id"])) throw new Fail(1, "cannot follow this user");
			if (f.Count >= (int)c.U["follow_max"]) throw new Fail(1, "follow list is full");
			f.Add((int)a["user"]["user_id"]);
			c.U["follow_num"] = f.Count;
			a["user"]["follower_num"] = (int)a["user"]["follower_num"] + 1;
			return R(("follow", Friend(c, a)), ("follow_num", C(c.U["follow_num"])), ("follower_num", C(c.U["follower_num"])));
		},
		["FollowRelease"] = c => {
			var a = ByUserId(c, c.Long("fid"));
			var f = c.A["follows"].AsArray();
			var e = f.FirstOrDefault(x => (int)x == (int)a["user"]["user_id"]) ?? throw new Fail(1, "not following this user");
			f.Remove(e);
			c.U["follow_num"] = f.Count;
			a["user"]["follower_num"] = (int)a["user"]["follower_num"] - 1;
			return R(("follow_num", C(c.U["follow_num"])), ("follower_num", C(c.U["follower_num"])));
		},
		["PresentList"] = c => R(("present_list", C(c.A["presents"]))),
		["PresentRecv"] = c => {
			var ids = c.Longs("uniq_id");
			if (ids.Count == 0) throw new Fail(1, "missing parameter uniq_id");
			var list = ids.Select(id => Find(c.A["presents"], "present_id", id, "present")).ToList();
			var made = new JsonArray();
			int failed = 0;
			foreach (var p in list) {
				bool isCard = (int)p["type"] == 1 || (int)p["type"] == 2 || (int)p["type"] == 7;
				if (isCard && c.Cards.Count + (int)p["num"] > (int)c.U["character_card_max"]) { failed = 1; continue; }
				foreach (var k in c.S.Grant(c.A, (int)p["type"], (int)p["id"], (int)p["num"])) made.Add(C(k));
				c.A["presents"].AsArray().Remove(p);
			}
			return R(("present_list", C(c.A["presents"])), ("user_data", C(c.U)), ("card_list", made), ("is_receive_faild", failed));
		},

		// --- gacha, ring, shop ---
		["Gacha"] = c => {
			var g = c.S.M("gacha");
			var packs = C(g["packs"]).AsArray();
			foreach (var p in packs) p["ticket_num"] = c.S.ItemCount(c.A, (int)p["g1_ticket_id"]);
			return R(("cp_num", C(c.U["cp_num"])), ("ticket_num", c.S.ItemCount(c.A, (int)g["ticket_item"])), ("sp_ticket_num", c.S.ItemCount(c.A, (int)g["sp_ticket_item"])),
				("coin_normal_num", C(c.U["gold_num"])), ("coin_raid_num", C(c.A["event_point"])), ("ring_num", C(c.U["ring_num"])), ("packs", packs),
				("is_tutorial", (int)c.A["tutorial_step"] == 3 ? 1 : 0), ("is_sp_product", 0), ("pickup_list", C(g["pickup_list"])));
		},
		["GachaExec"] = c => {
			var g = c.S.M("gacha");
			long id = c.Long("gacha_id");
			var pack = Find(g["packs"], "id", id, "gacha");
			// c is the number of draws (the client's gasha_count): the option drawing that many.
			int n = c.Int("c"), lot = (int)pack["g1_multi_num"] == n ? 1 : (int)pack["g2_multi_num"] == n ? 2 : 0;
			if (lot == 0) throw new Fail(1, "bad parameter c");
			bool first = c.Int("first") == 1;
			string k = "g" + lot + "_";
			int type = (int)pack[k + "type"], price = (int)pack[k + "point"], count = (int)pack[k + "multi_num"];
			if (first && (int)c.A["tutorial_step"] == 3) { price = 0; c.A["tutorial_step"] = 4; }
			if (type == 2) c.S.AddItem(c.A, (int)pack[k + "ticket_id"], -price);
			else c.Pay(type == 6 ? "gold_num" : type == 7 ? "ring_num" : "cp_num", price);
			var pool = g["pools"][id.ToString()].AsArray();
			var prizes = new JsonArray();
			for (int i = 0; i < count; i++) {
				int baseId = (int)pool[c.S.Rng.Next(pool.Count)];
				bool isNew = !c.Cards.Any(x => (int)x["base_id"] == baseId);
				c.S.Grant(c.A, 1, baseId, 1);
				prizes.Add(R(("type", 1), ("base_id", baseId), ("is_new", isNew ? 1 : 0)));
			}
			return R(("cp_num", C(c.U["cp_num"])), ("ticket_num", c.S.ItemCount(c.A, (int)g["ticket_item"])), ("sp_ticket_num", c.S.ItemCount(c.A, (int)g["sp_ticket_item"])),
				("coin_normal_num", C(c.U["gold_num"])), ("coin_raid_num", C(c.A["event_point"])), ("ring_num", C(c.U["ring_num"])), ("is_present_box", 0), ("card_list", prizes),
				("battle_gacha_result", R(("is_win", 0), ("chara_base_id", 0), ("win_rate", 0))));
		},
		["Ring"] = c => R(("list", C(c.S.M("ring")["list"])), ("packs", C(c.S.M("ring")["packs"])), ("ring_num", C(c.U["ring_num"])), ("banner_id", C(c.S.M("ring")["banner_id"]))),
		["RingChangeExec"] = c => {
			var item = Find(c.S.M("ring")["list"], "shopitem_id", c.Long("ring_id"), "ring item");
			c.Pay("ring_num", (int)item["price"]);
			foreach (var i in item["item_list"].AsArray()) c.S.Grant(c.A, (int)i["type"], (int)i["id"], (int)i["num"]);
			return R(("ring_num", C(c.U["ring_num"])));
		},
		["ShopList"] = c => {
			var list = C(c.S.M("shop")).AsArray();
			foreach (var i in list) i["bought_num"] = (int?)c.A["bought"][i["shopitem_id"].ToString()] ?? 0;
			return R(("list", list));
		},
		["ShopBuy"] = c => {
			var item = Find(c.S.M("shop"), "shopitem_id", c.Long("shopitem_id"), "shop item");
			string key = item["shopitem_id"].ToString();
			int bought = (int?)c.A["bought"][key] ?? 0;
			if ((int)item["limit"] > 0 && bought >= (int)item["limit"]) throw new Fail(1, "purchase limit reached");
			if ((int)item["shopitem_effect"] == 2) throw new Fail(1, "card box extensions are bought with CardExtend");
			c.Pay("cp_num", (int)item["price"]);
			foreach (var i in item["item_list"].AsArray()) c.S.Grant(c.A, (int)i["type"], (int)i["id"], (int)i["num"]);
			c.A["bought"][key] = bought + 1;
			return R(("cp_num", C(c.U["cp_num"])));
		},
		["CardExtend"] = c => {
			var item = Find(c.S.M("shop"), "shopitem_id", c.Long("shopitem_id"), "shop item");
			if ((int)item["shopitem_effect"] != 2) throw new Fail(1, "not a card box extension");
			c.Pay("cp_num", (int)item["price"]);
			c.U["character_card_max"] = (int)c.U["character_card_max"] + (int)item["item_list"][0]["num"];
			return R(("card_max", C(c.U["character_card_max"])), ("cp_num", C(c.U["cp_num"])));
		},

		// --- in-app purchase: the store stand-in never pays, so no receipt ever verifies ---
		["iap/CpProductList"] = c => { c.Int("platform"); c.Int("store"); return R(("product_list", C(c.S.M("iap")["products"])), ("banner_image_file", C(c.S.M("iap")["banner_image_file"]))); },
		["iap/CpBuyCheck"] = c => {
			c.Int("platform"); c.Int("store");
			Product(c);
			return R(("is_cp_buy", c.A["birth"] != null ? 1 : 0), ("message", c.A["birth"] != null ? "" : (string)c.S.M("iap")["age_message"]));
		},
		["iap/StartIapPurchaseGoogle"] = StartPurchase,
		["iap/StartIapPurchaseApple"] = StartPurchase,
		["iap/ConfirmIapUnderAge"] = c => {
			if (c.Str("uuid") != ((string)c.A["uuid"] ?? c.Str("uuid"))) throw new Fail(1, "wrong device");
			var p = c.A["purchase"] ?? throw new Fail(1, "no purchase in progress");
			return R(("item_id", C(p["item_id"])), ("uniq_id", C(p["uniq_id"])));
		},
		["iap/UserAgeChangeExec"] = c => {
			int y = c.Int("year"), m = c.Int("month");
			if (m < 1 || m > 12 || y < 1900 || y > DateTime.UtcNow.Year) throw new Fail(1, "bad birth date");
			c.A["birth"] = y * 100 + m;
			return R(("limit", Limit(c)));
		},
		["iap/CompleteIapPurchaseGoogle"] = CompletePurchase,
		["iap/CompleteIapPurchaseApple"] = CompletePurchase,

		// --- battle pieces ---
		["BattlepieceList"] = c => R(("battlepiece_list", C(c.A["battlepieces"])), ("material_list", C(c.A["materials"])), ("campaign_type", 0), ("equip_list", C(c.A["equip"]))),
		["UserBattlepiece"] = c => {
			// The client sends its whole state (bp: the equip slots, 0 an empty one) and leaves out an
			// empty list: no bp means nothing equipped.
			var eq = c.Longs("bp");
			foreach (var id in eq.Where(x => x != 0).Concat(c.Longs("lk"))) Find(c.A["battlepieces"], "battlepiece_id", id, "battle piece");
			if (eq.Count(x => x != 0) > (int)c.U["battlepiece_open"]) throw new Fail(1, "too many battle pieces");
			c.A["equip"] = new JsonArray(eq.Select(x => (JsonNode)x).ToArray());
			var lk = c.Longs("lk");
			foreach (var p in c.A["battlepieces"].AsArray()) p["is_lock"] = lk.Contains((long)p["battlepiece_id"]) ? 1 : 0;
			return R(("battlepiece_list", C(c.A["battlepieces"])));
		},
		["BattlepieceSell"] = c => {
			var ids = c.Longs("bp");
			if (ids.Count == 0) throw new Fail(1, "missing parameter bp");
			var list = ids.Distinct().Select(id => Find(c.A["battlepieces"], "battlepiece_id", id, "battle piece")).ToList();
			if (list.Any(p => (int)p["is_lock"] != 0 || c.A["equip"].AsArray().Any(e => (long)e == (long)p["battlepiece_id"]))) throw new Fail(1, "battle piece in use");
			int money = list.Sum(p => (int)p["sell_price"]), ring = list.Sum(p => (int)p["sell_ring"]);
			foreach (var p in list) c.A["battlepieces"].AsArray().Remove(p);
			c.U["gold_num"] = (int)c.U["gold_num"] + money;
			c.U["ring_num"] = (int)c.U["ring_num"] + ring;
			return R(("battlepiece_list", C(c.A["battlepieces"])), ("money", C(c.U["gold_num"])), ("ring", C(c.U["ring_num"])), ("get_money", money), ("get_ring", ring));
		},
		["BattlepieceCombineComplete"] = c => {
			var p = Find(c.A["battlepieces"], "battlepiece_id", c.Long("tgt_id"), "battle piece");
			var before = C(p);
			int exp = 0, gold = 0;
			foreach (var (size, mid) in new[] { ("s", 1), ("m", 2), ("l", 3) }) {
				int n = c.Int("material_" + size);
				var m = Find(c.A["materials"], "material_id", mid, "material");
				if (n < 0 || n > (int)m["material_num"]) throw new Fail(1, "not enough materials");
				m["material_num"] = (int)m["material_num"] - n;
				exp += n * (int)m["material_value"];
				gold += n * (int)m["material_consume_gold"];
			}
			c.Pay("gold_num", gold);
			int e = (int)p["exp"] + exp;
			while (e >= (int)p["next_exp"]) { e -= (int)p["next_exp"]; p["level"] = (int)p["level"] + 1; p["next_exp"] = (int)p["level"] * 100; }
			p["exp"] = e;
			int num(int id) => (int)Find(c.A["materials"], "material_id", id, "material")["material_num"];
			return R(("before", before), ("after", C(p)), ("battlepiece_list", C(c.A["battlepieces"])), ("material_s_num", num(1)), ("material_m_num", num(2)),
				("material_l_num", num(3)), ("money", C(c.U["gold_num"])));
		},

		// --- boss battle ---
		["BossBattleList"] = c => R(("area_list", BossAreas(c))),
		["BossBattleGetQuestData"] = c => {
			long qid = c.Long("quest_id");
			var boss = BossAreas(c).AsArray().SelectMany(a => a["boss_list"].AsArray()).FirstOrDefault(b => b["quest_list"].AsArray().Any(q => (long)q["quest"]["quest_id"] == qid))
				?? throw new Fail(110, "unknown boss quest " + qid);
			var rank = c.S.Accounts.Values.Where(a => a["cards"].AsArray().Count > 0).Select(a => (a, s: (int?)a["boss_scores"][qid.ToString()] ?? 0)).Where(x => x.s > 0)
				.OrderByDescending(x => x.s).Select((x, i) => (JsonNode)R(("score", x.s), ("ranking", i + 1), ("user_data", Friend(c, x.a)))).ToArray();
			return R(("boss_data", C(boss)), ("ranking", new JsonArray(rank)));
		},

		// --- raid ---
		["RaidList"] = c => R(("event_info", C(c.A["raid_event_info"])), ("raid_boss_list", C(c.S.M("raid")["bosses"])), ("defeat_count", C(c.A["raid_defeat_count"])),
			("next_reward_count", C(c.S.M("raid")["reward_every"])), ("is_enable_support_attack", c.A["follows"].AsArray().Count > 0 ? 1 : 0)),
		["RaidSetStatus"] = c => {
			int type = c.Int("limit_type"), sel = c.Int("limit_select");
			var info = c.A["raid_event_info"];
			if (!info["limit_list"].AsArray().Any(x => (int)x == sel)) throw new Fail(1, "bad limit_select");
			info["limit_type"] = type;
			info["limit_select"] = sel;
			return R();
		},
		["RaidEntry"] = c => {
			var boss = Find(c.S.M("raid")["bosses"], "raid_boss_id", c.Long("raid_boss_id"), "raid boss");
			if ((int)boss["raid_boss_hp"] <= 0) throw new Fail(1, "raid boss already defeated");
			int power = c.Int("use_power");
			var bp = TimeRecover(c, 2);
			if (power < 1 || (int)bp["val"] < power) throw new Fail(1, "not enough BP");
			bp["val"] = (int)bp["val"] - power;
			long fid = c.Long("fid");
			if (fid != 0) ByUserId(c, fid);
			var party = Party(c, c.Long("pt"));
			c.A["battle"] = R(("kind", "raid"), ("id", C(boss["raid_boss_id"])), ("party", C(party)), ("fid", fid));
			var support = new JsonArray(c.A["follows"].AsArray().Take((int)c.S.M("raid")["support_max"]).Select(f => ByUserId(c, (int)f))
				.Select(a => (JsonNode)R(("user_name", C(a["user"]["name"])), ("character_data", Fighter(c, c.Leader(a), 0)))).ToArray());
			return R(("battle_information", Battle(c, (long)c.S.M("raid")["quest_id"], party, fid)), ("support_attack_list", support));
		},
		["RaidResult"] = c => {
			long id = c.Long("raid_boss_id");
			var b = c.A["battle"];
			if (b == null || (string)b["kind"] != "raid" || (long)b["id"] != id) throw new Fail(1, "raid boss " + id + " was not entered");
			var boss = Find(c.S.M("raid")["bosses"], "raid_boss_id", id, "raid boss");
			int dmg = Math.Max(0, c.Int("damage"));
			c.Int("result");
			var before = C(c.U);
			var members = b["party"]["member"].AsArray().Where(m => (long)m > 0).Select(m => c.Card((long)m)).ToList();
			var cardsBefore = Arr(members);
			boss["raid_boss_hp"] = Math.Max(0, (int)boss["raid_boss_hp"] - dmg);
			var helpers = boss["helper_list"].AsArray();
			var me = helpers.FirstOrDefault(h => (string)h["user_name"] == (string)c.U["name"]);
			if (me == null) helpers.Add(R(("user_name", C(c.U["name"])), ("damage", dmg))); else me["damage"] = (int)me["damage"] + dmg;
			int gold = (int)c.S.M("raid")["gold"], exp = (int)c.S.M("raid")["card_exp"];
			c.U["gold_num"] = (int)c.U["gold_num"] + gold;
			foreach (var k in members) c.S.AddCardExp(k, exp, 0);
			var fid = (long)b["fid"];
			c.A.Remove("battle");
			return R(("add_exp", 0), ("add_card_exp", exp), ("add_friendship_exp", 0), ("add_gold", gold), ("party", C(b["party"])),
				("friend", fid != 0 ? Friend(c, ByUserId(c, fid)) : null), ("user_data_before", before), ("user_data_after", C(c.U)),
				("card_before", cardsBefore), ("card_after", Arr(members)), ("drop_card_list", new JsonArray()), ("drop_battlepiece_list", new JsonArray()), ("drop_prize_list", new JsonArray()));
		},
		["RaidGetReward"] = c => {
			long id = c.Long("raid_boss_id");
			var boss = Find(c.S.M("raid")["bosses"], "raid_boss_id", id, "raid boss");
			if ((int)boss["raid_boss_hp"] > 0) throw new Fail(1, "raid boss not defeated");
			var got = c.A["raid_rewarded"].AsArray();
			if (got.Any(x => (long)x == id)) throw new Fail(1, "reward already received");
			bool owner = (string)boss["owner_user_name"] == (string)c.U["name"];
			var r = c.S.M("raid");
			int ownerCoin = owner ? (int)r["owner_coin"] : 0, entryCoin = boss["helper_list"].AsArray().Any(h => (string)h["user_name"] == (string)c.U["name"]) ? (int)r["entry_coin"] : 0;
			got.Add(id);
			c.A["event_point"] = (int)c.A["event_point"] + ownerCoin + entryCoin;
			c.A["raid_defeat_count"] = (int)c.A["raid_defeat_count"] + 1;
			return R(("owner_reward_coin_event_num", ownerCoin), ("entry_reward_coin_event_num", entryCoin), ("total_coin_event_num", C(c.A["event_point"])),
				("helper_list", C(boss["helper_list"])), ("defeat_count", C(c.A["raid_defeat_count"])), ("is_get_owner_defeat_reward", owner ? 1 : 0),
				("is_get_helper_defeat_reward", owner ? 0 : 1), ("is_appear_raid_boss", 0));
		},
		["RaidFriendHelpCall"] = c => {
			var ids = c.Longs("friend_id_list");
			if (ids.Count == 0) throw new Fail(1, "missing parameter friend_id_list");
			var boss = c.S.M("raid")["bosses"].AsArray().FirstOrDefault(b => (string)b["owner_user_name"] == (string)c.U["name"] && (int)b["raid_boss_hp"] > 0)
				?? throw new Fail(1, "no raid boss of yours to call help for");
			foreach (var f in ids) if (!c.A["follows"].AsArray().Any(x => (int)x == f)) throw new Fail(1, "not a friend " + f);
			boss["friend_help_flag"] = 1;
			return R();
		},
		["RaidFriendSupportAttackReply"] = c => {
			var names = c.A["follows"].AsArray().Take((int)c.S.M("raid")["support_max"]).Select(f => (JsonNode)(string)ByUserId(c, (int)f)["user"]["name"]).ToArray();
			int unit = (int)c.S.M("raid")["support_item_unit"];
			c.S.AddItem(c.A, (int)c.S.M("raid")["support_item"], unit * names.Length);
			return R(("friend_name_list", new JsonArray(names)), ("support_attack_count", names.Length), ("reward_item_unit", unit),
				("total_item_count", c.S.ItemCount(c.A, (int)c.S.M("raid")["support_item"])));
		},

		// --- PvP ---
		["PvpMenu"] = c => R(("card_data", Arr(c.Main["member"].AsArray().Where(m => (long)m > 0).Select(m => c.Card((long)m)))), ("party_data", C(c.Main)),
			("rule_url", ((string)c.S.M("pvp")["rule_url"]).Replace("{host}", c.Host)), ("pvp_data", C(c.A["pvp"])), ("medal_num", C(c.A["medal_num"])), ("mission", C(c.S.M("pvp")["mission"]))),
		["PvpFindBattleRival"] = c => {
			var others = Others(c).ToList();
			if (others.Count == 0) throw new Fail(1, "no rival found");
			var a = others[c.S.Rng.Next(others.Count)];
			c.A["rival"] = C(a["user"]["user_id"]);
			return R(("card_data", C(c.Leader(a))), ("user_rank", C(a["user"]["rank"])), ("pvp_rank", C(a["pvp"]["rank"])), ("user_name", C(a["user"]["name"])), ("user_id", C(a["user"]["user_id"])));
		},
		["PvpBattleEntry"] = c => {
			long uid = c.Long("user_id");
			if (c.A["rival"] == null || (int)c.A["rival"] != uid) throw new Fail(1, "not the rival found");
			var a = ByUserId(c, uid);
			var info = Battle(c, (long)c.S.M("pvp")["quest_id"], c.Main);
			info["enemy_wave"] = new JsonArray(R(("enemy", Fighters(c, a, a["parties"][(int)a["main_party"]]))));
			c.A["battle"] = R(("kind", "pvp"), ("id", uid));
			return R(("battle_information", info), ("enemy_battlepiece", new JsonArray()));
		},
		["PvpBattleResult"] = c => {
			var b = c.A["battle"];
			if (b == null || (string)b["kind"] != "pvp") throw new Fail(1, "no PvP battle in progress");
			bool win = c.Int("win") == 1;
			c.Int("m1_clear"); c.Int("m2_clear"); c.Int("m3_clear");
			var p = c.S.M("pvp");
			var before = C(c.A["pvp"]);
			int medal = win ? (int)p["win_medal"] : (int)p["lose_medal"];
			c.A["medal_num"] = (int)c.A["medal_num"] + medal;
			var rk = c.A["pvp"];
			rk["exp"] = (int)rk["exp"] + (win ? 10 : 2);
			while ((int)rk["exp"] >= (int)rk["next_exp"]) { rk["exp"] = (int)rk["exp"] - (int)rk["next_exp"]; rk["rank"] = (int)rk["rank"] + 1; }
			var reward = win ? Prize(p["reward"]) : R(("type", 0), ("id", 0), ("num", 0));
			if (win) c.S.Grant(c.A, (int)p["reward"]["type"], (int)p["reward"]["id"], (int)p["reward"]["num"]);
			c.A.Remove("battle");
			c.A.Remove("rival");
			return R(("reward", reward), ("get_medal", medal), ("before", before), ("after", C(rk)), ("mission_reward", new JsonArray()));
		},
		["PvpMedalShop"] = c => {
			var list = C(c.S.M("pvp")["medal_shop"]).AsArray();
			foreach (var i in list) i["remain_count"] = (int)i["remain_count"] - ((int?)c.A["medal_bought"][i["medal_shop_id"].ToString()] ?? 0);
			return R(("list", list), ("medal_num", C(c.A["medal_num"])), ("reset_time", C(c.S.M("pvp")["reset_time"])));
		},
		["MedalChangeExec"] = c => {
			var item = C(Find(c.S.M("pvp")["medal_shop"], "medal_shop_id", c.Long("medal_shop_id"), "medal shop item"));
			string key = item["medal_shop_id"].ToString();
			int bought = (int?)c.A["medal_bought"][key] ?? 0;
			if (bought >= (int)item["remain_count"]) throw new Fail(1, "sold out");
			if ((int)c.A["pvp"]["rank"] < (int)item["pvp_rank"]) throw new Fail(1, "PvP rank too low");
			if ((int)c.A["medal_num"] < (int)item["price"]) throw new Fail(1, "not enough medals");
			c.A["medal_num"] = (int)c.A["medal_num"] - (int)item["price"];
			GrantAll(c, item["prize_list"]);
			c.A["medal_bought"][key] = bought + 1;
			item["remain_count"] = (int)item["remain_count"] - bought - 1;
			return R(("medal_num", C(c.A["medal_num"])), ("medal_shop", item));
		},

		// --- tournament ---
		["TournamentDetail"] = c => {
			var t = c.S.M("tournament");
			var d = C(t["detail"]).AsObject();
			d["is_entry"] = C(c.A["tournament"]["is_entry"]);
			d["tournament_record"] = C(c.A["tournament"]["record"]);
			var u = c.U;
			return R(("tournament_detail", d), ("cost_max", C(u["cost_max"])), ("tournament_party", C(c.A["tournament"]["party"])), ("quest_party_list", C(c.A["parties"])),
				("card_list", C(c.Cards)), ("tournament_user_data", R(("name", C(u["name"])), ("rank", C(u["rank"])), ("exp", C(u["exp"])), ("next_exp", C(u["next_exp"])),
					("cp_num", C(u["cp_num"])), ("gold_num", C(u["gold_num"])), ("ring_num", C(u["ring_num"])), ("cost_max", C(u["cost_max"])),
					("character_card_max", C(u["character_card_max"])), ("ability_card_max", C(u["ability_card_max"])), ("battlepiece_max", C(u["battlepiece_max"])),
					("time_recover", C(u["time_recover"])))), ("round_battle_num", C(c.A["tournament"]["round_battle_num"])));
		},
		["TournamentEntry"] = c => {
			var t = Tour(c, c.Long("tournament_id"));
			bool re = c.Int("is_reentry") == 1;
			if ((int)t["is_entry"] == 1 && !re) throw new Fail(1, "already entered");
			if (!t["party"]["member"].AsArray().Any(m => (long)m != 0)) throw new Fail(1, "set a tournament party first");
			t["is_entry"] = 1;
			return R();
		},
		["TournamentPartyGet"] = c => R(("cost_max", C(c.U["cost_max"])), ("party", C(c.A["tournament"]["party"])), ("card_list", C(c.Cards))),
		["TournamentPartySet"] = c => {
			var member = new JsonArray(); var ai = new JsonArray(); var order = new JsonArray();
			for (int i = 0; i < 6; i++) {
				long id = Math.Max(0, c.Long("card_" + i)); // the client sends -1 for an empty slot
				if (id != 0) c.Card(id);
				member.Add(id);
				ai.Add(c.Params.TryGetValue("ai_" + i, out var v) && v.Count > 0 ? v[0] : "");
				order.Add(c.Int("order_" + i));
			}
			int leader = c.Int("leader");
			if (leader < 0 || leader > 5 || (long)member[leader] == 0) throw new Fail(1, "bad leader");
			c.A["tournament"]["party"] = R(("member", member), ("ai", ai), ("order", order), ("leader_index", leader), ("connect_limit", c.Int("connect_limit")));
			return R();
		},
		["TournamentBattle"] = c => {
			var t = Tour(c, c.Long("tournament_id"));
			if ((int)t["is_entry"] != 1) throw new Fail(1, "not entered");
			var info = c.S.M("tournament")["detail"]["tournament_info"];
			if (c.Int("round_no") != (int)info["round_no"]) throw new Fail(1, "round not open");
			if ((int)t["round_battle_num"] >= (int)c.S.M("tournament")["detail"]["tournament_round_info"][(int)info["round_no"] - 1]["battle_limit"]) throw new Fail(1, "no battles left this round");
			if (t["unfinished"] != null) throw new Fail(1, "a battle is unfinished");
			var rivals = c.S.Accounts.Values.Where(a => a != c.A && (int)a["tournament"]["is_entry"] == 1).ToList();
			if (rivals.Count == 0) throw new Fail(1, "no opponent");
			var r = rivals[c.S.Rng.Next(rivals.Count)];
			t["unfinished"] = R(("id", c.S.NextId()), ("rival", C(r["user"]["user_id"])), ("my_party", TourEntry(c, c.A)), ("enemy_party", TourEntry(c, r)),
				("enemy_record", C(r["tournament"]["record"])), ("rand_seed", c.S.Rng.Next(1, int.MaxValue)));
			return R(("tournament_battle_id", C(t["unfinished"]["id"])), ("tournament_battle_infomation", TourInfo(c, t["unfinished"].AsObject())));
		},
		["TournamentUnfinishedBattle"] = c => {
			var u = c.A["tournament"]["unfinished"];
			return u == null ? R(("tournament_battle_id", 0L)) : R(("tournament_battle_id", C(u["id"])), ("tournament_battle_infomation", TourInfo(c, u.AsObject())));
		},
		["TournamentBattleResult"] = c => {
			var t = c.A["tournament"];
			var u = t["unfinished"];
			if (u == null || (long)u["id"] != c.Long("tournament_battle_id")) throw new Fail(1, "unknown tournament battle");
			int res = c.Int("result");
			c.Str("battle_log");
			var rec = t["record"];
			// The client sends 0 for a win (or a time-up) and 1 for a loss.
			string k = res == 0 ? "win_num" : "lose_num";
			rec[k] = (int)rec[k] + 1;
			rec["win_point"] = (int)rec["win_point"] + (res == 0 ? 3 : 0);
			rec["turn_num"] = (int)rec["turn_num"] + c.Int("turn_num");
			rec["alive_num"] = (int)rec["alive_num"] + c.Int("alive_num");
			t["round_battle_num"] = (int)t["round_battle_num"] + 1;
			t["history"].AsArray().Add(R(("side", 0), ("battle_time", (int)Now), ("result", res), ("user_name", C(ByUserId(c, (int)u["rival"])["user"]["name"]))));
			t.AsObject().Remove("unfinished");
			int i = 1;
			foreach (var a in c.S.Accounts.Values.Where(a => (int)a["tournament"]["is_entry"] == 1).OrderByDescending(a => (int)a["tournament"]["record"]["win_point"]))
				a["tournament"]["record"]["rank_order"] = i++;
			return R();
		},
		["TournamentRank"] = c => {
			Tour(c, c.Long("tournament_id"));
			c.Int("round_no");
			int begin = c.Int("begin_rank_order"), num = c.Int("rank_num");
			var list = c.S.Accounts.Values.Where(a => (int)a["tournament"]["is_entry"] == 1 && (int)a["tournament"]["record"]["rank_order"] >= begin)
				.OrderBy(a => (int)a["tournament"]["record"]["rank_order"]).Take(num)
				.Select(a => (JsonNode)R(("rank_order", C(a["tournament"]["record"]["rank_order"])), ("record", C(a["tournament"]["record"])), ("user_data", Friend(c, a)))).ToArray();
			return R(("tournament_rank_list", new JsonArray(list)));
		},
		["TournamentReward"] = c => {
			var t = Tour(c, c.Long("tournament_id"));
			int round = c.Int("round_no");
			if ((int)t["is_entry"] != 1) throw new Fail(1, "not entered");
			var got = t["rewarded"].AsArray();
			if (got.Any(x => (int)x == round)) throw new Fail(1, "reward already received");
			var rw = c.S.M("tournament")["detail"]["tournament_reward_data"];
			int rank = (int)t["record"]["rank_order"];
			if (rank < (int)rw["from_rank"] || rank > (int)rw["to_rank"]) throw new Fail(1, "no reward for this rank");
			foreach (var p in rw["prize_list"].AsArray()) c.A["presents"].AsArray().Add(Present(c, p, "tournament reward"));
			got.Add(round);
			return R();
		},
		["TournamentBattleHistory"] = c => R(("tournament_history_list", C(Tour(c, c.Long("tournament_id"))["history"]))),

		// --- invitation ---
		["atom/AtomInvite"] = c => {
			if (c.Str("campaign_id") != (string)c.S.M("urls")["atom_campaign_id"]) throw new Fail(1, "unknown campaign");
			c.Int("platform");
			return R(("invite_url", ((string)c.S.M("atom")["invite_url"]).Replace("{host}", c.Host) + c.U["friend_code"]));
		},
		["atom/AtomReward"] = c => {
			c.Str("url_scheme"); c.Int("platform"); c.Str("noah_id");
			if ((bool?)c.A["atom_rewarded"] == true) throw new Fail(1, "reward already received");
			c.A["atom_rewarded"] = true;
			var a = c.S.M("atom");
			foreach (var p in a["prizes"].AsArray()) c.A["presents"].AsArray().Add(Present(c, p, (string)a["msg"]));
			return R(("prizepack_id", C(a["prizepack_id"])), ("msg", C(a["msg"])));
		},
	};

	static JsonNode Product(Call c) => c.S.M("iap")["products"].AsArray().FirstOrDefault(p => (string)p["product_id"] == c.Str("product_id")) ?? throw new Fail(1, "unknown product");
	static int Limit(Call c)
	{
		int birth = (int)c.A["birth"], now = DateTime.UtcNow.Year * 100 + DateTime.UtcNow.Month;
		int age = (now - birth) / 100;
		return age < 16 ? (int)c.S.M("iap")["limit_under16"] : age < 20 ? (int)c.S.M("iap")["limit_under20"] : 0;
	}
	static JsonObject StartPurchase(Call c)
	{
		c.Str("lang"); c.Int("platform"); c.Int("store"); c.Str("bundle_id");
		var p = Product(c);
		if (c.A["birth"] == null) throw new Fail(50208, (string)c.S.M("iap")["age_message"]);
		var pur = R(("item_id", C(p["product_id"])), ("uniq_id", c.S.NextId().ToString()));
		c.A["purchase"] = pur;
		return R(("need_parental_confirm", Limit(c) > 0 ? 1 : 0), ("item_id", C(pur["item_id"])), ("uniq_id", C(pur["uniq_id"])));
	}
	static JsonObject CompletePurchase(Call c)
	{
		c.Str("lang"); c.Int("platform"); c.Int("store"); c.Str("bundle_id"); c.Str("transaction_id"); c.Str("receipt_data"); c.Int("presentbox");
		if (c.A["purchase"] == null) throw new Fail(1, "no purchase in progress");
		// There is no store here to verify a receipt with: nothing is paid, so nothing is credited.
		c.A.Remove("purchase");
		throw new Fail(301, "the receipt could not be verified");
	}
}
