using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JSON;

// The game's leaderboard client. Boards are named APP + "_" + world. Requests go through WWW (GET, query string) to the
// server at the address in the environment variable LEADERBOARD_URL (default http://127.0.0.1:8765):
// /setget?app=&id=&score= (submit, weekly ranking), /rank?app=&id= (total ranking), /nick?app=&id=&nick=.
// Callbacks get the server's JSON, or {"status":-4} when the server can't be reached.
// The coroutines run on a hidden "Leaderboard" object made on first use.
public class Leaderboard : MonoBehaviour {

	public enum Type {
		Weekly,
		Total
	}

	public const string APP = "zombiedefense";
	const string DEFAULT_URL = "http://127.0.0.1:8765";
	const string NETWORK_ERROR = "{\"status\":-4}";

	public static string ID { get; set; }

	static readonly Dictionary<string, string> cache = new Dictionary<string, string>();
	static Leaderboard runner;

	// Submits score (when > 0) to the board and hands back its weekly ranking.
	public static void setget(string app, string id, int score, System.Action<string> onJson) {
		if (score > 0) {
			cache.Remove(cacheKey(app, id, Type.Total));
		}
		request("setget?app=" + escape(app) + "&id=" + escape(id) + "&score=" + score, cacheKey(app, id, Type.Weekly), onJson);
	}

	// Hands back the board's total ranking.
	public static void getRank(string app, string id, System.Action<string> onJson) {
		request("rank?app=" + escape(app) + "&id=" + escape(id), cacheKey(app, id, Type.Total), onJson);
	}

	public static void setNick(string app, string id, string nick, System.Action<string> cb) {
		request("nick?app=" + escape(app) + "&id=" + escape(id) + "&nick=" + escape(nick), null, cb);
	}

	public static bool HasCache(string app, Type t) {
		return cache.ContainsKey(cacheKey(app, t));
	}

	public static string GetCache(string app, Type t) {
		string json;
		cache.TryGetValue(cacheKey(app, t), out json);
		return json;
	}

	public static void RemoveAllCache() {
		cache.Clear();
	}

	static string cacheKey(string app, Type t) {
		return cacheKey(app, ID, t);
	}

	// the cache holds the answers for one account, ID's
	static string cacheKey(string app, string id, Type t) {
		return app + "/" + t + "/" + id;
	}

	static string escape(string value) {
		return System.Uri.EscapeDataString(value == null ? string.Empty : value);
	}

	static void request(string query, string key, System.Action<string> onJson) {
		if (runner == null) {
			runner = new GameObject("Leaderboard").AddComponent<Leaderboard>();
		}

		string url = System.Environment.GetEnvironmentVariable("LEADERBOARD_URL");
		if (string.IsNullOrEmpty(url)) {
			url = DEFAULT_URL;
		}
		runner.StartCoroutine(runner.send(url.TrimEnd('/') + "/" + query, key, onJson));
	}

	IEnumerator send(string url, string key, System.Action<string> onJson) {
		WWW www = new WWW(url);
		yield return www;

		string json = NETWORK_ERROR;
		if (string.IsNullOrEmpty(www.error)) {
			json = www.text;
			JSONObject answer = JSONObject.Parse(json);
			// only good answers are kept, so that a retry after an error asks the server again
			if (key != null && answer != null && answer.GetNumber("status") == 0) {
				cache[key] = json;
			}
		}

		if (onJson != null) {
			onJson(json);
		}
	}
}
