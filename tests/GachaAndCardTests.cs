// The gacha and the card screens (card list and lock, character info, dictionary, training,
// awakening, sell). Each test places its screen's *Main the way the scene holds it (blank art), runs the
// screen's connection states in a machine of the started game against the server stand-in, and looks at
// what the game and the server stored.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using ellania;
using ellania.Gasha;

static class Scene
{
	/// <summary>The screen's scene object: a GameObject with the component, its serialized fields
	/// filled with blank placeholders as deep as given (then setup's parts), awake.</summary>
	public static T Place<T>(int depth, Action<T> setup = null) where T : Component
	{
		GameObject obj = new GameObject(typeof(T).Name);
		obj.SetActive(false);
		T main = GameHost.Fill(obj.AddComponent<T>(), depth);
		setup?.Invoke(main);
		obj.SetActive(true);
		return main;
	}

	public static void Remove(Component main)
	{
		UnityEngine.Object.Destroy(main.gameObject);
		EngineLoop.Tick();
	}

	/// <summary>The logged-in account on the server.</summary>
	public static JsonObject Account(Booted game)
	{
		lock (game.Server.State) return game.Server.State.Sessions.Values.Last();
	}

	/// <summary>A new card (or battle piece, prize type 8) of the base id given to the account on the
	/// server; its id.</summary>
	public static long Give(Booted game, int baseId, int type = GameDef.PRIZE_TYPE_CHARACTER)
	{
		lock (game.Server.State) {
			JsonObject acc = Account(game);
			game.Server.State.Grant(acc, type, baseId, 1);
			return type == GameDef.PRIZE_TYPE_BATTLEPIECE ? (long)acc["battlepieces"].AsArray().Last()["battlepiece_id"] : (long)acc["cards"].AsArray().Last()["card_id"];
		}
	}

	/// <summary>The card on the server, or null when the account has it no more.</summary>
	public static JsonNode ServerCard(Booted game, long id)
	{
		lock (game.Server.State) return Account(game)["cards"].AsArray().FirstOrDefault(c => (long)c["card_id"] == id)?.DeepClone();
	}
}

[Collection("game")]
public class GachaTests
{
	readonly Booted game;
	public GachaTests(Booted game) { this.game = game; }

	[Fact]
	public void Gacha_lists_the_packs_draws_ten_and_hands_the_cards_to_the_direction()
	{
		GashaMain main = Scene.Place<GashaMain>(2);
		try {
			JsonObject acc = Scene.Account(game);
			int cards;
			lock (game.Server.State) { acc["user"]["cp_num"] = 100; cards = acc["cards"].AsArray().Count; }
			GameSystem.instance.game_data.user_data.cp_num = 100;
			Assert.Equal("Done", game.Run(new GashaConnection(), new RingConnection()));
			Assert.Equal("Standard Gacha", main.gacha_response.packs[0].name);
			Assert.Equal(201, main.ring_response.list[0].shopitem_id);

			main.gacha_pack = main.gacha_response.packs[0];
			main.gasha_type = GashaUtility.getGashaType(main.gacha_pack);
			main.gasha_count = main.getLotNum(main.gacha_pack);
			Assert.Equal(10, main.gasha_count);
			Assert.Equal("Done", game.Run(new SubGashaExecConnection()));

			Assert.Equal(10, main.gasha_exec_response.card_list.Length);
			Assert.Equal(55, GameSystem.instance.game_data.user_data.cp_num);
			lock (game.Server.State) Assert.Equal(cards + 10, acc["cards"].AsArray().Count);
			Assert.Equal("NormalGashaDirection", main.substate_controller.next_scene);
			Assert.Same(main.gasha_exec_response, ((GashaResultData)main.substate_controller.next_param).gasha_exec_response_);
		} finally { Scene.Remove(main); }
	}

