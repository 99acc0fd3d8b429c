// The menu's screens that talk to the server: options (OptionGet, OptionSet), change name
// (UserRename), account hand-over out (common/GetAccountTransferInfo, common/AccountTransferPasswordRegist)
// and the invite code (atom/AtomInvite); and the branch menu's buttons. Each screen's *Main is placed as
// its scene holds it.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using ellania;
using ellania.ChangeName;
using ellania.InheritingData;
using ellania.InviteCode;
using ellania.Option;

/// <summary>Scene objects for the menu, asset and debug tests: a screen's component on an object of its
/// own, its serialized references filled with blank placeholders (GameHost's filler), set up before it
/// wakes; and a machine whose named events lead on to the next state.</summary>
static class MenuScene
{
	const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static T Place<T>(int depth, Action<T> setup = null) where T : Component
	{
		GameObject owner = new GameObject(typeof(T).Name);
		owner.SetActive(false);
		T main = owner.AddComponent<T>();
		Fill(main, depth);
		setup?.Invoke(main);
		owner.SetActive(true);
		EngineLoop.Tick();
		return main;
	}

	public static T Fill<T>(T target, int depth) where T : Component
	{
		GameHost.Fill(target, depth);
		return target;
	}

	public static object Get(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, kFields | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static void Remove(Component main)
	{
		UnityEngine.Object.Destroy(main.gameObject);
		EngineLoop.Tick();
	}

	/// <summary>Like Booted.Run, with more events than FINISHED leading to the next state.</summary>
	public static string Run(string[] forward, params FsmStateAction[] actions) { return Booted.RunMachine(forward, actions); }

	public static JsonObject Account(Booted game) { return game.Server.State.Accounts[ServerComm.GetAccountID()]; }
}

[Collection("game")]
public class OptionTests
{
	readonly Booted game;
	public OptionTests(Booted game) { this.game = game; }

	[Fact]
	public void Options_show_the_servers_switches_and_send_a_changed_one_back()
	{
		JsonArray options = MenuScene.Account(game)["options"].AsArray();
		options.Add(new JsonObject { ["type"] = (int)OptionMain.OptionType.kBOSS_RANKING, ["val"] = 0 });
		// The volume sliders point back at their sound settings, as the scene wires them.
		OptionMain main = MenuScene.Place<OptionMain>(3, m => {
			foreach (string v in new[] { "volume_bgm_", "volume_se_", "volume_voice_" }) GameHost.Set(MenuScene.Get(m.option_set, v), "sound_set_", m.option_set);
		});
		try {
			Assert.Equal("Done", game.Run(new OptionStartState()));
			// The sliders are unlocked once the option voice sample has loaded.
			Assert.True(GameHost.RunFor(() => (bool)MenuScene.Get(main.option_set, "is_download_"), 10));
			SwitchSetting boss = (SwitchSetting)MenuScene.Get(main.option_setting, "switch_boss_");
			Assert.False(boss.swith_flag);
			Assert.True(main.option_setting.option_data.info_help);

			boss.setButtonMode(true);
			Assert.Equal("Done", MenuScene.Run(new[] { "Connect" }, new OptionConnectCheckState(), new OptionConnectState()));
			Assert.Equal(1, (int)options.Single(o => (int)o["type"] == (int)OptionMain.OptionType.kBOSS_RANKING)["val"]);
			Assert.Equal(1, (int)options.Single(o => (int)o["type"] == (int)OptionMain.OptionType.kTOURNAMENT)["val"]);
		} finally {
			MenuScene.Remove(main);
		}
	}
}

[Collection("game")]
public class NameTests
{
	readonly Booted game;
	public NameTests(Booted game) { this.game = game; }

