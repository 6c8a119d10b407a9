/*
 * Each test starts a game from the Splash scene and drives its waves with ClearWave. ClearWave
 * kills every monster that has an HP bar and records the kinds, the sides of the map, the kill
 * count and the score before the last frame in fields shared by the tests. The tests then check
 * the wave label, the saved progress, the score and the mission complete screen. Gen reads one
 * kind's generation step through reflection, without a running game.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Games in a world from the Main scene: waves generated, spawned by MonsterPop and cleared by killing every monster.
public class WaveTests : PlayTestBase
{
	HashSet<string> kinds = new HashSet<string>();
	/// <summary>
	/// Holds the sign of each monster's x position; Mathf.Sign gives 1 for 0, so a monster at x 0
	/// counts with the right side.
	/// </summary>
	HashSet<float> sides = new HashSet<float>();
	int killed;
	/// <summary>
	/// Separates the score from the bonus that the final frame of a wave adds.
	/// </summary>
	int scoreBeforeLastFrame;

	public WaveTests()
	{
		// Every test starts from the Splash scene after one second.
		Engine.LoadScene("Splash");
		Seconds(1);
	}

	// as the controller select of a new game begins it
	void NewGame(int world)
	{
		GameMap.World = world;
		GameMap.PlayerType = Player.Type.Archer;
		UIManager.showSelectController(UI.self.transform, true);
		Click("TypeA");
	}

	// body hits kill every monster as it comes, until the wave is over; each is of a kind the world's gen info registered
	void ClearWave()
	{
		int wave = GameMap.Wave;
		MonsterGenInfo info = (MonsterGenInfo)((MonsterGenerator)UnityEngine.Object.FindObjectOfType(typeof(MonsterGenerator))).Info;
		// The private array is indexed by the MonsterEnum.Kind ordinal.
		Array registered = (Array)typeof(MonsterGenInfo).GetField("genInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info);
		// The loop stops when the wave number changes or the game pauses, or after 10000 frames if
		// the wave never ends.
		for (int i = 0; i < 10000 && GameMap.Wave == wave && !GameMap.IsPause; ++i)
		{
			scoreBeforeLastFrame = PlayerData.Current.Score;
			Frames(1);
			foreach (Monster monster in GameMap.instance.GetComponentsInChildren<Monster>())
			{
				// Only monsters with an HPBar child are counted and hit.
				if (monster.GetComponentInChildren<HPBar>() == null) continue;
				// Enum.Parse throws for a monster class whose name is not a MonsterEnum.Kind.
				Assert.NotNull(registered.GetValue((int)Enum.Parse(typeof(MonsterEnum.Kind), monster.GetType().Name)));
				kinds.Add(monster.GetType().Name);
				sides.Add(Mathf.Sign(monster.transform.position.x));
				killed++;
				monster.damaged(monster.bodyCollider[0], 100000);
			}
		}
	}

	[Fact]
	public void AWaveOfTheWorldsMonstersComesAndIsCleared()
	{
		NewGame(1);
		Assert.Equal("WAVE   ^cF80F1 / 50", UI.self.wave.text.text);
		ClearWave();
		Assert.Equal(new string[] { "Zombie" }, kinds);
		// Each killed Zombie matches one point of wave 1's monster points.
		Assert.Equal(MonsterGenerator.waveToMonsterPoint(1), killed);
		// A count of 2 means monsters came from both negative and positive x.
		Assert.Equal(2, sides.Count);
		Assert.Equal(2, GameMap.Wave);
		Assert.True(UI.self.wave.gameObject.activeSelf);
		Assert.Equal("WAVE   ^cF80F2 / 50", UI.self.wave.text.text);
		Assert.Equal(1, PlayerData.GetMaxWave(1));
		Assert.Equal(1, PlayerData.ContinueWorld());
		Assert.Equal(2, PlayerData.ContinueWave());
		Assert.True(PlayerData.Current.Score > 0);
		// After one wave, WaveScore is equal to the whole score.
		Assert.Equal(PlayerData.Current.Score, PlayerData.Current.WaveScore);
	}

	// the points a kind costs and its cool time, from one gen step of that wave as MonsterGenInfo.updateGenCheck runs it
	static float[] Gen(MonsterGenInfo info, MonsterEnum.Kind kind, int wave)
	{
		// A fresh instance is initialised before its genInfo array is read.
		info.init();
		MonsterGenInfo.GenInfo gen = ((MonsterGenInfo.GenInfo[])typeof(MonsterGenInfo).GetField("genInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info))[(int)kind];
		MonsterGenInfo.GenResult result = new MonsterGenInfo.GenResult();
		gen.gen((int)kind, wave, ref result);
		return new float[] { result.genPoint, gen.coolTime };
	}

	[Fact]
	public void ALateWaveTakesItsOwnPointsAndCoolTimeNotTheWave10Ones()
	{
		Assert.Equal(new float[] { 2.25f, 1.75f }, Gen(new MonsterGenInfo_3(), MonsterEnum.Kind.SnowMan, 20));
		Assert.Equal(new float[] { 2.5f, 2f }, Gen(new MonsterGenInfo_3(), MonsterEnum.Kind.BlackBird, 20));
		// BadBoy on wave 15 costs 1.75 points and cools for 1.3125.
		Assert.Equal(new float[] { 1.75f, 1.75f * 0.75f }, Gen(new MonsterGenInfo_5(), MonsterEnum.Kind.BadBoy, 15));
	}

	[Fact]
	public void TheLastWaveCompletesTheMission()
	{
		NewGame(6);
		GameMap.Wave = GameMap.LastWave;
		ClearWave();
		// The bonus is three times world 6's BonusScore, and the screen shows it as "x 3".
		int bonus = 3 * Define.Worlds[6].BonusScore;
		Assert.True(bonus > 0);
		Assert.Equal(scoreBeforeLastFrame + bonus, PlayerData.Current.Score);
		Assert.Equal(50, PlayerData.GetMaxWave(6));
		// Completing the last wave resets the continue wave to 1.
		Assert.Equal(1, PlayerData.ContinueWave());
		Seconds(0.1f);
		UIMissionComplete complete = UI.self.missionCompleteScene.GetComponentInChildren<UIMissionComplete>();
		// The screen shows the score before the bonus, and the total after it.
		Assert.Equal(scoreBeforeLastFrame.ToString(), complete.score.text);
		Assert.Equal("x 3", complete.heartCount.text);
		Assert.Equal(PlayerData.Current.Score.ToString(), complete.total.text);
		Assert.Equal(0, GameMap.MonsterCount);
	}

	[Fact]
	public void AContinueStartsAtTheSavedWave()
	{
		NewGame(1);
		ClearWave();
		int score = PlayerData.Current.Score;
		Restart();
		Engine.LoadScene("Splash");
		Seconds(1);
		Click("Start");
		Click("Continue");
		Click("TypeA");
		Assert.Equal(Player.Type.Archer, GameMap.Player.type);
		Assert.Equal(1, GameMap.World);
		Assert.Equal(2, GameMap.Wave);
		Assert.Equal(score, PlayerData.Current.Score);
		Assert.Equal(3, PlayerData.Current.Heart);
		Assert.Equal("WAVE   ^cF80F2 / 50", UI.self.wave.text.text);
		ClearWave();
		// kinds keeps entries from both waves, so this kind came in wave 2.
		Assert.Contains("DeathMouth", kinds);
		Assert.Equal(3, GameMap.Wave);
	}
}
