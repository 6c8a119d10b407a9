/*
 * Holds the saved strings as named sections of key-to-value dictionaries, and creates a section on
 * its first write. The Int setters store ToString text, and the Int getters parse it back with
 * int.TryParse. ToText writes each section as a header line followed by its pairs, escaping
 * backslash, newline and carriage return in the values. FromText builds a fresh store from that
 * text and undoes the escapes.
 */
using System.Collections.Generic;
using System.Text;

// The saved key/value store: "share" keys for the whole game and a private section per class
// ("gunner", "archer", "wizard"). Values are kept as strings; a missing key reads null or 0.
// DB.open fills it from the save file and DB.save writes it back.
public static class UserData
{
	private const string ShareSection = "share";

	private static Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

	public static void SetShareStr(string key, string value)
	{
		set(ShareSection, key, value);
	}

	public static void SetShareInt(string key, int value)
	{
		set(ShareSection, key, value.ToString());
	}

	public static string GetShareStr(string key)
	{
		return get(ShareSection, key);
	}

	public static int GetShareInt(string key)
	{
		return toInt(get(ShareSection, key));
	}

	public static void SetPrivateStr(string section, string key, string value)
	{
		set(section, key, value);
	}

	public static void SetPrivateInt(string section, string key, int value)
	{
		set(section, key, value.ToString());
	}

	public static string GetPrivateStr(string section, string key, string defaultValue = null)
	{
		string value = get(section, key);

		return value == null ? defaultValue : value;
	}

	public static int GetPrivateInt(string section, string key)
	{
		return toInt(get(section, key));
	}

	// the store as text: "[section]" lines, each followed by its "key=value" lines
	public static string ToText()
	{
		StringBuilder text = new StringBuilder();

		foreach (KeyValuePair<string, Dictionary<string, string>> section in sections) {
			text.Append("[").Append(section.Key).Append("]\n");

			foreach (KeyValuePair<string, string> pair in section.Value)
				text.Append(pair.Key).Append("=").Append(escape(pair.Value)).Append("\n");
		}
		return text.ToString();
	}

	// replaces the store with what ToText wrote
	public static void FromText(string text)
	{
		sections = new Dictionary<string, Dictionary<string, string>>();

		// Pairs that come before any "[section]" header go into the share section.
		string section = ShareSection;
		string[] lines = text.Split('\n');

		for (int i = 0; i < lines.Length; ++i) {
			string line = lines[i].TrimEnd('\r');

			if (line.StartsWith("[") && line.EndsWith("]")) {
				section = line.Substring(1, line.Length - 2);
				continue;
			}

			// The key ends at the first '=', so a value may contain '=' but a key cannot. A line
			// with no '=', or one that starts with '=', has no key and is dropped, and so is a
			// blank line.
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;

			set(section, line.Substring(0, eq), unescape(line.Substring(eq + 1)));
		}
	}

	private static void set(string section, string key, string value)
	{
		Dictionary<string, string> values;

		if (!sections.TryGetValue(section, out values)) {
			values = new Dictionary<string, string>();
			sections.Add(section, values);
		}

		// A null value deletes the key, so it reads as missing again. The section itself stays
		// even when it is left empty, and ToText still writes its header.
		if (value == null)
			values.Remove(key);
		else
			values[key] = value;
	}

	private static string get(string section, string key)
	{
		Dictionary<string, string> values;
		string value;

		if (sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
			return value;

		return null;
	}

	private static int toInt(string value)
	{
		int result;

		// Text that is not a whole int in range, such as "3.5" or "99999999999", reads 0, just as
		// a missing key does.
		if (value != null && int.TryParse(value, out result))
			return result;

		return 0;
	}

	private static string escape(string value)
	{
		return value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	private static string unescape(string value)
	{
		if (value.IndexOf('\\') < 0)
			return value;

		StringBuilder result = new StringBuilder();

		for (int i = 0; i < value.Length; ++i) {
			char c = value[i];

			// A backslash takes the next character: 'n' gives a newline, 'r' a carriage return,
			// and any other character stands for itself, so two backslashes give one. A backslash
			// at the very end of the value is kept as it is.
			if (c == '\\' && i + 1 < value.Length) {
				++i;
				c = value[i] == 'n' ? '\n' : value[i] == 'r' ? '\r' : value[i];
			}
			result.Append(c);
		}
		return result.ToString();
	}
}