	[Fact]
	public void Gacha_rates_keep_their_value_on_a_device_that_writes_decimals_with_a_comma()
	{
		GashaMain main = Scene.Place<GashaMain>(2);
		CultureInfo culture = CultureInfo.CurrentCulture;
		try {
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.Equal("Done", game.Run(new GashaConnection()));
			Assert.Equal(80f, main.gacha_response.packs[0].rate_r);
		} finally {
			CultureInfo.CurrentCulture = culture;
			Scene.Remove(main);
		}
	}

	[Fact]
	public void Gacha_direction_loads_the_art_of_the_drawn_card()
	{
		EventScene.MasterData(game);
		object param = GameSystem.scene_manager.getParameter();
		GameSystem.scene_manager.setParamater(new GashaResultData { gasha_exec_response_ = new GachaExecResponse { card_list = new[] { new GachaPrize { base_id = 1002, is_new = 1 } } } });
		// The direction's card loader and the result view.
		var chara = Scene.Place<GashaResultLoadChara>(2);
		var result = Scene.Place<GashaDirecResult>(2);
		try {
			Assert.Equal("Done", game.Run(new GashaResultLoadCurrentCharaState { result_load_chara_ = chara, direc_result_ = result }));
			Assert.True(result.card_object.is_load);
			Assert.True(result.card_object.gameObject.activeSelf);
		} finally {
			Scene.Remove(chara);
			Scene.Remove(result);
			GameSystem.scene_manager.setParamater(param);
		}
	}

	/// <summary>The animated direction draws again from the same pack, and its movie part loads a movie that
	/// its scene's start list names (its machine waits for "Ok").</summary>
	[Fact]
	public void Gacha_animated_direction_draws_once_more_from_the_same_pack_and_loads_its_movie()
	{
		GashaMain main = Scene.Place<GashaMain>(2);
		Assert.Equal("Done", game.Run(new GashaConnection()));
		GachaPack pack = main.gacha_response.packs[0];
		Scene.Remove(main);
		GachaExecResponse first = new GachaExecResponse { card_list = new[] { new GachaPrize { base_id = 1001 } } };
		object param = GameSystem.scene_manager.getParameter();
		GameSystem.scene_manager.setParamater(new GashaResultData { gasha_pack_ = pack, gasha_type_ = GashaDef.GashaType.Animation, gasha_exec_response_ = first });
		PlayMakerFSM movie = null;
		AnimGashaDirection direction = Scene.Place<AnimGashaDirection>(2, d => {
			GameHost.Fill((Component)Stage.Get(d.animation_gasha, "movie_"), 1);
			Fsm fsm = new Fsm("AnimationGasha");
			fsm.AddState("Movie").AddTransition("Ok", "Loaded");
			fsm.AddState("Loaded");
			movie = d.animation_gasha.gameObject.AddComponent<PlayMakerFSM>();
			movie.SetFsm(fsm);
			foreach (var (list, name) in new[] { ("movies_01_", "gasha_start"), ("movies_02_", "gasha_after_win"), ("movies_03_", "gasha_win") })
				GameHost.Set(d.animation_gasha, list, new[] { name });
		});
		try {
			lock (game.Server.State) Scene.Account(game)["user"]["cp_num"] = 20;
			Assert.Equal("Done", game.Run(new GashaDirecExecConnection()));
			Assert.Equal(2, direction.card_list.Count);
			Assert.Equal(15, GameSystem.instance.game_data.user_data.cp_num);
			Assert.NotSame(first, direction.result_data.gasha_exec_response_);
			AudioSystem audio = GameSystem.instance.audio_system;
			PlayerPrefs.SetInt("valume_bgm", 6);
			audio.bgm_volume = 0.6f;
			direction.animation_gasha.SendMessage("_load_rand_movie", 1);
			Assert.True(GameHost.RunFor(() => movie.ActiveStateName == "Loaded", 10));
			// The movie fades the music out while it plays, and back in to the stored level once it ends.
			Assert.True(GameHost.RunFor(() => audio.bgm_volume < 0.6f, 10));
			Assert.True(GameHost.RunFor(() => Mathf.Approximately(audio.bgm_volume, 0.6f), 10), "bgm volume " + audio.bgm_volume);
		} finally {
			Scene.Remove(direction);
			GameSystem.scene_manager.setParamater(param);
			GameSystem.portal_manager.Init();
		}
	}
}

