/*
 * Runs the Main scene's rank dialog against a local leaderboard server whose clock the test sets.
 * Scores go straight to the server over HTTP, the dialog is opened or clicked, frames are stepped
 * until its progress indicator hides, and the shown rows, reset text and error texts are compared
 * with what those scores should give.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

// The rank dialog of the Main scene against the leaderboard server stand-in on a free loopback port.
public class LeaderboardTests : GameTestBase
{
	LeaderboardServer server = new LeaderboardServer(0);
	DateTime now = new DateTime(2024, 1, 3, 12, 0, 0);   // a Wednesday: the weekly reset is 4.5 days away
	UIRankDialog dialog;
	HttpClient http = new HttpClient();

	public LeaderboardTests()
	{
		// The server reads the time through this getter, so a test moves the week just by changing
		// now.
		server.Clock = Now;
		server.Start();
		// The game finds the server through this variable; Dispose clears it again.
		Environment.SetEnvironmentVariable("LEADERBOARD_URL", server.Url);
		PlayerData.instance();
		Engine.LoadScene("Main");
		Leaderboard.ID = "alice";
		dialog = UI.self.rankDialog;
	}

	public override void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("LEADERBOARD_URL", null);
		base.Dispose();
	}

	DateTime Now()
	{
		return now;
	}

	// a score sent earlier, from this device or another
	void Submit(int world, string id, int score)
	{
		// One board per world, named by Leaderboard.APP and the world number joined by an
		// underscore; Wait blocks until the server has answered.
		http.GetStringAsync(server.Url + "/setget?app=" + Leaderboard.APP + "_" + world + "&id=" + id + "&score=" + score).Wait();
	}

	// frames until the server's answer is shown
	void Loaded()
	{
		// Up to 1000 frames with a 5 ms sleep each, about 5 s, leave the server thread time to
		// answer while the progress indicator is up.
		for (int i = 0; i < 1000 && dialog.progress.activeSelf; ++i)
		{
			Frames(1);
			Thread.Sleep(5);
		}
		Assert.False(dialog.progress.activeSelf);
		Frames(2);
	}

	void Click(GameObject go)
	{
		go.GetComponent<tk2dUIItem>().Click();
	}

	void Click(string name)
	{
		Click(dialog.transform.Find(name).gameObject);
	}

	// the shown rows, "rank nick score", the highlighted one marked with *
	string Rows()
	{
		List<string> rows = new List<string>();
		foreach (UIUserRank row in dialog.userlist.GetComponentsInChildren<UIUserRank>())
		{
			if (row.userName.text.Length > 0)
			{
				// The highlighted row's board is tinted, so a blue channel below 1 marks it.
				rows.Add(row.rank.text + " " + row.userName.text + " " + row.score.text + (row.board.color.b < 1f ? "*" : ""));
			}
		}
		return string.Join(", ", rows.ToArray());
	}

	[Fact]
	public void WeeklyAndTotalRanksPerWorld()
	{
		// bob's 800 falls in the week before, so it counts on the total list only; his 300 from
		// this week is his weekly score.
		now = now.AddDays(-7);
		Submit(1, "bob", 800);
		now = now.AddDays(7);
		Submit(1, "carol", 900);
		Submit(1, "alice", 500);
		Submit(1, "bob", 300);
		Submit(2, "dave", 50);
		Submit(2, "alice", 70);

		UI.self.showRank(1, true);
		Loaded();
		Assert.Equal("1 carol 900, 2 alice 500*, 3 bob 300", Rows());
		// The 4.5 days left are shown as 4 whole days.
		Assert.Equal("Resets in 4 days", dialog.resetWeeklyText.text);
		Assert.True(dialog.resetWeekly.activeSelf && dialog.nickNameObject.activeSelf && !dialog.error.activeSelf);

		Click("Total");
		Loaded();
		Assert.Equal("1 carol 900, 2 bob 800, 3 alice 500*", Rows());
		Assert.False(dialog.resetWeekly.activeSelf);

		Click(dialog.worldList.scrollableArea.transform.Find("Content/2").gameObject);
		Loaded();
		Assert.Equal(2, UIRankDialog.LoadingWorld);
		Assert.Equal("1 alice 70*, 2 dave 50", Rows());
	}

	[Fact]
	public void NicknameChangeShowsOnEveryList()
	{
		Submit(0, "alice", 100);
		Submit(0, "bob", 200);
		UI.self.showRank(0, true);
		Loaded();
		Click("Total");
		Loaded();

		Click("Profile");
		Frames(1);
		// The profile dialog is a sibling of the rank dialog and opens with the id as its
		// nickname.
		UINicknameDialog profile = dialog.transform.parent.GetComponentInChildren<UINicknameDialog>();
		Assert.Equal("alice", profile.nick.text);
		profile.nick.text = "Zed";
		Click(profile.transform.Find("Done").gameObject);
		Loaded();
		Assert.False(profile.gameObject.activeSelf);
		Assert.Equal("1 bob 200, 2 Zed 100*", Rows());
		Click("Total");
		Loaded();
		Assert.Equal("1 bob 200, 2 Zed 100*", Rows());
	}

	[Fact]
	public void ErrorsAndRetry()
	{
		Submit(0, "alice", 100);
		Engine.Reachability = NetworkReachability.NotReachable;
		UI.self.showRank(0, true);
		// With no network the error shows at once, with no progress indicator, and offers a retry.
		Assert.Equal("network error\nplease check the network", dialog.errorText.text);
		Assert.True(dialog.error.activeSelf && dialog.retryError.activeSelf && !dialog.progress.activeSelf);
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Click("Error/Retry");
		Loaded();
		Assert.False(dialog.error.activeSelf);
		Assert.Equal("1 alice 100*", Rows());

		Leaderboard.ID = "";
		Click("Weekly");
		Loaded();
		Assert.Contains("google account", dialog.errorText.text);

		Leaderboard.ID = "zoe";
		Click("Weekly");
		Loaded();
		// An id with no score gets this error with neither retry nor list.
		Assert.Equal("We can't find your score", dialog.errorText.text);
		Assert.False(dialog.retryError.activeSelf || dialog.userlistScroll.activeSelf);

		Leaderboard.ID = "alice";
		server.Stop();
		// With the server stopped, the weekly list fetched earlier is shown again without a load;
		// the total list was never fetched, so it fails.
		Click("Weekly");
		Assert.False(dialog.error.activeSelf);
		Assert.Equal("1 alice 100*", Rows());
		Click("Total");
		Loaded();
		Assert.Equal("network error\nplease check the network", dialog.errorText.text);
		Assert.True(dialog.error.activeSelf);
	}

	[Fact]
	public void AGameOversScoreIsRankedOnItsWorldsTabsFromTheMenu()
	{
		Submit(3, "bob", 100);
		GameMap.PlayerType = Player.Type.Gunner;
		GameMap.World = 3;
		GameMap.instance.startGame();
		Seconds(3);
		PlayerData.Current.SetWorldScore(3, 168);
		GameMap.gameOver();
		dialog = UI.self.gameOverScene.GetComponentInChildren<UIRankDialog>();
		Loaded();
		// bob's score is not among the game-over dialog's rows; the menu's rank dialog for world 3
		// shows both.
		Assert.Equal("1 alice 168*", Rows());

		Click("Close");
		Click(UI.self.mainScene.transform.Find("Buttons/Rank").gameObject);
		dialog = UI.self.rankDialog;
		Loaded();
		Click(dialog.worldList.scrollableArea.transform.Find("Content/3").gameObject);
		Loaded();
		Assert.Equal("1 alice 168*, 2 bob 100", Rows());
		Click("Total");
		Loaded();
		Assert.Equal("1 alice 168*, 2 bob 100", Rows());
	}
}
