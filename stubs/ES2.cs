// Stand-in for Easy Save 2 (ES2): tagged values in files under Application.persistentDataPath.
// Identifiers are "file" or "file?tag=name" as in ES2. The stand-in's file format is plain text, one "tag<TAB>value"
// line per tag, the value with backslash, tab and newline escaped (not ES2's binary format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class ES2
{
	public static bool Exists(string identifier)
	{
		return File.Exists(FilePath(identifier));
	}

	public static void Delete(string identifier)
	{
		string path = FilePath(identifier);
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}

	public static T Load<T>(string identifier)
	{
		Dictionary<string, string> tags = ReadTags(FilePath(identifier));
		string tag = Tag(identifier);
		if (!tags.ContainsKey(tag)) {
			throw new Exception("ES2: tag '" + tag + "' not found in " + identifier);
		}
		return (T)Convert.ChangeType(tags[tag], typeof(T), CultureInfo.InvariantCulture);
	}

	// writes (or replaces) one tag of the file
	public static void Save<T>(T value, string identifier)
	{
		string path = FilePath(identifier);
		Dictionary<string, string> tags = ReadTags(path);
		tags[Tag(identifier)] = Convert.ToString(value, CultureInfo.InvariantCulture);
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> kv in tags) {
			lines.Add(kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"));
		}
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllLines(path, lines.ToArray());
	}

	private static string FilePath(string identifier)
	{
		int q = identifier.IndexOf('?');
		string file = q < 0 ? identifier : identifier.Substring(0, q);
		return Path.Combine(Application.persistentDataPath, file);
	}

	// the game loads and saves only tagged values
	private static string Tag(string identifier)
	{
		return identifier.Substring(identifier.IndexOf("tag=") + 4);
	}

	private static Dictionary<string, string> ReadTags(string path)
	{
		Dictionary<string, string> tags = new Dictionary<string, string>();
		if (!File.Exists(path)) {
			return tags;
		}
		foreach (string line in File.ReadAllLines(path)) {
			int tab = line.IndexOf('\t');
			if (tab >= 0) {
				tags[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
			}
		}
		return tags;
	}

	private static string Unescape(string s)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < s.Length; ++i) {
			if (s[i] == '\\' && i + 1 < s.Length) {
				++i;
				sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
			} else {
				sb.Append(s[i]);
			}
		}
		return sb.ToString();
	}
}
