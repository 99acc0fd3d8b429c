// One started game for the whole test run, as on a device: the game server stand-in on a free port of
// 127.0.0.1, the engine's data folder in a temporary folder, and the game started from its own start
// (host/GameHost: GameSystemInitializer, GameSystem, the Boot machine) up to the request for the next
// scene. The tests then run the game's state actions in a machine of their own inside this GameSystem.
using System;
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public sealed class Booted : IDisposable
{
	public readonly GameServer Server = new GameServer();
	public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly bool AskedForNextScene;
	/// <summary>The scene the boot asked for (later tests move the game on to other scenes).</summary>
	public readonly string SceneAskedFor;

	public Booted()
	{
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", DataFolder);
		Server.Start(0);
		GameHost.RegisterAssets();
		GameHost.CreateBootScene("127.0.0.1:" + Server.Port);
		AskedForNextScene = GameHost.RunBoot(60);
		SceneAskedFor = GameHost.RequestedScene;
		// The title's account states: every test after it runs as this user.
		LoggedIn = Run(new ellania.Title.RegistAccountConnection(), new ellania.Title.LoginConnection());
	}

	/// <summary>How the title's RegistAccount and Login states ended ("Done" or "Error").</summary>
	public readonly string LoggedIn;

	/// <summary>Runs the actions as the states of one machine, in order (each FINISHED goes to the
	/// next; "Error" ends in a state named Error), until the machine has finished or failed.</summary>
	public string Run(params FsmStateAction[] actions) { return RunMachine(new string[0], actions); }

	/// <summary>As Run, with the events named in forward leading to the next state too.</summary>
	public static string RunMachine(string[] forward, params FsmStateAction[] actions)
	{
		Fsm fsm = new Fsm("Test");
		for (int i = 0; i < actions.Length; i++) {
			FsmState state = fsm.AddState("S" + i, actions[i]).AddTransition("Error", "Error");
			foreach (string e in forward.Append("FINISHED")) state.AddTransition(e, i + 1 < actions.Length ? "S" + (i + 1) : "Done");
		}
		fsm.AddState("Done");
		fsm.AddState("Error");
		GameObject owner = new GameObject("TestMachine");
		PlayMakerFSM component = owner.AddComponent<PlayMakerFSM>();
		component.SetFsm(fsm);
		GameHost.RunFor(() => component.ActiveStateName == "Done" || component.ActiveStateName == "Error", 30);
		string end = component.ActiveStateName;
		UnityEngine.Object.Destroy(owner);
		EngineLoop.Tick();
		return end;
	}

	public void Dispose()
	{
		Server.Stop();
		try { Directory.Delete(DataFolder, true); } catch (IOException) { }
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<Booted> { }
