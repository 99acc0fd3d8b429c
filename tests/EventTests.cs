// Shop and in-app purchase, raid boss, boss battle, PvP, tournament. Each test places the
// screen's *Main as its scene holds it (a GameObject with the component, blank placeholders for the
// serialized parts) and runs the screen's own connection states against the game server stand-in.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using ellania;

/// <summary>Scene parts for the event screens' tests.</summary>
static class EventScene
{
	/// <summary>A scene object with the component, its serialized parts filled with blank placeholders
	/// before its Awake runs, as the scene file would give them.</summary>
	public static T Place<T>(int depth = 3, Action<T> set = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = Fill(go.AddComponent<T>(), depth);
		set?.Invoke(c);
		go.SetActive(true);
		EngineLoop.Tick();
		return c;
	}

	static T Fill<T>(T c, int depth) where T : Component
	{
		GameHost.Fill<object>(c, depth);
		// What only the scene holds: the moving parts' two points and the detail titles' sprite names.
		foreach (PointMoveAnimation m in c.GetComponentsInChildren<PointMoveAnimation>(true)) {
			var points = (System.Collections.Generic.List<int>)typeof(PointMoveAnimation).GetField("point_position_", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
			if (points.Count == 0) points.AddRange(new[] { 0, 0 });
		}
		foreach (ellania.Tournament.DetailTitle t in c.GetComponentsInChildren<ellania.Tournament.DetailTitle>(true))
			GameHost.Set(t, "sprite_name_", new[] { "status", "regulation", "party" });
		return c;
	}

	/// <summary>The title's base data state (on its TitleMain) once: the master data the
	/// regulation checks read.</summary>
	public static void MasterData(Booted game)
	{
		if (GameSystem.master_storage.character_ != null) return;
		var title = Place<ellania.Title.TitleMain>();
		try { Assert.Equal("Done", game.Run(new ellania.Title.GetBaseDataConnection())); } finally { Remove(title); }
	}

	/// <summary>The home's connection state (on its HomeMain) once, up to the user data it stores
	/// first: the screens after the home read it (AP, BP and TP counters).</summary>
	public static void UserData()
	{
		if (GameSystem.instance.game_data.user_data.time_recover != null) return;
		var home = Place<ellania.Portal.HomeMain>();
		GameSystem.portal_manager.Init();
		PlayMakerFSM machine = Start(new ellania.Home.HomeConnectionState());
		try {
			Assert.True(GameHost.RunFor(() => GameSystem.instance.game_data.user_data.time_recover != null, 10));
		} finally { UnityEngine.Object.Destroy(machine.gameObject); Remove(home); }
	}

	/// <summary>A prefab's component filled as Place fills a scene object's (prefab parts do not wake).</summary>
	public static T FillPrefab<T>(T c, int depth) where T : Component { return Fill(c, depth); }

	/// <summary>Waits for a scene change the screen asked for to play out.</summary>
	public static void SceneChangeDone()
	{
		FieldInfo f = typeof(SceneManager).GetField("coroutine_", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.True(GameHost.RunFor(() => f.GetValue(GameSystem.scene_manager) == null, 10));
	}

	public static void Remove(Component c)
	{
		UnityEngine.Object.Destroy(c.gameObject);
		EngineLoop.Tick();
	}

	/// <summary>The logged-in account as the server stand-in holds it.</summary>
	public static JsonObject Account(Booted game) { return game.Server.State.Accounts[PlayerPrefs.GetString("AccountID")]; }

	public static int Int(JsonNode n) { return (int)n; }

	/// <summary>A machine of the actions (as Booted.Run builds it) left running, for tests that act
	/// on the screen while it runs.</summary>
	public static PlayMakerFSM Start(params FsmStateAction[] actions)
	{
		Fsm fsm = new Fsm("Test");
		for (int i = 0; i < actions.Length; i++) {
			FsmState state = fsm.AddState("S" + i, actions[i]).AddTransition("Error", "Error");
			state.AddTransition("FINISHED", i + 1 < actions.Length ? "S" + (i + 1) : "Done");
		}
		fsm.AddState("Done");
		fsm.AddState("Error");
		PlayMakerFSM component = new GameObject("TestMachine").AddComponent<PlayMakerFSM>();
		component.SetFsm(fsm);
		return component;
	}
}

[Collection("game")]
public class ShopTests
{
	readonly Booted game;
	public ShopTests(Booted game) { this.game = game; }

	[Fact]
	public void Shop_lists_its_items_and_buys_one_for_cp()
	{
		var shop = EventScene.Place<ellania.Shop.ShopMain>();
		try {
			JsonObject acc = EventScene.Account(game);
			acc["user"]["cp_num"] = 100; // as a new account has it (other tests spend it)
			Assert.Equal("Done", game.Run(new ellania.Shop.ItemConectionState()));
			Assert.Equal(2, shop.l_item_list.Count);
			shop.select_data = shop.l_item_list.First(i => i.shopitem_effect == 1);
			int cp = EventScene.Int(acc["user"]["cp_num"]), potions = game.Server.State.ItemCount(acc, 1);
			Assert.Equal("Done", game.Run(new ellania.Shop.ShopItemBuyConectionState()));
			Assert.Equal(cp - shop.select_data.price, EventScene.Int(acc["user"]["cp_num"]));
			Assert.Equal(cp - shop.select_data.price, GameSystem.instance.game_data.user_data.cp_num);
			Assert.Equal(potions + 3, game.Server.State.ItemCount(acc, 1));
		} finally { EventScene.Remove(shop); }
	}

	[Fact]
	public void Shop_extends_the_card_box_and_refuses_an_unknown_item()
	{
		var shop = EventScene.Place<ellania.Shop.ShopMain>();
		try {
			JsonObject acc = EventScene.Account(game);
			acc["user"]["cp_num"] = 100;
			int max = EventScene.Int(acc["user"]["character_card_max"]);
			shop.shop_id_ = 102;
			Assert.Equal("Done", game.Run(new ellania.Shop.ExtentionPossibleConection()));
			Assert.Equal(max + 5, shop.extention_num);
			Assert.Equal(max + 5, EventScene.Int(acc["user"]["character_card_max"]));

			int cp = EventScene.Int(acc["user"]["cp_num"]);
			shop.select_data = new ShopItemData { shopitem_id = 999 };
			Assert.Equal("Error", game.Run(new ellania.Shop.ShopItemBuyConectionState()));
			Assert.Equal(cp, EventScene.Int(acc["user"]["cp_num"]));
		} finally { EventScene.Remove(shop); }
	}
}

[Collection("game")]
public class IapTests
{
	readonly Booted game;
	public IapTests(Booted game) { this.game = game; }

	static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	[Fact]
	public void Iap_asks_the_age_then_buys_nothing_because_the_store_does_not_pay()
	{
		EventScene.UserData();
		PopupWindow popup = GameSystem.instance.popup_window;
		var control = EventScene.Place<ellania.Iap.IapControl>();
		PlayMakerFSM machine = EventScene.Start(new ellania.State.IapState());
		try {
			JsonObject acc = EventScene.Account(game);
			int cp = EventScene.Int(acc["user"]["cp_num"]);
			ellania.Iap.IapFacade facade = null;
			Assert.True(GameHost.RunFor(() => (facade = UnityEngine.Object.FindObjectOfType<ellania.Iap.IapFacade>()) != null, 10));
			// The server's product list (iap/CpProductList) is shown in list 1 (group 1).
			var list = ((System.Collections.Generic.List<ellania.Iap.IapCpList>)Field(facade, "cp_list_"))[1];
			Assert.True(GameHost.RunFor(() => list.gameObject.activeSelf && list.prduct_list != null && list.prduct_list.Count == 1, 10));
			var product = list.prduct_list[0];
			Assert.Equal("cp_100", product.productID);

			// No birth date yet: the server refuses the purchase (50208); OK opens the age popup, and
			// the age goes to iap/UserAgeChangeExec.
			list.pushItem(product);
			var age = (ellania.Iap.AgeVerificationPopUpObject)Field(facade, "age_popup_");
			Assert.True(GameHost.RunFor(() => GameHost.PopupButtons().Length > 0 && Field(control, "input_age_") is true, 10));
			popup.button_list_[0].SimulateClick();
			Assert.True(age.gameObject.activeSelf);
			age.year = "1990";
			age.mouth = "6";
			age.SendMessage("_pushOK");
			Assert.True(GameHost.RunFor(() => acc["birth"] != null, 10));
			Assert.Equal(199006, EventScene.Int(acc["birth"]));

			// Now the server opens the purchase, but the store stand-in answers unpaid: nothing is
			// completed and nothing credited.
			Assert.NotEmpty(GameHost.WaitForPopup(10));
			popup.button_list_[0].SimulateClick();
			list.pushItem(product);
			Assert.True(GameHost.RunFor(() => acc["purchase"] != null, 10));
			GameHost.RunFor(() => false, 0.2);
			Assert.Equal(cp, EventScene.Int(acc["user"]["cp_num"]));

			// Even a paid result set by the test credits nothing: the server cannot verify a receipt.
			control.SetPaidResultForTest("T-1", "receipt");
			list.pushItem(product);
			Assert.True(GameHost.RunFor(() => acc["purchase"] == null, 10));
			GameHost.RunFor(() => false, 0.2);
			Assert.Equal(cp, EventScene.Int(acc["user"]["cp_num"]));
			Assert.NotEmpty(GameHost.WaitForPopup(10));
			popup.button_list_[0].SimulateClick();

			// Back closes the list; IapState stores the unchanged cp and finishes.
			facade.android_back_key.manualEventStart();
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "Done", 10));
			Assert.Equal(cp, GameSystem.instance.game_data.user_data.cp_num);
		} finally {
			popup.Close();
			UnityEngine.Object.Destroy(machine.gameObject);
			EventScene.Remove(control);
		}
	}
}