	[Fact]
	public void Change_name_sends_the_new_name_and_profile_and_stores_the_servers_answer()
	{
		UserData user = GameSystem.instance.game_data.user_data;
		JsonNode server_user = MenuScene.Account(game)["user"];
		user.name = (string)server_user["name"];
		user.message = (string)server_user["message"];
		ChangeNameMain main = MenuScene.Place<ChangeNameMain>(3);
		try {
			Assert.Equal("Done", game.Run(new ChangeNameStartState()));
			Assert.Equal(user.name, main.change_name_top.name_data.user_name);

			// The input state shows a profile over 12 characters with a break after the 12th.
			main.change_name_top.setName("Renamed");
			main.change_name_top.setProfile("Hello from th\ne menu");
			Assert.Equal("Done", game.Run(new ChangeNameConnectState()));
			Assert.Equal("Renamed", (string)server_user["name"]);
			Assert.Equal("Hello from the menu", (string)server_user["message"]);
			Assert.Equal("Renamed", user.name);
			Assert.Equal("Hello from the menu", user.message);
			Assert.Equal("Hello from t\nhe menu", main.change_name_top.name_data.user_profile);

			// The server refuses a name over 10 characters: the state fails and the game keeps the old name.
			main.change_name_top.setName("Much too long a name");
			Assert.Equal("Error", game.Run(new ChangeNameConnectState()));
			Assert.Equal("Renamed", user.name);
			Assert.Equal("Renamed", (string)server_user["name"]);
		} finally {
			MenuScene.Remove(main);
		}
	}
}

[Collection("game")]
public class InheritTests
{
	readonly Booted game;
	public InheritTests(Booted game) { this.game = game; }

