// The start: plays Unity's part for the first scene (see GameHost.cs) and runs the frame loop until the
// boot asks for the next scene or fails.
//   dotnet run --project host -- --server 127.0.0.1:8800 [--seconds 60]
// The game server stand-in is to listen there (dotnet run --project stubs/GameServer -- --port 8800); while it
// does not, the boot shows its error popup, and Enter presses the popup's OK (the boot tries again).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = null;
		double seconds = 60;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--server") server = args[++i];
			else if (args[i] == "--seconds") seconds = double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
		}
		if (server == null) {
			Console.Error.WriteLine("usage: Host --server 127.0.0.1:PORT [--seconds N]");
			return 2;
		}
		GameHost.RegisterAssets();
		GameHost.CreateBootScene(server);
		bool asked = GameHost.RunBoot(seconds);
		// A popup (a refused server) waits for its OK: each Enter presses it and the boot goes on; the
		// end of the input ends the start.
		for (tk2dButton[] buttons; !asked && (buttons = GameHost.PopupButtons()).Length > 0; asked = GameHost.RunBoot(seconds)) {
			Console.WriteLine("popup: " + GameHost.PopupText() + " [OK: Enter]");
			if (Console.ReadLine() == null) break;
			buttons[0].SimulateClick();
		}
		if (GameSystem.instance != null && GameSystem.instance.initialized) {
			SystemData data = GameSystem.instance.system_data;
			Console.WriteLine("stored: asset url " + NetworkContext.assetURL + ", notice " + data.notice_url + ", help " + data.help_url + ", terms " + data.terms_web_url);
		}
		foreach (string list in System.IO.Directory.GetFiles(Application.persistentDataPath, "DownloadAssetBundleFiles*.txt", System.IO.SearchOption.AllDirectories))
			Console.WriteLine("asset list downloaded: " + list + " (" + System.IO.File.ReadAllLines(list).Length + " lines)");
		Console.WriteLine(asked ? "boot asked for the scene \"" + GameHost.RequestedScene + "\"" : "boot ended without asking for a scene, in state " + GameHost.BootState);
		return asked ? 0 : 1;
	}
}