[Collection("game")]
public class RaidTests
{
	readonly Booted game;
	public RaidTests(Booted game) { this.game = game; }

	[Fact]
	public void Raid_lists_the_bosses_sets_the_limit_enters_a_battle_for_bp_and_the_win_gets_the_reward()
	{
		EventScene.UserData();
		using IDisposable kept = TitleScene.KeepScene();
		var raid = Place();
		JsonObject acc = EventScene.Account(game), before = (JsonObject)acc.DeepClone();
		JsonNode boss = game.Server.State.M("raid")["bosses"][0], boss_before = boss.DeepClone();
		PlayMakerFSM machine = null;
		try {
			List(raid);
			Assert.Equal(7001, raid.getRaidBossDataList().Single().raid_boss_id);
			Assert.Equal(new[] { 1, 3, 5 }, raid.raid_event_data.event_info.limit_list);

			raid.limit_type = 1;
			raid.limit_select = 3;
			Assert.Equal("Done", game.Run(new ellania.RaidBoss.RaidLimitConnectionState()));
			Assert.Equal(3, EventScene.Int(acc["raid_event_info"]["limit_select"]));

			raid.setSelectRaidBossData(raid.getRaidBossDataList()[0]);
			raid.friend_list.current_friend_data = new FriendData();
			raid.select_spirit_num = 1;
			int bp = GameSystem.instance.game_data.user_data.time_recover[1].val;
			machine = EventScene.Start(new ellania.RaidBoss.RaidEntryState());
			Assert.True(GameHost.RunFor(() => GameSystem.instance.game_data.raid_battle_flag_, 10));
			Assert.Equal("raid", (string)acc["battle"]["kind"]);
			Assert.Equal(bp - 1, GameSystem.instance.game_data.user_data.time_recover[1].val);
			Assert.Equal(bp - 1, EventScene.Int(acc["user"]["time_recover"][1]["val"]));
			Assert.NotNull(GameSystem.instance.game_data.battle_infomation_);
			EventScene.SceneChangeDone();
			UnityEngine.Object.Destroy(machine.gameObject);

			// The battle is won: its result state sends RaidResult (the boss's whole HP as damage), and
			// its end asks for the raid screen again with the defeated boss.
			var battle = Stage.Place<ellania.Battle.BattleScene>("Battle", 0, s => {
				Stage.Parts(s, "player_party_", "enemy_party_", "battle_result_");
				// The scene's rule: a raid, as the battle's Initialize takes it from the entry's flag.
				var rule = ellania.Battle.RuleData.New();
				rule.raid_ = GameSystem.instance.game_data.raid_battle_flag_;
				GameHost.Set(s, "rule_data_", rule);
			});
			battle.win = true;
			machine = EventScene.Start(new ellania.Battle.QuestResultConnection(), new ellania.Battle.State.EndState());
			Assert.True(GameHost.RunFor(() => GameSystem.scene_manager.current_scene.name_ == "RaidBoss", 10));
			EventScene.SceneChangeDone();
			UnityEngine.Object.Destroy(machine.gameObject);
			Stage.Remove(battle);
			Assert.Equal(0, EventScene.Int(boss["raid_boss_hp"]));

			// The reward states: RaidGetReward, then the result popup, which shows the reward and waits
			// for its OK, then the defeat reward notice (none: the boss is another user's).
			machine = EventScene.Start(new ellania.RaidBoss.RaidRewardCheckState(), new ellania.RaidBoss.RaidRewardConnectionState(),
				new ellania.RaidBoss.RaidResultPopUpState(), new ellania.RaidBoss.RaidPresntInState());
			machine.Fsm.GetState("S0").AddTransition("Reward", "S1");
			tk2dButton ok = raid.popup_window.button_data_list_[0].button_;
			Assert.True(GameHost.RunFor(() => ok.gameObject.activeSelf && raid.popup_window.is_end, 10));
			EngineLoop.Tick();
			int coin = EventScene.Int(game.Server.State.M("raid")["entry_coin"]), points = EventScene.Int(before["event_point"]) + coin;
			Assert.Contains(acc["raid_rewarded"].AsArray(), id => (long)id == 7001);
			Assert.Equal(points, EventScene.Int(acc["event_point"]));
			Assert.Equal(points, raid.raid_reward_data.total_coin_event_num);
			Assert.Equal("×" + points, BattleStage.Text(raid, "total_reward_num_"));
			Assert.Equal("×<color=#e5db00>" + coin + "</color>", BattleStage.Text(raid, "participation_reward_num_"));
			Assert.Equal((string)acc["user"]["name"] + " <color=#f19147>" + boss_before["raid_boss_hp"] + "</color>ダメージ", raid.participant_list[1].text);
			Assert.Equal("S2", machine.ActiveStateName);
			ok.SimulateClick();
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "Done", 10));
			// The reward is not checked again: the scene's parameter is cleared.
			Assert.Null(GameSystem.scene_manager.getParameter());
		} finally {
			if (machine != null) UnityEngine.Object.Destroy(machine.gameObject);
			EndRaidBattle();
			foreach (string key in new[] { "cards", "raid_rewarded", "event_point", "raid_defeat_count" }) acc[key] = before[key].DeepClone();
			acc["user"]["gold_num"] = before["user"]["gold_num"].DeepClone();
			foreach (string key in new[] { "raid_boss_hp", "helper_list" }) boss[key] = boss_before[key].DeepClone();
			EventScene.Remove(raid);
		}
	}

	/// <summary>The raid screen as its scene holds it: beside the placeholders, the result's four
	/// participant rows, the popup's buttons (one per ButtonType, in its order, hidden until it opens),
	/// their places in each window type, and the popup's scale animation, which stops at its end.</summary>
	static ellania.RaidBoss.RaidBossMain Place()
	{
		var raid = EventScene.Place<ellania.RaidBoss.RaidBossMain>();
		for (int i = 0; i < 4; i++) raid.participant_list.Add(Part<TextMesh>(raid, "participant" + i));
		ellania.RaidBoss.RaidPopUpWindow popup = raid.popup_window;
		popup.button_data_list_ = new System.Collections.Generic.List<ellania.RaidBoss.RaidPopUpWindow.PopupButtonDataList>();
		foreach (var type in Enum.GetValues<ellania.RaidBoss.RaidPopUpWindow.ButtonType>()) {
			tk2dButton button = Part<tk2dButton>(popup, type.ToString());
			popup.button_data_list_.Add(new ellania.RaidBoss.RaidPopUpWindow.PopupButtonDataList { button_ = button });
			button.gameObject.SetActive(false);
		}
		// The buttons' sprites are the host's.
		GameHost.Fill(popup, 2);
		var places = new System.Collections.Generic.List<ellania.RaidBoss.PopUpButtonPosition>();
		foreach (var type in Enum.GetValues<ellania.RaidBoss.RaidPopUpWindow.PopUpWindowType>()) {
			places.Add(Part<ellania.RaidBoss.PopUpButtonPosition>(popup, type.ToString()));
			places[places.Count - 1].button_position_list.AddRange(new[] { Vector3.zero, Vector3.zero });
		}
		GameHost.Set(popup, "popup_button_position_list_", places);
		GameHost.Set(Stage.Get(popup, "scale_animation_"), "auto_stop_", true);
		return raid;
	}

	static T Part<T>(Component parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child.AddComponent<T>();
	}

	/// <summary>RaidList through RaidQuestConnectionState: the boss list, then the event banner's load.</summary>
	void List(ellania.RaidBoss.RaidBossMain raid)
	{
		Assert.Equal("Done", game.Run(new ellania.RaidBoss.RaidQuestConnectionState()));
		Assert.True(GameHost.RunFor(() => AssetBundleManager.IsDone, 10));
	}

	void EndRaidBattle()
	{
		JsonObject acc = EventScene.Account(game);
		acc.Remove("battle");
		GameSystem.instance.game_data.raid_battle_flag_ = false;
	}

	[Fact]
	public void Raid_refuses_an_entry_without_bp_and_a_reward_for_a_living_boss()
	{
		var raid = EventScene.Place<ellania.RaidBoss.RaidBossMain>();
		object param = GameSystem.scene_manager.getParameter();
		try {
			List(raid);
			raid.setSelectRaidBossData(raid.getRaidBossDataList()[0]);
			raid.friend_list.current_friend_data = new FriendData();
			raid.select_spirit_num = 99;
			Assert.Equal("Error", game.Run(new ellania.RaidBoss.RaidEntryState()));
			Assert.Equal("RaidBoss", raid.next_scene_name);
			Assert.False(GameSystem.instance.game_data.raid_battle_flag_);

			raid.reward_raid_boss_data = raid.getRaidBossDataList()[0];
			Assert.Equal("Error", game.Run(new ellania.RaidBoss.RaidRewardConnectionState()));
			Assert.Empty(EventScene.Account(game)["raid_rewarded"].AsArray());

			// Back from a won battle that left the boss alive: the check goes on without a reward.
			GameSystem.scene_manager.setParamater(new ellania.RaidBoss.CustomRaidBossData { result_ = 1, raid_boss_data_ = raid.getRaidBossDataList()[0] });
			Assert.Equal("Done", Booted.RunMachine(new[] { "NoReward" }, new ellania.RaidBoss.RaidRewardCheckState()));
		} finally { GameSystem.scene_manager.setParamater(param); EventScene.Remove(raid); }
	}

	[Fact]
	public void Raid_formation_button_goes_to_the_setting_screen()
	{
		using IDisposable kept = TitleScene.KeepScene();
		// The screen's machine: its PartySet ends the screen.
		Fsm fsm = new Fsm("Raid");
		fsm.AddState("Idle").AddTransition("PartySet", "End");
		fsm.AddState("End", new ellania.RaidBoss.RaidEndState());
		var raid = EventScene.Place<ellania.RaidBoss.RaidBossMain>(3, r => r.main_fsm.SetFsm(fsm));
		try {
			List(raid);
			raid.SendMessage("_changeFomationScene");
			Assert.True(GameHost.RunFor(() => GameSystem.scene_manager.current_scene.name_ == "Setting", 10));
			EventScene.SceneChangeDone();
		} finally { EventScene.Remove(raid); }
	}
}

