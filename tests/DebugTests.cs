// The debug tools. Nothing in the game creates the debug menu or the GUI console: the tests place
// them as a debug scene would (the host registers the uGUI prefabs at Debug/GUIObjectCreater) and press
// their buttons. The drama test logs in at the server path its scene sets (127.0.0.1 and the test server's
// port, not a fixed address) and plays the first drama of its list; the drama test scene hands the drama
// its scene holds to the adventure; dbg/DbgRegistAccount makes an account under a chosen name.
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ellania.AdvTest;

/// <summary>
/// Each test runs against the one started game shared by the "game" collection, places the objects
/// it needs, drives frames through EngineLoop and GameHost.RunFor, and removes what it placed in a
/// finally block so later tests find the game as it was.
/// </summary>
[Collection("game")]
public class DebugTests
{
	readonly Booted game;
	public DebugTests(Booted game) { this.game = game; }

	/// <summary>
	/// The Verbose item is bound to this field through the name string passed to Bind, so the field
	/// name and that string must match.
	/// </summary>
	class Flags { public bool verbose; }

	/// <summary>
	/// Inactive children are searched too; Single fails the test when no button or more than one
	/// has the name, and the tick lets one engine frame run before the caller checks state.
	/// </summary>
	static void Press(GameObject root, string name)
	{
		root.GetComponentsInChildren<Button>(true).Single(b => b.name == name).onClick.Invoke();
		EngineLoop.Tick();
	}

	[Fact]
	public void Debug_menu_buttons_run_their_items_and_the_console_page_lists_the_log()
	{
		GameObject scene = new GameObject("DebugScene");
		try {
			GUIConsole console = scene.AddComponent<GUIConsole>();
			EngineLoop.Tick();
			Debug.Log("debug console line");
			Assert.Contains(console.logger.logs, l => l.condition_ == "debug console line");

			Flags flags = new Flags();
			int pings = 0;
			DebugMenu.Menu menu = new DebugMenu.Menu();
			menu.Initialize(scene);
			GUIConsoleDebugMenuItem console_item = new GUIConsoleDebugMenuItem("Console", console.logger);
			menu.root.AddChild(new DebugMenu.Bool("Verbose", DebugMenu.ValueAccessor<bool>.Bind(flags, "verbose")))
				.AddChild(new DebugMenu.Delegate("Ping", () => pings++))
				.AddChild(console_item);
			menu.Open();
			Assert.True(menu.is_open);

			Press(scene, "Ping");
			Press(scene, "Verbose");
			// Update runs before the label check; one press toggled the flag from false to true,
			// so the label must read "Verbose:True".
			menu.Update();
			Assert.Equal(1, pings);
			Assert.True(flags.verbose);
			Assert.Contains(scene.GetComponentsInChildren<Text>(true), t => t.text == "Verbose:True");

			Press(scene, "Console");
			Assert.Same(console_item, menu.current_group);
			Assert.True(console_item.active);
			// The first GroupTitle press leaves the console group for the root and deactivates it;
			// the second, pressed on the root, closes the menu.
			Press(scene, "GroupTitle");
			Assert.Same(menu.root, menu.current_group);
			Assert.False(console_item.active);
			Press(scene, "GroupTitle");
			Assert.False(menu.is_open);
		} finally {
			// Removing the scene root takes the menu and the console with it, so neither remains
			// in the shared game.
			MenuScene.Remove(scene.transform);
		}
	}

	[Fact]
	public void Drama_test_logs_in_at_its_server_path_and_plays_the_first_drama_of_its_list()
	{
		// Counted before the run so the final check proves exactly one new session came from this
		// login.
		int sessions = game.Server.State.Sessions.Count;
		// Waits until any scene change left by an earlier test has finished.
		GameHost.RunFor(() => MenuScene.Get(GameSystem.scene_manager, "coroutine_") == null, 10);
		DramaTestConnectionMain main = MenuScene.Place<DramaTestConnectionMain>(1, m => {
			GameHost.Set(m, "server_path_", "127.0.0.1:" + game.Server.Port);
			// Of the list "5\n7" only the first entry, 5, is expected to reach the adventure as
			// its parameter.
			GameHost.Set(m, "drama_id_list_", "5\n7");
		});
		GameObject machine = new GameObject("TestMachine");
		try {
			Fsm fsm = new Fsm("DramaTest");
			fsm.AddState("Connect", new DramaTestConnection());
			machine.AddComponent<PlayMakerFSM>().SetFsm(fsm);
			Assert.True(GameHost.RunFor(() => GameSystem.scene_manager.next_scene.name_ == "DramaTestConnection", 10));
			Assert.True(GameHost.RunFor(() => MenuScene.Get(GameSystem.scene_manager, "coroutine_") == null, 10));
		} finally {
			// NetworkContext is shared by all later tests, so staging is switched back off whether
			// or not the asserts passed.
			NetworkContext.isStaging = false;
			UnityEngine.Object.Destroy(machine);
			MenuScene.Remove(main);
		}
		Assert.Equal(sessions + 1, game.Server.State.Sessions.Count);
		Assert.Equal("Adventure", GameSystem.scene_manager.current_scene.name_);
		Assert.Equal(5L, GameSystem.scene_manager.getParameter());
	}

	[Fact]
	public void Drama_test_scene_hands_its_drama_to_the_adventure_it_starts()
	{
		DramaTestMain main = MenuScene.Place<DramaTestMain>(1, m => {
			((GameObject)MenuScene.Get(m, "adventure_controller_")).SetActive(false);
			DebugDramaData drama = (DebugDramaData)MenuScene.Get(m, "debug_drama_data_");
			// The empty middle entry is expected to be skipped, giving the characters 3 and 12.
			drama.characters = "3,,12";
			drama.bgms = "bgm_a,bgm_b";
			drama.script = new TextAsset("script");
		});
		try {
			Assert.True(((GameObject)MenuScene.Get(main, "adventure_controller_")).activeSelf);
			DramaData drama = (DramaData)GameSystem.scene_manager.getParameter();
			Assert.Equal(new[] { 3, 12 }, drama.characters);
			Assert.Equal(new[] { "bgm_a", "bgm_b" }, drama.bgms);
			Assert.Equal("script", drama.script);
		} finally {
			// The drama is cleared from the scene manager so a later scene change does not receive
			// it.
			GameSystem.scene_manager.clearParamater();
			MenuScene.Remove(main);
		}
	}

	[Fact]
	public void Debug_account_registration_makes_an_account_under_the_chosen_name()
	{
		ServerWebResponse answer = null;
		// The name sent in the request is checked both in the response and in the test server's
		// own account table.
		ServerComm.Request(DbgDbgRegistAccountRequest.Create("debug-tester"), r => { ServerComm.PopStatus(); answer = r; });
		Assert.True(GameHost.RunFor(() => answer != null, 10));
		Assert.True(answer.IsSuccess());
		Assert.Equal("debug-tester", ((DbgDbgRegistAccountResponse)answer).account_id);
		Assert.True(game.Server.State.Accounts.ContainsKey("debug-tester"));
	}
}
