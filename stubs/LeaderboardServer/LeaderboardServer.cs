// Stand-in for the game's leaderboard server (not part of the game, not rebuilt): keeps scores and nicknames in memory
// and answers the game's Leaderboard client over HTTP on a loopback port with real weekly and total ranks, in the JSON
// that UIRankUserList.setRankFromJson reads. Requests (GET, query string, UTF-8 percent-encoded):
//   /setget?app=BOARD&id=ID&score=N   submit N (when > 0) to BOARD (= APP + "_" + world), answer the weekly ranking
//   /rank?app=BOARD&id=ID             answer the total ranking
//   /nick?app=APP&id=ID&nick=NAME     set the nickname of ID for APP (every board "APP_n" shows it); answers {"status":0}
// Ranking answer: {"status":0,"me":ROW,"toprivals":[ROW..],"bottomrivals":[ROW..],"curTime":T,"nextReset":T}, ROW =
// {"rank","nick","score","seasonScore"}; score is the best ever, seasonScore the best of this week (weekly ranks order by
// it and forget it at the weekly reset, Monday 00:00 UTC). status -1: empty id; -2: the id has no score there (this week).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class LeaderboardServer : IDisposable {
	const int RIVALS = 10;           // rivals listed above and below the player
	const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

	class Entry {
		public string id;
		public int score;            // best ever
		public int seasonScore;      // best of the week starting at week
		public DateTime week;
	}

	readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();
	readonly Dictionary<string, string> nicks = new Dictionary<string, string>();   // key: app + "\n" + id
	readonly object gate = new object();
	HttpListener listener;
	Thread thread;

	public int Port { get; private set; }
	public string Url { get { return "http://127.0.0.1:" + Port; } }

	// The server's clock (UTC); tests may set it to see the weekly reset.
	public Func<DateTime> Clock = UtcNow;

	// port 0 picks a free loopback port (see Port / Url after construction).
	public LeaderboardServer(int port) {
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
	}

	static DateTime UtcNow() {
		return DateTime.UtcNow;
	}

	public void Start() {
		listener = new HttpListener();
		listener.Prefixes.Add(Url + "/");
		listener.Prefixes.Add("http://localhost:" + Port + "/");
		listener.Start();
		thread = new Thread(serve);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop() {
		if (listener == null) {
			return;
		}
		listener.Close();
		thread.Join();
		listener = null;
	}

	public void Dispose() {
		Stop();
	}

	void serve() {
		HttpListener current = listener;
		while (true) {
			HttpListenerContext context;
			try {
				context = current.GetContext();
			}
			catch (Exception) {
				return;   // closed
			}
			int code = 200;
			string body;
			try {
				lock (gate) {
					body = handle(context.Request);
				}
				if (body == null) {
					code = 404;
					body = "not found";
				}
			}
			catch (Exception e) {
				code = 500;
				body = e.Message;
			}
			try {
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = code;
				context.Response.ContentType = code == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception) {
				// the client went away
			}
		}
	}

	string handle(HttpListenerRequest request) {
		string path = request.Url.AbsolutePath.TrimEnd('/');
		string app = request.QueryString["app"] ?? string.Empty;
		string id = request.QueryString["id"] ?? string.Empty;
		DateTime now = Clock();
		DateTime week = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));   // this week's Monday 00:00

		if (path == "/setget") {
			int score;
			int.TryParse(request.QueryString["score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out score);
			if (id.Length > 0 && score > 0) {
				submit(app, id, score, week);
			}
			return ranking(app, id, true, now, week);
		}
		if (path == "/rank") {
			return ranking(app, id, false, now, week);
		}
		if (path == "/nick") {
			if (id.Length == 0) {
				return "{\"status\":-1}";
			}
			nicks[app + "\n" + id] = request.QueryString["nick"] ?? string.Empty;
			return "{\"status\":0}";
		}
		return null;
	}

	void submit(string board, string id, int score, DateTime week) {
		Dictionary<string, Entry> entries;
		if (!boards.TryGetValue(board, out entries)) {
			entries = new Dictionary<string, Entry>();
			boards[board] = entries;
		}
		Entry entry;
		if (!entries.TryGetValue(id, out entry)) {
			entry = new Entry();
			entry.id = id;
			entries[id] = entry;
		}
		entry.score = Math.Max(entry.score, score);
		if (entry.week != week) {
			entry.week = week;
			entry.seasonScore = 0;
		}
		entry.seasonScore = Math.Max(entry.seasonScore, score);
	}

	string ranking(string board, string id, bool weekly, DateTime now, DateTime week) {
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["status"] = 0;
		answer["curTime"] = now.ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
		answer["nextReset"] = week.AddDays(7).ToString(TIME_FORMAT, CultureInfo.InvariantCulture);
		if (id.Length == 0) {
			answer["status"] = -1;
			return JsonSerializer.Serialize(answer);
		}

		List<Entry> ranked = new List<Entry>();
		Dictionary<string, Entry> entries;
		if (boards.TryGetValue(board, out entries)) {
			foreach (Entry entry in entries.Values) {
				if (!weekly || entry.week == week) {
					ranked.Add(entry);
				}
			}
		}
		ranked.Sort(delegate(Entry x, Entry y) {
			int byScore = value(y, weekly, week).CompareTo(value(x, weekly, week));
			return byScore != 0 ? byScore : string.CompareOrdinal(x.id, y.id);
		});
		int me = ranked.FindIndex(delegate(Entry entry) { return entry.id == id; });
		if (me < 0) {
			answer["status"] = -2;
			return JsonSerializer.Serialize(answer);
		}

		// competition ranking: equal scores share a rank (1, 2, 2, 4)
		int[] ranks = new int[ranked.Count];
		for (int i = 0; i < ranked.Count; ++i) {
			bool tie = i > 0 && value(ranked[i], weekly, week) == value(ranked[i - 1], weekly, week);
			ranks[i] = tie ? ranks[i - 1] : i + 1;
		}
		string app = appOf(board);
		List<Dictionary<string, object>> top = new List<Dictionary<string, object>>();
		for (int i = Math.Max(0, me - RIVALS); i < me; ++i) {
			top.Add(row(app, ranked[i], ranks[i], week));
		}
		List<Dictionary<string, object>> bottom = new List<Dictionary<string, object>>();
		for (int i = me + 1; i < ranked.Count && i <= me + RIVALS; ++i) {
			bottom.Add(row(app, ranked[i], ranks[i], week));
		}
		answer["me"] = row(app, ranked[me], ranks[me], week);
		answer["toprivals"] = top;
		answer["bottomrivals"] = bottom;
		return JsonSerializer.Serialize(answer);
	}

	static int value(Entry entry, bool weekly, DateTime week) {
		if (!weekly) {
			return entry.score;
		}
		return entry.week == week ? entry.seasonScore : 0;
	}

	Dictionary<string, object> row(string app, Entry entry, int rank, DateTime week) {
		string nick;
		if (!nicks.TryGetValue(app + "\n" + entry.id, out nick)) {
			nick = entry.id;
		}
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["rank"] = rank;
		result["nick"] = nick;
		result["score"] = entry.score;
		result["seasonScore"] = value(entry, true, week);
		return result;
	}

	// "APP_3" -> "APP": nicknames are set for the app (Leaderboard.APP) and shown on each of its world boards.
	static string appOf(string board) {
		int cut = board.LastIndexOf('_');
		int world;
		if (cut > 0 && int.TryParse(board.Substring(cut + 1), NumberStyles.None, CultureInfo.InvariantCulture, out world)) {
			return board.Substring(0, cut);
		}
		return board;
	}
}