[Collection("game")]
public class CardListTests
{
	readonly Booted game;
	public CardListTests(Booted game) { this.game = game; }

	[Fact]
	public void Card_list_is_stored_and_a_card_is_locked_on_the_server()
	{
		long id = Scene.Give(game, 1002);
		Assert.Equal("Done", game.Run(new ellania.State.CardListConnection()));
		Assert.NotNull(GameSystem.instance.game_data.getCard(id));
		Assert.Equal(5, GameSystem.instance.game_data.party_.Length);

		ellania.CardList.CardListMain main = Scene.Place<ellania.CardList.CardListMain>(2);
		try {
			main.card_list_holder.lock_list.Add(id);
			Assert.Equal("Done", game.Run(new ellania.CardList.CardLockConnection()));
			Assert.Equal(1, (int)Scene.ServerCard(game, id)["is_lock"]);
		} finally { Scene.Remove(main); }
	}

	[Fact]
	public void Card_dictionary_gets_the_album_of_the_owned_characters()
	{
		Scene.Give(game, 1003);
		var main = Scene.Place<ellania.CharacterDictionary.CharacterDictionaryMain>(2);
		try {
			Assert.Equal("Done", game.Run(new ellania.CharacterDictionary.CharacterDictionaryConnectionState()));
			Assert.Contains(main.character_album_data, a => a.base_id == 1003);
			// A tap on a filter row reaches the album's listener.
			int filtered = 0;
			main.event_lisnener.filter += () => filtered++;
			var row = Scene.Place<ellania.CharacterDictionary.CharacterDictionaryFilterItem>(1);
			((tk2dUIItem)Stage.Get(row, "ui_item_")).SimulateClick();
			Scene.Remove(row);
			Assert.Equal(1, filtered);
		} finally { Scene.Remove(main); }
	}
}

[Collection("game")]
public class TrainingTests
{
	readonly Booted game;
	public TrainingTests(Booted game) { this.game = game; }

	[Fact]
	public void Training_previews_then_composes_two_materials_into_the_base_card()
	{
		long baseCard = Scene.Give(game, 1001), m1 = Scene.Give(game, 1002), m2 = Scene.Give(game, 1002);
		Assert.Equal("Done", game.Run(new ellania.State.CardListConnection()));
		var main = Scene.Place<ellania.Training.TrainingMain>(2);
		try {
			var data = main.training_top.training_data;
			data.base_instance_id = baseCard;
			data.material_instance_id_list = new System.Collections.Generic.List<long> { m1, m2 };
			Assert.Equal("Done", game.Run(new ellania.Training.TrainingConnectReadyState()));
			Assert.Equal(120, main.training_top.training_ready_data.get_experience);
			Assert.Equal(10000, main.training_top.training_ready_data.exp_after_);

			Assert.Equal("Done", game.Run(new ellania.Training.TrainingConnectState()));
			Assert.Equal(2, GameSystem.instance.game_data.getCard(baseCard).level);
			Assert.Equal(2, main.training_top.training_result_data.after_data.level);
			Assert.Null(Scene.ServerCard(game, m1));
			Assert.Equal(2, (int)Scene.ServerCard(game, baseCard)["level"]);
			lock (game.Server.State) Assert.Equal((int)Scene.Account(game)["user"]["gold_num"], GameSystem.instance.game_data.user_data.gold_num);
		} finally { Scene.Remove(main); }
	}

