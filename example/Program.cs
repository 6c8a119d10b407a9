// The host: what the Unity player does for this game, and no more. It points Application.persistentDataPath at a
// folder, opens the scene "Splash" (whose Application.LoadLevel("Main") opens the next one), then reads commands, one
// a line, from a script file or standard input, for what a player's hands and eyes do. Frames run only in `wait`.
//   wait SECONDS              run frames for that much game time
//   key down|up left|right    press or release an arrow key
//   touch X Y                 put a finger down at that screen point (1280x720, origin bottom left), held until release
//   release                   lift the finger
//   click NAME [N]            click the active button (tk2dUIItem) on the object named NAME (the N-th of that name)
//   type NAME TEXT            type TEXT into the active text field (tk2dTextMesh) named NAME
//   screen                    print every active text mesh, and the player's and monsters' state in a game
//   quit                      stop (so does the end of the input)
// Blank lines and lines starting with # are skipped. Usage: Example [--data DIR] [SCRIPT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class Program
{
	public static int Main(string[] args)
	{
		string dataDir = "savedata";
		string scriptFile = null;
		// Any second script name, unknown option, or a --data with no directory after it prints
		// the usage and exits with 2.
		for (int i = 0; i < args.Length; ++i) {
			if (args[i] == "--data" && i + 1 < args.Length) {
				dataDir = args[++i];
			} else if (scriptFile == null && !args[i].StartsWith("-")) {
				scriptFile = args[i];
			} else {
				Console.Error.WriteLine("usage: Example [--data DIR] [SCRIPT]");
				return 2;
			}
		}
		TextReader input = Console.In;
		if (scriptFile != null) {
			input = new StreamReader(scriptFile);
		}
		Directory.CreateDirectory(dataDir);
		// The save folder is created first and passed as a full path, so later changes of the
		// working directory do not move it.
		Engine.Reset(Path.GetFullPath(dataDir));
		// Scene scripts that call Application.LoadLevel reach the host's scene loading through
		// this hook.
		Engine.LevelLoader = Engine.LoadScene;
		try {
			// Only a failure to open the first scene ends the run (exit 1); a failing command is
			// printed and the run goes on.
			Engine.LoadScene("Splash");
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
			return 1;
		}

		string line;
		while ((line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			// Each command is echoed so the output reads as a transcript of input and results.
			Console.WriteLine("> " + line);
			if (!Run(line)) {
				break;
			}
		}
		return 0;
	}

	// runs one command; false when it is `quit`
	private static bool Run(string line)
	{
		// Main skips blank lines, so words[0] always exists.
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words[0];
		try {
			if (command == "quit" && words.Length == 1) {
				return false;
			} else if (command == "wait" && words.Length == 2) {
				Engine.Run(ParseFloat(words[1]));
			} else if (command == "key" && words.Length == 3 && (words[1] == "down" || words[1] == "up")
					&& (words[2] == "left" || words[2] == "right")) {
				Input.SetKey(words[2] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow, words[1] == "down");
			} else if (command == "touch" && words.Length == 3) {
				Input.SetTouch(new Vector2(ParseFloat(words[1]), ParseFloat(words[2])));
			} else if (command == "release" && words.Length == 1) {
				Input.ClearTouches();
			} else if (command == "click" && words.Length >= 2) {
				// The rest of the line is passed whole so names with spaces work.
				Click(line.Substring(command.Length).Trim());
			} else if (command == "type" && words.Length >= 3) {
				// The text starts after the NAME that follows the command and keeps its inner
				// spaces: "type Name  a  b" gives "a  b".
				Type(words[1], line.Substring(line.IndexOf(words[1], command.Length) + words[1].Length).Trim());
			} else if (command == "screen" && words.Length == 1) {
				PrintScreen();
			} else {
				Console.WriteLine("error: unknown command: " + line);
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		return true;
	}

	private static float ParseFloat(string s)
	{
		// Invariant culture, so "0.5" reads the same under any system locale.
		return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	// "click NAME" presses the first active button of that name, "click NAME N" the N-th (cells of a list share names)
	private static void Click(string name)
	{
		int nth = 1;
		int space = name.LastIndexOf(' ');
		// "click Cell 3" means the name "Cell" and the third match; a name that itself ends in a
		// space and a number is read the same way.
		if (space > 0 && int.TryParse(name.Substring(space + 1), out nth)) {
			name = name.Substring(0, space);
		} else {
			// TryParse leaves 0 when it fails, so the default is set again.
			nth = 1;
		}
		foreach (GameObject go in ActiveObjects()) {
			tk2dUIItem item = go.GetComponent<tk2dUIItem>();
			// Only enabled buttons of that name count toward N; an N of 0 or less never reaches
			// zero and matches nothing.
			if (go.name == name && item != null && item.enabled && --nth == 0) {
				item.Click();
				return;
			}
		}
		Console.WriteLine("error: no active button named " + name);
	}

	private static void Type(string name, string text)
	{
		foreach (GameObject go in ActiveObjects()) {
			tk2dTextMesh field = go.GetComponent<tk2dTextMesh>();
			// Unlike click, the text mesh's enabled flag is not checked; the first active object
			// of that name wins.
			if (go.name == name && field != null) {
				field.text = text;
				return;
			}
		}
		Console.WriteLine("error: no active text field named " + name);
	}

	private static void PrintScreen()
	{
		List<GameObject> objects = ActiveObjects();
		foreach (GameObject go in objects) {
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			// a blank or fully faded text shows nothing
			if (text != null && text.enabled && text.color.a > 0 && text.text != null && text.text.Trim().Length > 0) {
				Console.WriteLine("  " + go.name + ": " + VisibleText(text.text));
			}
		}
		PrintGame(objects);
	}

	// the player's and the live monsters' state, read through their public members
	private static void PrintGame(List<GameObject> objects)
	{
		Player player = GameMap.Player;
		// Nothing is printed outside a game.
		if (player == null || !player.gameObject.activeInHierarchy) {
			return;
		}
		string weapon = "none";
		if (player.Weapon is Bow) {
			// A bow shows the archer's shared arrow count rather than a magazine.
			weapon = player.Weapon.Type + " arrows " + PlayerData.Archer.ArrowCount + "/" + PlayerData.Archer.MaxArrow;
		} else if (player.Weapon != null) {
			weapon = player.Weapon.Type + " " + player.Weapon.CurBullet + "/" + player.Weapon.MaxBullet;
		}
		Console.WriteLine("  player " + player.type + " hp " + player.HP + " at " + Position(player.transform) + " weapon " + weapon);
		foreach (GameObject go in objects) {
			Monster monster = go.GetComponent<Monster>();
			if (monster != null && monster.enabled) {
				Console.WriteLine("  monster " + monster.GetType().Name + " hp " + MonsterHP(monster) + " at " + Position(monster.transform));
			}
		}
	}

	// what its HP bar shows (the bar's fill times the monster's full hp); "-" once the bar is gone (dying)
	private static string MonsterHP(Monster monster)
	{
		for (int i = 0; i < monster.transform.childCount; ++i) {
			HPBar bar = monster.transform.GetChild(i).GetComponent<HPBar>();
			if (bar != null && bar.gameObject.activeInHierarchy && bar.sprite != null) {
				// A fill of 0.5 on a monster with hp 200 prints "100/200".
				return F(bar.sprite.scale.x * monster.hp) + "/" + F(monster.hp);
			}
		}
		return "-";
	}

	private static string Position(Transform t)
	{
		return "(" + F(t.position.x) + ", " + F(t.position.y) + ")";
	}

	private static string F(float f)
	{
		// Up to two decimals with trailing zeros dropped: 2.0 gives "2", 3.14159 gives "3.14".
		return f.ToString("0.##", CultureInfo.InvariantCulture);
	}

	// every active scene object, depth first in scene order
	private static List<GameObject> ActiveObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject root in new List<GameObject>(Engine.Roots)) {
			AddActive(root.transform, list);
		}
		return list;
	}

	private static void AddActive(Transform t, List<GameObject> list)
	{
		// An inactive object hides its whole subtree.
		if (t == null || !t.gameObject.activeInHierarchy) {
			return;
		}
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; ++i) {
			AddActive(t.GetChild(i), list);
		}
	}

	// a text mesh's text as shown: tk2d inline colour codes (^cRGBA ^CRRGGBBAA ^gRGBARGBA ^G...) dropped, ^^ is ^
	private static string VisibleText(string s)
	{
		if (s == null) {
			return "";
		}
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < s.Length; ++i) {
			if (s[i] == '^' && i + 1 < s.Length) {
				char c = s[i + 1];
				// Characters skipped after the code letter: ^c takes 4, ^C and ^g 8, ^G 16, so
				// "^c0f0fGo" shows "Go"; any other letter leaves the ^ as text.
				int skip = c == 'c' ? 4 : c == 'C' || c == 'g' ? 8 : c == 'G' ? 16 : -1;
				if (skip > 0) {
					i += 1 + skip;
					continue;
				}
				if (c == '^') {
					// "^^" keeps only the second caret.
					++i;
				}
			}
			// Newlines print as "|" so each mesh stays on one output line.
			sb.Append(s[i] == '\n' ? '|' : s[i]);
		}
		return sb.ToString();
	}
}