[Collection("game")]
public class BossTests
{
	readonly Booted game;
	public BossTests(Booted game) { this.game = game; }

	[Fact]
	public void Boss_lists_the_areas_loads_a_boss_quest_and_recovers_tp_with_an_item()
	{
		EventScene.UserData();
		EventScene.MasterData(game);
		var select = EventScene.Place<ellania.Boss.BossSelectMain>();
		ellania.Boss.BossInfoMain info = null;
		PlayMakerFSM machine = null;
		try {
			JsonObject acc = EventScene.Account(game);
			Assert.Equal("Done", game.Run(new ellania.Boss.BossSelectConnection()));
			var areas = (System.Collections.Generic.List<BossBattleAreaData>)typeof(ellania.Boss.BossAreaMenu).GetField("area_data_", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(select.area_menu);
			Assert.Equal("Dragon", areas.Single().boss_list.Single().boss_name);

			// The level the user picks in the list: its level (the rank), quest and AP are cached.
			BossBattleQuestData level = areas.Single().boss_list.Single().quest_list[0];
			select.cacheRankID(level.level);
			select.cacheQuestID(level.quest.quest_id);
			select.cacheQuestAP(level.quest.ap);
			info = EventScene.Place<ellania.Boss.BossInfoMain>(5);
			// BossBattleGetQuestData shows the boss, then ItemList counts the TP potions (item 4).
			Assert.Equal("Done", game.Run(new ellania.Boss.BossInfoConnection(), new ellania.Boss.BossInfoItemCheckConnection()));
			Assert.Equal("Dragon", info.battle_data.boss_name);
			Assert.Equal(30001, info.recovery_data.battle_data_.quest_list[0].quest.quest_id);
			Assert.Equal(1, info.item_count);

			PopupWindow popup = GameSystem.instance.popup_window;
			EventScene.Account(game)["user"]["time_recover"][2]["val"] = 0;
			GameSystem.instance.game_data.user_data.time_recover[2].val = 0;
			int potions = game.Server.State.ItemCount(acc, 4);
			machine = EventScene.Start(new ellania.Boss.BossInfoItemConnection());
			// The answer is stored and its popup opened; one TP potion is spent.
			Assert.True(GameHost.RunFor(() => GameSystem.instance.game_data.user_data.time_recover[2].val == 5, 10));
			Assert.Equal(potions - 1, game.Server.State.ItemCount(acc, 4));
			Assert.NotEmpty(GameHost.WaitForPopup(10));
			Assert.Equal("S0", machine.ActiveStateName);
			popup.button_list_[0].SimulateClick();
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "Done", 10));
			Assert.Equal(5, EventScene.Int(acc["user"]["time_recover"][2]["val"]));
			popup.Close();
		} finally {
			if (machine != null) UnityEngine.Object.Destroy(machine.gameObject);
			if (info != null) EventScene.Remove(info);
			EventScene.Remove(select);
		}
	}

	/// <summary>The boss info from its start button to the boss battle (QuestEntry of the picked level
	/// with the helper and the main party), the battle won to QuestResult and its result screens, and
	/// back in the boss info, which shows the stored score.</summary>
	[Fact]
	public void Boss_quest_from_the_start_button_is_fought_to_QuestResult_and_its_score_shown_back_in_the_boss_info()
	{
		using IDisposable kept = TitleScene.KeepScene();
		game.Home();
		JsonObject acc = EventScene.Account(game);
		JsonNode recover = acc["user"]["time_recover"].DeepClone(), cleared = acc["cleared"].DeepClone();
		int ap = (int)acc["user"]["time_recover"][0]["val"], tp = (int)acc["user"]["time_recover"][2]["val"];
		var select = EventScene.Place<ellania.Boss.BossSelectMain>();
		ellania.Boss.BossInfoMain info = null;
		ellania.Battle.BattleScene battle = null;
		try {
			// The boss select's list and the level picked in it (its _pushLevel caches the level's rank, quest and AP).
			Assert.Equal("Done", game.Run(new ellania.Boss.BossSelectConnection()));
			select.cacheRankID(1);
			select.cacheQuestID(30001);
			select.cacheQuestAP(10);
			EventScene.Remove(select);
			select = null;
			// The boss info: the start button, a helper, the battle button of the main party; the entry.
			info = Info();
			Fsm fsm = info.main_fsm.Fsm;
			BattleStage.RunTo(fsm, "Main");
			Assert.True(GameHost.RunFor(() => !info.info_menu.is_move, 10));
			info.info_menu.start.GetComponent<tk2dUIItem>().SimulateClick();
			BattleStage.RunTo(fsm, "Helper");
			Assert.True(GameHost.RunFor(() => !info.friend_menu.is_move, 10));
			FriendData helper = info.friend_list.current_friend_data_list[0];
			((Component)Stage.Get(info.friend_list.item_object_list[0].Value.GetComponent<ellania.Map.FriendItem>(), "frame_collider_")).GetComponent<tk2dUIItem>().SimulateClick();
			BattleStage.RunTo(fsm, "Party");
			Assert.True(GameHost.RunFor(() => !info.party_menu.is_move, 10));
			info.party_menu.button_battle.GetComponent<tk2dUIItem>().SimulateClick();
			BattleStage.RunTo(fsm, "Battle");
			// QuestEntry took the boss quest with the helper and the main party, its AP and one try (TP).
			Assert.Equal(30001L, (long)acc["battle"]["id"]);
			Assert.Equal(helper.user_id, (long)acc["battle"]["fid"]);
			Assert.Equal(acc["parties"][(int)acc["main_party"]]["member"].ToJsonString(), acc["battle"]["party"]["member"].ToJsonString());
			Assert.Equal(new[] { ap - 10, tp - 1 }, new[] { (int)acc["user"]["time_recover"][0]["val"], (int)acc["user"]["time_recover"][2]["val"] });
			Assert.Equal(tp - 1, GameSystem.instance.game_data.user_data.time_recover[2].val);
			Assert.Equal(3, GameSystem.instance.game_data.battle_infomation_.battle_type);
			EventScene.SceneChangeDone();
			Assert.Equal("Battle", GameSystem.scene_manager.current_scene.name_);
			EventScene.Remove(info);
			info = null;

			// The boss battle won: QuestResult stores the best turn's damage as the boss score and the
			// clear; the battle's end goes back to the boss info.
			battle = BattleStage.Place(game);
			BattleStage.Fight(battle, () => BattleStage.State(battle) == "Result");
			int score = GameSystem.instance.game_data.boss_cache_data_.score;
			Assert.True(score > 0);
			Assert.Equal(score, (int)acc["boss_scores"]["30001"]);
			Assert.Contains(acc["cleared"].AsArray(), q => (int)q == 30001);
			BattleStage.Results(battle);
			EventScene.SceneChangeDone();
			Assert.Equal("BossSystemInfo", GameSystem.scene_manager.current_scene.name_);
			EventScene.Remove(battle);
			battle = null;

			// Back in the boss info: BossBattleGetQuestData reads the stored score back (the user's
			// ranking) and the level cleared; the new score popup shows the damage and the ranking.
			info = Info();
			BattleStage.RunTo(info.main_fsm.Fsm, "NewScore");
			Assert.Equal(1, info.battle_data.quest_list[0].quest.is_clear);
			Assert.Equal(score.ToString(), info.result_popup.text_damage.text);
			Component ranking = (Component)Stage.Get(info.result_popup, "ranking_item_");
			Assert.Equal(score.ToString(), ((TextMesh)Stage.Get(ranking, "text_damage_")).text);
			Assert.Equal((string)acc["user"]["name"], ((TextMesh)Stage.Get(ranking, "text_name_")).text);
			Assert.Equal(1, info.getMyRankingData().ranking);
			info.result_popup.button_list_[0].SimulateClick();
			BattleStage.RunTo(info.main_fsm.Fsm, "Main");
			// A launcher tap while the screen is still faded is dropped; the next one, once the fade has
			// cleared, goes home.
			Assert.True(GameHost.RunFor(() => !info.info_menu.is_move && !GameSystem.instance.fade.is_fadeing, 10));
			GameSystem.instance.fade.SetAlpha(0.5f);
			GameSystem.portal_manager._launcher_ctrl.PushLauncherButton(ellania.Portal.LauncherController.LauncherType.Home);
			GameSystem.instance.fade.SetAlpha(0f);
			GameSystem.portal_manager._launcher_ctrl.PushLauncherButton(ellania.Portal.LauncherController.LauncherType.Home);
			EventScene.SceneChangeDone();
			Assert.Equal("Home", GameSystem.scene_manager.current_scene.name_);
		} finally {
			lock (game.Server.State) {
				acc["user"]["time_recover"] = recover;
				acc["cleared"] = cleared;
				acc["boss_scores"].AsObject().Remove("30001");
			}
			if (battle != null) EventScene.Remove(battle);
			if (info != null) EventScene.Remove(info);
			if (select != null) EventScene.Remove(select);
		}
	}

	/// <summary>The boss info scene: its machine (the boss info's states from the return to its menu
	/// through the helper and the party to the entry and the battle) and the buttons that send their taps.</summary>
	static ellania.Boss.BossInfoMain Info()
	{
		Fsm fsm = new Fsm("BossInfo");
		BattleStage.Add(fsm, "Init", new ellania.Boss.BossInfoInit(), "FINISHED>Connect");
		BattleStage.Add(fsm, "Connect", new ellania.Boss.BossInfoConnection(), "FINISHED>ItemCheck NewScore>NewScore");
		BattleStage.Add(fsm, "NewScore", new ellania.Boss.BossInfoNewScoreState(), "FINISHED>ItemCheck");
		BattleStage.Add(fsm, "ItemCheck", new ellania.Boss.BossInfoItemCheckConnection(), "FINISHED>Main");
		BattleStage.Add(fsm, "Main", new ellania.Boss.BossInfoMainState(), "FINISHED>HelperConnect");
		BattleStage.Add(fsm, "HelperConnect", new ellania.Boss.BossInfoHelperConnect(), "FINISHED>Helper");
		BattleStage.Add(fsm, "Helper", new ellania.Boss.BossInfoHelperState(), "FINISHED>PartyConnect");
		BattleStage.Add(fsm, "PartyConnect", new ellania.Boss.BossInfoPartyConnection(), "FINISHED>PartyInit");
		BattleStage.Add(fsm, "PartyInit", new ellania.Boss.BossInfoPartyInitState(), "FINISHED>PartyMake");
		BattleStage.Add(fsm, "PartyMake", new ellania.Boss.BossInfoPartyMakeState(), "FINISHED>BattleCheck");
		BattleStage.Add(fsm, "BattleCheck", new ellania.Boss.BossInfoBattleCheck(), "FINISHED>Party");
		BattleStage.Add(fsm, "Party", new ellania.Boss.BossInfoPartyState(), "FINISHED>APCheck");
		BattleStage.Add(fsm, "APCheck", new ellania.Boss.BossInfoAPCheck(), "FINISHED>Entry");
		BattleStage.Add(fsm, "Entry", new ellania.Boss.BossInfoEntryConnection(), "FINISHED>Battle");
		BattleStage.Add(fsm, "Battle", new ellania.Boss.BossSystemNextScene { scene_name_ = "Battle" }, "");
		fsm.AddState("Error");
		fsm.AddGlobalTransition("Error", "Error");
		return EventScene.Place<ellania.Boss.BossInfoMain>(7, m => {
			m.main_fsm.SetFsm(fsm);
			BattleStage.Parts(m.gameObject);
			Stage.Party(m.party_menu.map_party);
			BattleStage.Button(m.info_menu.start.gameObject, m.info_menu.start.gameObject, "", "_pushStart");
			BattleStage.Button(m.party_menu.button_battle, m.gameObject, "", "_pushPartyBattle");
			// A helper's row sends its tap (on its frame) to the scene object.
			GameHost.Set(m.friend_spawn_item, "send_object_", m.gameObject);
			GameHost.Set(m.friend_spawn_item, "ui_item_", ((Component)Stage.Get(m.friend_spawn_item, "frame_collider_")).gameObject.AddComponent<tk2dUIItem>());
		});
	}

	[Fact]
	public void Boss_info_of_an_unknown_quest_is_refused()
	{
		var info = EventScene.Place<ellania.Boss.BossInfoMain>();
		try {
			GameSystem.instance.game_data.boss_cache_data_.quest_id = 12345;
			Assert.Equal("Error", game.Run(new ellania.Boss.BossInfoConnection()));
			Assert.Null(info.battle_data);
		} finally { EventScene.Remove(info); }
	}
}