	[Fact]
	public void Composition_result_shows_a_plus_of_one()
	{
		var numbers = Scene.Place<ellania.composition.ResultNumbers>(1);
		try {
			numbers.SetData(120, 1);
			Assert.True(((Component)Stage.Get(numbers, "plus_data_")).gameObject.activeSelf);
			Assert.True(((GameObject)Stage.Get(numbers, "symbol_")).activeSelf);
		} finally { Scene.Remove(numbers); }
	}
}

[Collection("game")]
public class AwakeningTests
{
	readonly Booted game;
	public AwakeningTests(Booted game) { this.game = game; }

	[Fact]
	public void Awakening_evolves_the_card_and_its_production_loads_the_card_before_and_after()
	{
		EventScene.MasterData(game);
		long baseCard = Scene.Give(game, 1001);
		Scene.Give(game, 1002);
		Assert.Equal("Done", game.Run(new ellania.State.CardListConnection()));
		using IDisposable scene = TitleScene.KeepScene();
		var main = Scene.Place<ellania.Awakening.AwakeningMain>(2);
		ellania.AwakeningProduction.AwakeningProductionMain production = null;
		try {
			ellania.Awakening.AwakeningData data = main.awakening_top.awakening_data;
			data.base_card_data = GameSystem.instance.game_data.getCard(baseCard);
			data.select_evolve_id = 1;
			Assert.Equal("Done", game.Run(new ellania.Awakening.AwakeningConnectState()));
			Assert.Equal(1004, (int)Scene.ServerCard(game, baseCard)["base_id"]);
			Assert.Equal(1004, GameSystem.instance.game_data.getCard(baseCard).base_id);
			Assert.Equal("Awakening", GameSystem.scene_manager.next_scene.name_);

			// The production scene loads the card's art before and after.
			EventScene.SceneChangeDone();
			production = Scene.Place<ellania.AwakeningProduction.AwakeningProductionMain>(2);
			Assert.Equal("Done", game.Run(new ellania.AwakeningProduction.CardLoadState { before_after_ = true }));
			Assert.True(production.card_object.is_load);
			Assert.Equal("Done", game.Run(new ellania.AwakeningProduction.CardLoadState { before_after_ = false }));
			Assert.True(production.card_object.is_load);
		} finally {
			if (production != null) Scene.Remove(production);
			Scene.Remove(main);
			GameSystem.scene_manager.clearNextScene();
		}
	}
}

[Collection("game")]
public class SellTests
{
	readonly Booted game;
	public SellTests(Booted game) { this.game = game; }

	static ellania.Sell.SellMain Place() { return Scene.Place<ellania.Sell.SellMain>(4); }

	static ListCharacterData Listed(long id)
	{
		return new ListCharacterData { card_entity = new CardEntity(GameSystem.instance.game_data.getCard(id)) };
	}

	[Fact]
	public void Sell_sells_the_chosen_card_and_a_locked_one_is_refused()
	{
		long sold = Scene.Give(game, 1003), locked = Scene.Give(game, 1002);
		lock (game.Server.State) Scene.Account(game)["cards"].AsArray().Last()["is_lock"] = 1;
		// The character master data the title loads before this screen opens (the rebuilt list reads it).
		EventScene.MasterData(game);
		Assert.Equal("Done", game.Run(new ellania.State.CardListConnection()));
		var main = Place();
		try {
			main.sell_list_holder.sell_infomation.setInfomation(new System.Collections.Generic.List<ListCharacterData> { Listed(locked) });
			Assert.Equal("Error", game.Run(new ellania.Sell.SellConnectState()));
			Assert.NotNull(Scene.ServerCard(game, locked));

			main.sell_list_holder.sell_infomation.setInfomation(new System.Collections.Generic.List<ListCharacterData> { Listed(sold) });
			Sold(main, new ellania.Sell.SellConnectState(), 200, () => Assert.Null(Scene.ServerCard(game, sold)));
		} finally {
			Scene.Remove(main);
		}
	}

