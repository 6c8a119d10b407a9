// Stand-in for the game's leaderboard server (not part of the game): the console host of LeaderboardServer.
// Usage: dotnet run --project stubs/LeaderboardServer [port]   (port: argument, else LEADERBOARD_PORT, else 8765)
using System;
using System.Threading;

static class Program {
	static readonly ManualResetEvent stopped = new ManualResetEvent(false);

	static int Main(string[] args) {
		int port = 8765;
		string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LEADERBOARD_PORT");
		if (!string.IsNullOrEmpty(setting) && !int.TryParse(setting, out port)) {
			Console.Error.WriteLine("bad port: " + setting);
			return 2;
		}

		LeaderboardServer server = new LeaderboardServer(port);
		server.Start();
		Console.WriteLine("Leaderboard server listening on " + server.Url + " (Ctrl+C stops it)");
		Console.CancelKeyPress += onCancel;
		stopped.WaitOne();
		server.Stop();
		return 0;
	}

	static void onCancel(object sender, ConsoleCancelEventArgs e) {
		e.Cancel = true;
		stopped.Set();
	}
}