	[Fact]
	public void Hand_over_refuses_a_short_and_an_unmatched_password_then_registers_the_matched_one()
	{
		JsonObject account = MenuScene.Account(game);
		InheritingDataMain main = MenuScene.Place<InheritingDataMain>(3, m => {
			// The scene's parts: the areas and the decision button send their taps to the screen, the
			// popups' texts, and the screen's machine.
			foreach (var (area, tap) in new[] { ("first_password_area_", "_firstInput"), ("second_password_area_", "_secondInput") }) {
				tk2dUIItem item = (tk2dUIItem)MenuScene.Get(MenuScene.Get(m.inheriting_top, area), "password_area_");
				item.sendMessageTarget = m.gameObject;
				item.SendMessageOnClickMethodName = tap;
			}
			tk2dUIItem decision = (tk2dUIItem)MenuScene.Get(m.inheriting_top, "decision_button_");
			decision.sendMessageTarget = m.gameObject;
			decision.SendMessageOnClickMethodName = "_PasswordSetConnect";
			var texts = (System.Collections.Generic.List<InheritingDataMain.PopupData>)MenuScene.Get(m, "popup_comment_list_");
			foreach (PopupState state in new[] { PopupState.MismatchCount, PopupState.NoMatchError, PopupState.Complete })
				texts.Add(new InheritingDataMain.PopupData { state = state, title = state + " title", message = "Set." });
			m.keyboard.enabled = false;
			Fsm fsm = new Fsm("InheritingData");
			fsm.AddState("Start", new InheritingDataStartState()).AddTransition("FINISHED", "Get");
			fsm.AddState("Get", new InheritingDataGetConnectState()).AddTransition("FINISHED", "Top");
			fsm.AddState("Top", new InheritingDataTopState()).AddTransition("PushArea", "Input").AddTransition("PopUp", "Popup").AddTransition("Send", "Decision");
			fsm.AddState("Input", new InheritingDataInputState()).AddTransition("FINISHED", "Top");
			fsm.AddState("Popup", new InheritingDataPopupState()).AddTransition("Cancel", "Top").AddTransition("FINISHED", "Done");
			fsm.AddState("Decision", new InheritingDataDecisionConnectState()).AddTransition("FINISHED", "End");
			fsm.AddState("End", new InheritingDataConnectionEndState()).AddTransition("FINISHED", "Popup");
			fsm.AddState("Done");
			m.gameObject.AddComponent<PlayMakerFSM>().SetFsm(fsm);
		});
		InheritingDataTop top = main.inheriting_top;
		Func<string> state = () => main.main_fsm.ActiveStateName;
		Action<InheritingPasswordArea, string> type = (area, password) => {
			((tk2dUIItem)MenuScene.Get(area, "password_area_")).SimulateClick();
			Assert.Equal("Input", state());
			TouchScreenKeyboard.Type(password);
			Assert.True(GameHost.RunFor(() => state() != "Input", 5));
		};
		Action<PopupState> shown = popup => {
			Assert.Equal("Popup", state());
			Assert.Equal(popup, main.display_popup_state);
			Assert.Contains(popup + " title", GameHost.PopupText());
			GameHost.WaitForPopup(5)[0].SimulateClick();
			Assert.True(GameHost.RunFor(() => state() != "Popup", 5));
		};
		try {
			Assert.True(GameHost.RunFor(() => state() == "Top", 10));
			Assert.Equal((string)account["user"]["transfer_id"], top.take_over_id_text);
			Assert.False(main.password_configured_flg);

			// Fewer than 6 characters, then a repeat that does not match: each shows its popup and the
			// screen goes back to the top.
			type(top.first_password_area, "abc");
			shown(PopupState.MismatchCount);
			type(top.first_password_area, "secret12");
			Assert.Equal("Top", state());
			type(top.second_password_area, "secret13");
			shown(PopupState.NoMatchError);
			Assert.Equal("Top", state());
			Assert.Null(top.password_data.password);

			// The matched repeat is kept and sent; the popup and the top show its limit as a date of the
			// device's time zone.
			type(top.second_password_area, "secret12");
			Assert.Equal("secret12", top.password_data.password);
			((tk2dUIItem)MenuScene.Get(top, "decision_button_")).SimulateClick();
			Assert.True(GameHost.RunFor(() => state() == "Popup", 10));
			Assert.Equal(ellania.Utility.md5("secret12"), (string)account["password"]);
			string limit = DateTimeOffset.FromUnixTimeSeconds((long)account["transfer_limit"]).LocalDateTime.ToString("yyyy年MM月dd日HH:mm");
			Assert.Equal(limit, main.password_limit_time_text);
			shown(PopupState.Complete);
			Assert.Equal("Done", state());
			Assert.True(main.password_configured_flg);

			Assert.Equal("Done", game.Run(new InheritingDataGetConnectState()));
			Assert.Contains(limit, ((TextMesh)MenuScene.Get(top, "password_limit_text_")).text);
		} finally {
			account["password"] = "";
			MenuScene.Remove(main);
		}
	}
}

[Collection("game")]
public class InviteTests
{
	readonly Booted game;
	public InviteTests(Booted game) { this.game = game; }

