/*
 * Lets tests run the game from its splash scene on an optional save text and press its tk2dUIItem
 * buttons by object name, as a player would. Launch writes the save into DataDir after a share
 * section carrying Define.Version, loads Splash and lets 1.5 s run. Click and ClickIn find a
 * button through Find, which searches active objects only, then run two frames so the menu reacts
 * before the next lookup. MenuTests uses these for class, world and controller choices, buying a
 * class and the continue offer.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game as the host runs it: a save left by an earlier run, the splash, the real buttons pressed by name.
public abstract class UITestBase : GameTestBase
{
	/// <summary>
	/// A null save leaves the file in DataDir as it is; after Restart, the tests use this to read
	/// back what the last run stored.
	/// </summary>
	protected void Launch(string save)
	{
		if (save != null) {
			// Keys given without their own section header, like gold=1234, follow the [share]
			// line; a text such as "[gunner]" opens its own section.
			File.WriteAllText(Path.Combine(DataDir, DB.FileName), "[share]\nversion=" + Define.Version + "\n" + save);
		}
		Engine.LoadScene("Splash");
		Seconds(1.5f);
	}

	protected void Click(params string[] names)
	{
		foreach (string name in names) {
			ClickIn(null, name);
		}
	}

	protected void ClickIn(Transform under, string name)
	{
		tk2dUIItem item = Find<tk2dUIItem>(under, name);
		// Fails with the button's name when no active object of that name carries a tk2dUIItem,
		// instead of throwing on null.
		Assert.True(item != null, "no active button " + name);
		item.Click();
		Frames(2);
	}

	protected static string Text(string name)
	{
		return Find<tk2dTextMesh>(null, name).text;
	}

	// the first active object of that name carrying a T, depth first from the scene roots or under an object
	protected static T Find<T>(Transform under, string name) where T : Component
	{
		// With a parent given, the search stays under it, so a test can press the Buy of one shop
		// row among many rows with the same name.
		if (under != null) {
			return FindIn<T>(under, name);
		}
		// Roots are tried in Engine.Roots order and the first hit wins, so when two active objects
		// share a name, the earlier root decides.
		foreach (GameObject root in Engine.Roots) {
			T found = FindIn<T>(root.transform, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	static T FindIn<T>(Transform t, string name) where T : Component
	{
		// An inactive object hides its whole subtree, so buttons on closed panels are never found.
		if (!t.gameObject.activeInHierarchy) {
			return null;
		}
		if (t.name == name && t.GetComponent<T>() != null) {
			return t.GetComponent<T>();
		}
		for (int i = 0; i < t.childCount; ++i) {
			T found = FindIn<T>(t.GetChild(i), name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}

public class MenuTests : UITestBase
{
	[Fact]
	public void TheSplashOpensTheMainMenuWithTheSaveLoaded()
	{
		Launch("gold=1234\n");

		Assert.Null(Engine.Find("Splash"));
		Assert.True(UI.self.mainScene.gameObject.activeInHierarchy);
		Assert.Equal(0f, UI.self.mainScene.buttons.transform.localPosition.x);
		Assert.NotNull(Find<tk2dUIItem>(null, "Start"));
		Assert.Equal(1234, PlayerData.Gold);
	}

	[Fact]
	public void StartLeadsThroughClassWorldAndControllerIntoTheGame()
	{
		Launch(null);
		// The UI child count is taken first so the test can check that the menus passed on the way
		// leave no extra children under UI.
		int uiChildren = UI.self.transform.childCount;

		// Pressing World2 is expected to set GameMap.World to 1, and TypeB to set JoystickType 2
		// with only the B joystick spawned.
		Click("Start", "Gunner", "World2", "TypeB");

		Assert.IsType<PlayerGunner>(GameMap.Player);
		Assert.Equal(1, GameMap.World);
		Assert.Equal(1, GameMap.Wave);
		Assert.Equal(2, UI.JoystickType);
		Assert.NotNull(Engine.Find("JoystickB"));
		Assert.Null(Engine.Find("JoystickA"));
		Assert.False(UI.self.mainScene.gameObject.activeSelf);
		Assert.Null(Engine.Find("Gold"));
		Assert.Equal(2, UI.self.mainScene.transform.childCount);
		Assert.Equal(uiChildren, UI.self.transform.childCount);
		Seconds(0.5f);
		Assert.Contains("1 / 50", Text("Wave"));
	}

	[Fact]
	public void ALockedClassIsBoughtOnlyWithEnoughGoldAndKept()
	{
		// 6000 gold is too little for the wizard but buys the archer, leaving 1000.
		Launch("gold=6000\n");

		Click("Start", "Wizard");
		Assert.Equal("Not enough gold", Text("Message"));
		Click("Yes", "Archer");
		Assert.StartsWith("Are you sure", Text("Message"));
		// Answering No keeps the archer locked; only the second Archer press, followed by Yes,
		// buys it.
		Click("No");
		Assert.False(PlayerData.Archer.Unlock);
		Click("Archer", "Yes");

		Assert.True(PlayerData.Archer.Unlock);
		Assert.False(PlayerData.Wizard.Unlock);
		Assert.Equal(1000, PlayerData.Gold);
		// A bought class's button has no active Price text, and pressing it now picks the class
		// and moves on to the world choice.
		Assert.Null(Find<tk2dTextMesh>(Find<tk2dUIItem>(null, "Archer").transform, "Price"));
		Click("Archer");
		Assert.Equal(Player.Type.Archer, GameMap.PlayerType);
		Assert.NotNull(Find<tk2dUIItem>(null, "World1"));

		// Restart, then a Launch with no save text, reads the file the last run wrote, so the
		// unlock and the gold must have been saved.
		Restart();
		Launch(null);
		Assert.True(PlayerData.Archer.Unlock);
		Assert.Equal(1000, PlayerData.Gold);
	}

	[Fact]
	public void StartOffersToContinueFromWaveTwoOnElseANewGame()
	{
		// The test expects this save to offer a continue shown as "( 5 WAVE )" and to restore
		// World 2, Wave 5 and score 777 for the archer.
		string save = "continue=2005\ncontinue_player=Archer\n[archer]\nunlock=1\nscore=777\n";
		Launch(save);
		Click("Start");
		Assert.Equal("( 5 WAVE )", Text("Wave"));
		Click("Continue", "TypeA");
		Assert.IsType<PlayerArcher>(GameMap.Player);
		Assert.Equal(2, GameMap.World);
		Assert.Equal(5, GameMap.Wave);
		Assert.Equal(777, PlayerData.Current.Score);

		Restart();
		Launch(save);
		// NewGame on the same save ignores the continue point: wave 1, World3 giving World 2, and
		// a score of 0.
		Click("Start", "NewGame", "Archer", "World3", "TypeA");
		Assert.IsType<PlayerArcher>(GameMap.Player);
		Assert.Equal(2, GameMap.World);
		Assert.Equal(1, GameMap.Wave);
		Assert.Equal(0, PlayerData.Current.Score);

		Restart();
		// With this continue value, Start shows no Continue button and goes straight to the class
		// buttons.
		Launch("continue=2001\n");
		Click("Start");
		Assert.Null(Find<tk2dUIItem>(null, "Continue"));
		Assert.NotNull(Find<tk2dUIItem>(null, "Gunner"));
	}
}