[Collection("game")]
public class PvpTests
{
	readonly Booted game;
	public PvpTests(Booted game) { this.game = game; }

	static T With<T>(T action, Action<T> set) { set(action); return action; }

	[Fact]
	public void Pvp_finds_a_rival_enters_the_battle_and_gets_medals_for_the_win()
	{
		var pvp = EventScene.Place<ellania.PvP.PvPMain>(3, m => m.gameObject.AddComponent<ellania.PvP.PvPEventListener>());
		try {
			JsonObject acc = EventScene.Account(game);
			GameObject panel = new GameObject("panel");
			var search = With(new ellania.PvP.SearchConnectionState(), s => {
				s.active_object_ = panel; s.popupmask_ = panel.AddComponent<FadeQuad>();
				s.player_user_name_ = s.player_rank_num_ = s.player_battle_rank_num_ = s.enemy_user_name_ = s.enemy_rank_num_ = s.enemy_battle_rank_num_ = panel.AddComponent<TextMesh>();
			});
			Assert.Equal("Done", game.Run(new ellania.PvP.InitConnectionState(), search,
				With(new ellania.PvP.SearchBattleConnectionState(), s => s.active_object_ = panel)));
			Assert.Equal(EventScene.Int(acc["rival"]), pvp.search_user_id_);
			Assert.True(GameSystem.instance.game_data.pvp_battle_flag_);
			Assert.Equal("Battle", pvp.next_scene_name);

			int medals = EventScene.Int(acc["medal_num"]);
			acc["pvp"]["exp"] = EventScene.Int(acc["pvp"]["next_exp"]) - 5;
			Assert.Equal("Done", game.Run(new ellania.PvP.ResultConnectionState()));
			Assert.Equal(10, pvp.result_data_.get_medal);
			Assert.Equal(medals + 10, EventScene.Int(acc["medal_num"]));
			GameSystem.instance.game_data.pvp_battle_flag_ = false;

			// The win ranks up: go skips the count-up, and the gauge shows the new rank's exp.
			var result = EventScene.Place<ellania.PvP.BattleResult>();
			PlayMakerFSM machine = EventScene.Start(
				With(new ellania.PvP.ResultAchievementSlideInState(), s => { s.active_object_ = panel; s.battle_result_ = result; }),
				With(new ellania.PvP.ResultAchievementCountUpState(), s => { s.active_object_ = panel; s.battle_result_ = result; }));
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "S1", 10));
			pvp.event_listener.SendMessage("Go");
			Assert.True(GameHost.RunFor(() => result.IsEnd(), 10));
			Assert.Equal((float)pvp.result_data_.after.exp / pvp.result_data_.after.next_exp, ((BarGauge)Stage.Get(result, "user_gauge_")).now);
			UnityEngine.Object.Destroy(machine.gameObject);
			EventScene.Remove(result);