	[Fact]
	public void Sell_lists_the_battle_pieces_sells_one_and_the_sold_popup_closes_on_OK()
	{
		// The battle piece master data the title loads before this screen opens.
		Assert.Equal("Done", game.Run(new ellania.Title.GetBaseDataBattlepieceConnection()));
		var main = Place();
		try {
			long piece = Scene.Give(game, 1, GameDef.PRIZE_TYPE_BATTLEPIECE);
			Assert.Equal("Done", game.Run(new ellania.Sell.SellPieceConnectState()));
			BattlepieceData listed = main.battlepiece_data_list.Single(p => p.battlepiece_id == piece);
			Assert.Equal(main.battlepiece_data_list.Length, main.battle_piece_list.item_list.Count);

			main.sell_battlepiece_list.Add(new BattlePieceCustomData { base_ = listed });
			Sold(main, new ellania.Sell.SellBattlePieceState(), 50, () => {
				lock (game.Server.State) Assert.DoesNotContain(Scene.Account(game)["battlepieces"].AsArray(), p => (long)p["battlepiece_id"] == piece);
			});
		} finally {
			Scene.Remove(main);
		}
	}

	/// <summary>Runs a sale until the "sold" popup shows the gold that it gave and waits for its OK: the
	/// sold thing is gone, the stored gold has the price; the OK closes the popup and ends the sale.</summary>
	void Sold(ellania.Sell.SellMain main, FsmStateAction sale, int price, Action gone)
	{
		int gold;
		lock (game.Server.State) gold = (int)Scene.Account(game)["user"]["gold_num"];
		PlayMakerFSM machine = EventScene.Start(sale);
		try {
			ellania.Sell.SellSoldPopupWindow popup = main.sell_sold_window;
			Assert.True(GameHost.RunFor(() => GameHost.Shown(popup) && popup.button_list_[0].gameObject.activeSelf, 10));
			EngineLoop.Tick();
			gone();
			Assert.Equal(gold + price, GameSystem.instance.game_data.user_data.gold_num);
			Assert.Equal(price.ToString(), BattleStage.Text(popup, "gren_num_"));
			Assert.Equal("S0", machine.ActiveStateName);
			popup.button_list_[0].SimulateClick();
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "Done" && !popup.gameObject.activeSelf, 10));
		} finally {
			UnityEngine.Object.Destroy(machine.gameObject);
		}
	}
}

[Collection("game")]
public class CharacterInfoTests
{
	readonly Booted game;
	public CharacterInfoTests(Booted game) { this.game = game; }

	/// <summary>The scene's machine on the object: states S0, S1, ... of the actions, and the
	/// transitions "from event to" (state numbers).</summary>
	static PlayMakerFSM Machine(GameObject owner, FsmStateAction[] actions, params string[] transitions)
	{
		Fsm fsm = new Fsm(owner.name);
		for (int i = 0; i < actions.Length; i++) fsm.AddState("S" + i, actions[i]);
		foreach (string[] t in transitions.Select(t => t.Split(' '))) fsm.GetState("S" + t[0]).AddTransition(t[1], "S" + t[2]);
		PlayMakerFSM machine = owner.AddComponent<PlayMakerFSM>();
		machine.SetFsm(fsm);
		return machine;
	}

