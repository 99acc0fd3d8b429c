// Stand-in for the game's server (console host): starts GameServer on 127.0.0.1 and serves until killed.
// Port: --port N, else the GAME_SERVER_PORT environment variable, else 8800.
using System;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		int port = 8800;
		string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
		}
		var server = new GameServer();
		server.Start(port);
		Console.WriteLine("GameServer listening on http(s)://127.0.0.1:" + server.Port + "/socialsv/");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