			// The medal shop lists the exchange, which the medals do not yet pay for.
			Assert.Equal("Done", game.Run(With(new ellania.PvP.MedalConnectionState(), s => s.active_object_ = panel)));
			Assert.Equal((medals + 10).ToString(), pvp.medal_coin_num_.text);
			pvp.medal_shop_id_ = 1;
			Assert.Equal("Error", game.Run(With(new ellania.PvP.MedalExChangeConnectionState(), s => s.active_object_ = panel)));
			Assert.Equal(medals + 10, EventScene.Int(acc["medal_num"]));
			UnityEngine.Object.Destroy(panel);
		} finally {
			EventScene.Remove(pvp);
		}
	}
}

[Collection("game")]
public class TournamentTests
{
	readonly Booted game;
	public TournamentTests(Booted game) { this.game = game; }

	[Fact]
	public void Tournament_sets_the_party_enters_gets_a_battle_and_counts_the_round_from_the_record()
	{
		var setting = EventScene.Place<ellania.Tournament.Setting.SettingMain>();
		ellania.Tournament.TournamentMain main = null;
		try {
			EventScene.MasterData(game);
			JsonObject acc = EventScene.Account(game);
			Assert.Equal("Done", game.Run(new ellania.Tournament.Setting.TournamentPartyGetConnection()));
			Assert.Equal(-1L, setting.party_data.member[0]);
			long card = GameSystem.instance.game_data.card_list_[0].card_id;
			setting.party_data.member[0] = card;
			Assert.Equal("Done", game.Run(new ellania.Tournament.Setting.TournamentPartySetConnection()));
			Assert.Equal(card, (long)acc["tournament"]["party"]["member"][0]);

			main = EventScene.Place<ellania.Tournament.TournamentMain>(6);
			Assert.Equal("Done", game.Run(new ellania.Tournament.TournamentDetailConnection(), new ellania.Tournament.TournamentEntryConnection(),
				new ellania.Tournament.TournamentBattleConnection()));
			Assert.Equal(1, main.tournament_detail.is_entry);
			Assert.Equal(1, EventScene.Int(acc["tournament"]["is_entry"]));
			Assert.True(GameSystem.instance.game_data.tournament_battle_flag_);
			Assert.Equal((long)acc["tournament"]["unfinished"]["id"], GameSystem.instance.game_data.tournament_battle_id_);

			// The description window opens; the back key closes it and its state ends.
			GameHost.Set(Stage.Get(main.tournament_info_window, "scale_animation_"), "auto_stop_", true);
			PlayMakerFSM description = EventScene.Start(new ellania.Tournament.DescriptionWindowState());
			Assert.True(GameHost.RunFor(() => main.tournament_info_window.isOpened(), 10));
			main.android_back_key.manualEventStart();
			Assert.True(GameHost.RunFor(() => description.ActiveStateName == "Done", 10));
			UnityEngine.Object.Destroy(description.gameObject);

			// The detail carries the player's record: the round's battles are counted from it.
			acc["tournament"]["record"]["lose_num"] = 5;
			Assert.Equal("Done", game.Run(new ellania.Tournament.TournamentDetailConnection()));
			Assert.True(main.isBattleLimit());
			// A round whose limit is -1 has no limit.
			JsonNode round = game.Server.State.M("tournament")["detail"]["tournament_round_info"][0];
			round["battle_limit"] = -1;
			Assert.Equal("Done", game.Run(new ellania.Tournament.TournamentDetailConnection()));
			Assert.False(main.isBattleLimit());
			round["battle_limit"] = 5;
			acc["tournament"]["record"]["lose_num"] = 0;

			// One battle at a time: a second is refused while this one is unfinished.
			Assert.Equal("Error", game.Run(new ellania.Tournament.TournamentBattleConnection()));
			EventScene.SceneChangeDone();

			// The battle is won: its result state sends it, and the server counts a win.
			var battle = Stage.Place<ellania.Battle.BattleScene>("Battle", 0, s => Stage.Parts(s, "player_party_"));
			battle.win = true;
			try {
				Assert.Equal("Done", game.Run(new ellania.Battle.State.StrongestPlayoff_ResultConnectionState()));
			} finally { Stage.Remove(battle); }
			Assert.Equal(1, EventScene.Int(acc["tournament"]["record"]["win_num"]));
			Assert.Equal(0, EventScene.Int(acc["tournament"]["record"]["lose_num"]));

			// The prize screen's main state turns on that screen's back button.
			var prize = EventScene.Place<ellania.Tournament.TournamentPrizeMain>(set: p => p.back_button_collider2d.enabled = false);
			PlayMakerFSM prize_machine = EventScene.Start(new ellania.Tournament.TournamentPrizeMainState());
			Assert.True(GameHost.RunFor(() => prize.back_button_collider2d.enabled, 10));
			UnityEngine.Object.Destroy(prize_machine.gameObject);
			EventScene.Remove(prize);
		} finally {
			GameSystem.instance.game_data.tournament_battle_flag_ = false;
			GameSystem.instance.game_data.tournament_battle_infomation_ = null;
			if (main != null) EventScene.Remove(main);
			EventScene.Remove(setting);
		}
	}
}