	static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child.AddComponent<T>();
	}

	/// <summary>The move animation (stopping at the curve's end) of a sliding window.</summary>
	static void Sliding(Component window)
	{
		GameHost.Set(GameHost.Fill(window.gameObject.AddComponent<TranslationAnimation>(), 1), "auto_stop_", true);
		window.gameObject.AddComponent<ellania.MoveWindowController>();
	}

	/// <summary>The slot row's two buttons and frames.</summary>
	static void SlotButtons(ellania.CharacterInfo.CharacterInfoFreeAbility row)
	{
		var buttons = new ellania.CharacterInfo.CharacterInfoFreeButton[2];
		for (int i = 0; i < 2; i++) {
			buttons[i] = GameHost.Fill(Child<ellania.CharacterInfo.CharacterInfoFreeButton>(row, "free" + i), 3);
			GameHost.Set(buttons[i], "button_id_", i);
		}
		GameHost.Set(row, "free_ability_button_", buttons);
		GameHost.Set(row, "free_slot_", new[] { Child<Transform>(row, "slot0").gameObject, Child<Transform>(row, "slot1").gameObject });
	}

	/// <summary>The character info screen of a card as its scene holds it: its machine (start, main, ability
	/// window) and the ability list's (start, open, main, the equip and snatch popups, the slot set).</summary>
	static (ellania.CharacterInfo.CharacterInfoMain, PlayMakerFSM) Screen(long card)
	{
		GameSystem.scene_manager.setParamater(new ellania.CharacterInfo.CharacterInfoData { temp_card_data = GameSystem.instance.game_data.getCard(card) });
		GameObject obj = new GameObject("CharacterInfo");
		obj.SetActive(false);
		PlayMakerFSM screen = Machine(obj, new FsmStateAction[] { new ellania.CharacterInfo.CharacterInfoLoadCardState(),
			new ellania.CharacterInfo.CharacterInfoLoadState(), new ellania.CharacterInfo.CharacterInfoStartState(),
			new ellania.CharacterInfo.CharacterInfoMainState(), new ellania.CharacterInfo.CharacterInfoAbilityWindowState() },
			"0 FINISHED 1", "1 FINISHED 2", "2 FINISHED 3", "3 AbilityWindow 4", "4 FINISHED 3");
		var main = GameHost.Fill(obj.AddComponent<ellania.CharacterInfo.CharacterInfoMain>(), 5);
		GameHost.Set(main.status, "status_num_", Enumerable.Range(0, 5).Select(i => Child<TextMesh>(main.status, "status" + i)).ToArray());
		SlotButtons(main.free_ability);
		SlotButtons(main.ability_change);
		Sliding(main.ability_change);
		var holder = main.ability_list_holder;
		Sliding(holder);
		holder.gameObject.SetActive(false);
		PlayMakerFSM list = Machine(holder.gameObject, new FsmStateAction[] { new ellania.CharacterInfo.CharacterInfoAbilityCardStartState(),
			new ellania.CharacterInfo.CharacterInfoAbilityCardOpenState(), new ellania.CharacterInfo.CharacterInfoAbilityCardMainState(),
			new ellania.CharacterInfo.CharacterInfoAbilityCardYesNoPopupState { popup_type_ = ellania.CharacterInfo.AbilityCardPopup.Type.Equip },
			new ellania.CharacterInfo.CharacterInfoAbilitySlotSetConnection(),
			new ellania.CharacterInfo.CharacterInfoAbilityCardYesNoPopupState { popup_type_ = ellania.CharacterInfo.AbilityCardPopup.Type.Snatch } },
			"0 FINISHED 1", "1 FINISHED 2", "2 Equip 3", "3 Yes 4", "3 No 2", "4 FINISHED 2", "2 Snatch 5", "5 Yes 4", "5 No 2");
		GameHost.Set(holder.popup, "message_", new[] { " is set.", "", " is taken from its character." });
		GameHost.Set(GameHost.Fill(main.alpha_controller.gameObject.AddComponent<tk2dSpriteAlphaAnimation>(), 1), "auto_stop_", true);
		EventScene.FillPrefab(main, 0);
		obj.SetActive(true);
		Assert.True(GameHost.RunFor(() => screen.ActiveStateName == "S3", 10));
		return (main, list);
	}

	/// <summary>The user taps the free slot 0 (once, to open the list), then the card in the list, then Yes;
	/// the list waits again once the slot holds the card.</summary>
	static void SetSlot(ellania.CharacterInfo.CharacterInfoMain main, PlayMakerFSM list, long card, bool open = true)
	{
		if (open) ((ellania.CharacterInfo.CharacterInfoFreeButton[])Stage.Get(main.free_ability, "free_ability_button_"))[0].SendMessage("_pushFree");
		var holder = main.ability_list_holder;
		ellania.CharacterInfo.AbilityCardItem item = null;
		Assert.True(GameHost.RunFor(() => list.ActiveStateName == "S2"
			&& (item = holder.GetComponentsInChildren<ellania.CharacterInfo.AbilityCardItem>().SingleOrDefault(i => i.data?.instance_id_ == card)) != null, 10));
		((tk2dUIItem)Stage.Get(item, "ui_item_")).SimulateClick();
		Assert.Equal(2, GameHost.WaitForPopup(10).Length);
		GameSystem.instance.popup_window.button_list_[1].SimulateClick();
		Assert.True(GameHost.RunFor(() => list.ActiveStateName == "S2" && main.card_data.slot[0].card_id == card, 10));
	}

	[Fact]
	public void Character_info_sets_ability_cards_moves_one_from_another_character_and_sets_a_character_card()
	{
		EventScene.MasterData(game);
		Assert.Equal("Done", game.Run(new ellania.Title.GetBaseDataAbilityConnection()));
		long first = Scene.Give(game, 1001), second = Scene.Give(game, 1001), rune = Scene.Give(game, 2001, GameDef.PRIZE_TYPE_ABILITY), bond = Scene.Give(game, 1002);
		// The rune is locked (the list offers it all the same); the Archer's bond is at its limit, so it can
		// give its friendship ability to a slot.
		lock (game.Server.State) {
			JsonArray cards = Scene.Account(game)["cards"].AsArray();
			cards.First(c => (long)c["card_id"] == rune)["is_lock"] = 1;
			cards.First(c => (long)c["card_id"] == bond)["friendship_level"] = 5;
		}
		Assert.Equal("Done", game.Run(new ellania.State.CardListConnection()));
		object param = GameSystem.scene_manager.getParameter();
		ellania.CharacterInfo.CharacterInfoMain main = null;
		try {
			// The rune into the first card's slot: stored, and the card's opened abilities stay as they were.
			(main, var list) = Screen(first);
			SetSlot(main, list, rune);
			JsonNode stored = Scene.ServerCard(game, first);
			Assert.Equal(rune, (long)stored["slot"][0]["card_id"]);
			Assert.Equal(2001, (int)stored["slot"][0]["ability"]["ability_id"]);
			Assert.Equal(0, (int)stored["open_ability_num"]);
			GameSystem.instance.popup_window.Close();
			Scene.Remove(main);

			// The same rune into the second card's slot (it is taken from the first), then in Character mode
			// the Archer in its place.
			(main, list) = Screen(second);
			SetSlot(main, list, rune);
			Assert.Equal(rune, (long)Scene.ServerCard(game, second)["slot"][0]["card_id"]);
			Assert.Equal(0L, (long)Scene.ServerCard(game, first)["slot"][0]["card_id"]);
			Assert.Equal(0, (int)Scene.ServerCard(game, first)["slot"][0]["ability"]["ability_id"]);
			Assert.Equal(0L, GameSystem.instance.game_data.getCard(first).slot[0].card_id);
			main.ability_list_holder.SendMessage("_pushChara");
			SetSlot(main, list, bond, false);
			stored = Scene.ServerCard(game, second)["slot"][0];
			Assert.Equal(bond, (long)stored["card_id"]);
			Assert.Equal(1, (int)stored["ability"]["ability_id"]);
		} finally {
			GameSystem.instance.popup_window.Close();
			GameSystem.scene_manager.setParamater(param);
			if (main != null) Scene.Remove(main);
		}
	}
}