	[Fact]
	public void Invite_opens_the_servers_invite_url_with_the_friend_code()
	{
		string opened = null;
		Application.LogCallback log = (text, trace, type) => { if (text.StartsWith("Application.OpenURL: ")) opened = text.Substring(21); };
		Application.logMessageReceived += log;
		InviteCodeMain main = MenuScene.Place<InviteCodeMain>(3);
		try {
			Assert.Equal("Done", game.Run(new InviteCodeStartState(), new InviteCodeConnectState()));
			// No code is typed yet: the decision button is off.
			Assert.Equal(Vector2.zero, main.invite_code_top.decide_button.button_collider.size);
		} finally {
			Application.logMessageReceived -= log;
			MenuScene.Remove(main);
		}
		Assert.Equal("http://127.0.0.1:" + game.Server.Port + "/invite/" + MenuScene.Account(game)["user"]["friend_code"], opened);
	}
}

[Collection("game")]
public class BranchTests
{
	[Fact]
	public void Branch_greys_out_the_battle_piece_button_before_pieces_open_and_a_button_opens_its_screen()
	{
		UserData user = GameSystem.instance.game_data.user_data;
		int open = user.battlepiece_open;
		user.battlepiece_open = 0;
		// The branch scene's buttons, each with its label (its first child), its move and the screen it opens.
		var buttons = new System.Collections.Generic.List<ellania.Branch.BranchButton>();
		ellania.Branch.BranchMain main = MenuScene.Place<ellania.Branch.BranchMain>(2, m => {
			System.Collections.IList rows = (System.Collections.IList)MenuScene.Get(m, "button_list_");
			Type row = rows.GetType().GetGenericArguments()[0];
			foreach (var (type, scene) in new[] { (ellania.Branch.BranchMain.BranchType.Party, "Setting"), (ellania.Branch.BranchMain.BranchType.BattlePiece, "BattlePiece") }) {
				ellania.Branch.BranchButton button = TitleScene.Child<ellania.Branch.BranchButton>(m, type.ToString(), 0);
				TitleScene.Child<tk2dSprite>(button, "label", 0);
				PointMoveAnimation move = GameHost.Fill(button.gameObject.AddComponent<PointMoveAnimation>(), 0);
				((System.Collections.Generic.List<int>)MenuScene.Get(move, "point_position_")).AddRange(new[] { 0, 0 });
				object r = Activator.CreateInstance(row, true);
				row.GetField("button").SetValue(r, button);
				row.GetField("button_move_").SetValue(r, move);
				row.GetField("type").SetValue(r, type);
				row.GetField("next_scene_name").SetValue(r, scene);
				rows.Add(r);
				buttons.Add(button);
			}
		});
		using IDisposable kept = TitleScene.KeepScene();
		try {
			Assert.Equal("Done", Booted.RunMachine(new string[0], new ellania.Branch.BranchInitState()));
			Assert.Equal(Color.gray, buttons[1].GetComponent<tk2dSprite>().color);
			Assert.False(buttons[1].GetComponent<BoxCollider2D>().enabled);
			Assert.True(buttons[0].GetComponent<BoxCollider2D>().enabled);
			// A tap on the party button opens the party screen.
			Assert.True(TitleScene.AskFor("Setting", done => { buttons[0].SendMessage("push"); return GameHost.RunFor(done, 10); }));
		} finally {
			user.battlepiece_open = open;
			MenuScene.Remove(main);
		}
	}
}

[Collection("game")]
public class HelpTests
{
	[Fact]
	public void Help_item_opens_its_page_in_the_menus_web_view()
	{
		ellania.Menu.MenuMain main = MenuScene.Place<ellania.Menu.MenuMain>(2);
		// A help item of the menu scene: its button sends _open to the opener, whose page loads into the menu's web view.
		var opener = MenuScene.Place<ellania.Menu.MenuOtherMenuWebViewOpener>(1, o => {
			WebViewConnecter page = (WebViewConnecter)MenuScene.Get(o, "webview_connecter_");
			GameHost.Set(page, "web_view_control_", main.webview_control);
			GameHost.Set(page, "is_load_streaming_assets_", true);
			page.url_path = "help";
			tk2dUIItem button = o.gameObject.AddComponent<tk2dUIItem>();
			button.sendMessageTarget = o.gameObject;
			button.SendMessageOnClickMethodName = "_open";
		});
		Fsm fsm = new Fsm("Menu");
		fsm.AddState("Help", new ellania.Menu.MenuHelpState());
		PlayMakerFSM machine = new GameObject("MenuMachine").AddComponent<PlayMakerFSM>();
		try {
			machine.SetFsm(fsm);
			opener.GetComponent<tk2dUIItem>().SimulateClick();
			Assert.True(GameHost.RunFor(() => !main.webview_control.is_close, 5));
			UniWebView view = main.webview_control.GetComponent<UniWebView>();
			Assert.True(view.visible);
			Assert.Equal("file:///android_asset/WebView/help.html", view.url);
		} finally {
			MenuScene.Remove(machine);
			MenuScene.Remove(opener);
			MenuScene.Remove(main);
		}
	}
}
