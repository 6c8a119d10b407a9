/*
 * Drives a started game through the player's life and checks the player's state together with the
 * HUD objects under the game scene that mirror it. Each test starts a class with StartGame,
 * changes data through PlayerData or through calls such as damaged and levelUP, then lets time run
 * with Seconds or Frames before reading results, because labels, recovery ticks, revival and game
 * over all come from the running game. The helpers act on PlayerData.Current and look HUD objects
 * up by their path under UI.self.gameScene.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The player's life (defence, dodge, recovery, death, revival, game over) and the HUD that follows it.
public class LifeTests : PlayTestBase
{
	/// <summary>
	/// Jumps the skill of whatever class PlayerData.Current holds at the call straight to its
	/// MaxLevel, without the shop or its point cost; the tests call it after StartGame.
	/// </summary>
	static void MaxSkill(Item.Skill skill)
	{
		PlayerDefaultData.Skill s = PlayerData.Current.getSkill(skill);
		s.Level = s.MaxLevel;
	}

	/// <summary>
	/// Paths are relative to the game scene's transform, such as "Top/HP" or "Top/Hearts/2".
	/// Transform.Find also returns inactive children, so tests can read activeSelf on hidden
	/// objects. A path that matches nothing makes Find return null, and reading .gameObject then
	/// throws.
	/// </summary>
	static GameObject Hud(string path)
	{
		return UI.self.gameScene.transform.Find(path).gameObject;
	}

	static string HudText(string path)
	{
		return Hud(path).GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void DefenceCutsTheDamageAndTheArchersDodgeTakesNone()
	{
		Player gunner = StartGame(Player.Type.Gunner);
		MaxSkill(Item.Skill.S_DEF);
		// Max defence turns the gunner's 46 hit into 30: HP goes from 100 to 70, and the bar's x
		// scale goes to 70 / 100 = 0.7.
		gunner.damaged(46);
		Assert.Equal(100 - 30, gunner.HP);
		Assert.Equal(0.7f, gunner.HPBar.sprite.scale.x, 3);
		// Time runs before the HUD label is read, so the text reflects the game's own update of
		// the HP display.
		Seconds(0.1f);
		Assert.Equal("70 / 100", HudText("Top/HP"));

		Reset();
		Player archer = StartGame(Player.Type.Archer);
		RollTheMiddle();
		MaxSkill(Item.Skill.S_DEF);
		// With max defence but no dodge skill, the archer takes 40 of a 50 hit (200 to 160), and
		// no "Dodge" popup is obtained from the pool.
		archer.damaged(50);
		Assert.Equal(200 - 40, archer.HP);
		Assert.Equal(0, ObjectPool.ObtainCount("Dodge"));

		// With dodge also maxed, the next 50 hit takes nothing: HP stays at 160, and a UIDodge
		// popup with no parent appears at the archer's x.
		MaxSkill(Item.Skill.S_DODGE);
		archer.damaged(50);
		Assert.Equal(160, archer.HP);
		UIDodge dodge = (UIDodge)Object.FindObjectOfType(typeof(UIDodge));
		Assert.Null(dodge.transform.parent);
		Assert.Equal(archer.transform.position.x, dodge.transform.position.x);
		Assert.Equal("Dodge", dodge.text.text);
		// The popup rises, standing more than a unit above the archer after 0.5 s, and it has
		// deactivated itself 0.5 s later.
		Seconds(0.5f);
		Assert.True(dodge.transform.position.y > archer.transform.position.y + 1);
		Seconds(0.5f);
		Assert.False(dodge.gameObject.activeSelf);
	}

	[Fact]
	public void DeathWithAHeartLeftRevivesTheLastOneEndsTheGame()
	{
		Player player = StartGame(Player.Type.Gunner);
		// Wave 5 is saved so that a continue point exists. The shot spends one of the gunner's 12
		// bullets, leaving 11, so the refill on revival can be seen.
		GameMap.Wave = 5;
		PlayerData.save();
		player.attack(0, 0);
		Assert.Equal(11, player.Weapon.CurBullet);
		// A 1000 hit stops HP at 0. After 2.4 s the player is still dead, the heart count is still
		// 3 and the revival heart is hidden, so revival has not happened yet.
		player.damaged(1000);
		Assert.Equal(0, player.HP);
		Seconds(2.4f);
		Assert.Equal(0, player.HP);
		Assert.Equal(3, PlayerData.Current.Heart);
		Assert.False(UI.self.revival.heart.gameObject.activeSelf);

		// Between 2.4 s and 2.6 s after death the revival runs: one heart is spent (3 to 2), HP
		// and bullets are refilled, and the player is put back at x 0 above y -3.1 with his body
		// rotation zeroed.
		Seconds(0.2f);
		Assert.Equal(2, PlayerData.Current.Heart);
		Assert.Equal(100, player.HP);
		Assert.Equal(12, player.Weapon.CurBullet);
		Assert.Equal(0f, player.transform.position.x);
		Assert.True(player.transform.position.y > -3.1f);
		Assert.Equal(0f, player.body.transform.localEulerAngles.z);
		Assert.True(UI.self.revival.heart.gameObject.activeSelf && UI.self.revival.text.gameObject.activeSelf);
		Assert.True(UI.self.revival.text.color.a > 0.8f);
		// Half a second on, the HUD shows full HP, heart 2 on and heart 3 off, the revival text is
		// fading from above 0.8 alpha to below 0.7, and the game is not paused.
		Seconds(0.5f);
		Assert.Equal("100 / 100", HudText("Top/HP"));
		Assert.True(Hud("Top/Hearts/2").activeSelf);
		Assert.False(Hud("Top/Hearts/3").activeSelf);
		Assert.True(UI.self.revival.text.color.a < 0.7f);
		Assert.False(GameMap.IsPause);

		// With no network and no hearts left, a second death pauses the game and opens the
		// game-over scene instead of reviving.
		Engine.Reachability = NetworkReachability.NotReachable;
		PlayerData.Current.Heart = 0;
		player.damaged(1000);
		Seconds(2.6f);
		Assert.Equal(0, player.HP);
		Assert.True(GameMap.IsPause);
		// ContinueWave reads 1 after the game over, although wave 5 was saved.
		Assert.Equal(1, PlayerData.ContinueWave());
		Assert.True(UI.self.gameOverScene.gameObject.activeSelf);
		UIGameOver panel = UI.self.gameOverScene.GetComponentInChildren<UIGameOver>();
		UIRankDialog rank = UI.self.gameOverScene.GetComponentInChildren<UIRankDialog>();
		Assert.Equal("GAME OVER", panel.GetComponent<tk2dTextMesh>().text);
		// The rank dialog shows its error object, as there is no network. It starts at local y
		// 1000 and has reached (-7, 1, 10) two seconds later.
		Assert.True(rank.error.activeSelf);
		Assert.Equal(1000f, rank.transform.localPosition.y);
		Seconds(2);
		Assert.Equal(new Vector3(-7, 1, 10), rank.transform.localPosition);
		Assert.Equal(0, PlayerData.Current.Heart);
	}

	[Fact]
	public void HPComesBackEachHalfSecondFasterWithRecoveryUpToTheMax()
	{
		Player player = StartGame(Player.Type.Archer);
		// A 100 hit halves the archer's 200 HP. The loop waits up to 30 frames for the first
		// recovery tick, which adds 1.
		player.damaged(100);
		for (int i = 0; i < 30 && player.HP == 100; ++i) Frames(1);
		Assert.Equal(101, player.HP);
		// Without the recovery skill, one more second gives two ticks of 1 (101 to 103), one each
		// half second.
		Seconds(1);
		Assert.Equal(103, player.HP);

		// With recovery maxed, each tick gives 2, so one second adds 4 (103 to 107) and the bar
		// scale is 107 / 200 = 0.535.
		MaxSkill(Item.Skill.S_RECOVERY);
		Seconds(1);
		Assert.Equal(107, player.HP);
		Assert.Equal(107 / 200f, player.HPBar.sprite.scale.x, 3);

		// Recovery stops at the max: from 199, a tick of 2 ends at 200, not 201.
		player.HP = 199;
		Seconds(0.5f);
		Assert.Equal(200, player.HP);
		Assert.Equal("200 / 200", HudText("Top/HP"));
	}

	[Fact]
	public void TheHudShowsLevelUpSkillPointsAndWeapons()
	{
		PlayerData.instance();
		// The UZI is owned and set as the second weapon before StartGame, so the HUD shows USP as
		// main and UZI as second from the start.
		PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have = true;
		PlayerData.Gunner.SecondWeapon = Item.Weapon.W_UZI;
		Player player = StartGame(Player.Type.Gunner);
		GameObject levelUp = player.uiLevelUP.text.gameObject;
		Assert.Equal("1", HudText("Top/Level"));
		Assert.Equal("0", HudText("Top/SkillPoint"));
		Assert.False(levelUp.activeSelf);
		int usp = PlayerData.Gunner.getWeapon(Item.Weapon.W_USP).spriteID, uzi = PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).spriteID;
		Assert.Equal(usp, Hud("Top/MainWeapon").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(uzi, Hud("Top/SecondWeapon").GetComponent<tk2dSprite>().spriteId);

		// Exp is pushed 50 past the cap and levelUP is called directly. The level goes from 1 to 2
		// and one skill point is granted. The EXP bar scale is compared with 50 * 50 / MaxEXP,
		// where MaxEXP is read after the level up, so it is the level-2 cap.
		PlayerData.Current.Exp += PlayerData.Current.MaxEXP + 50;
		player.levelUP();
		Assert.True(levelUp.activeSelf);
		Assert.Equal("LEVEL UP", player.uiLevelUP.text.text);
		Seconds(0.5f);
		Assert.Equal("2", HudText("Top/Level"));
		Assert.Equal("1", HudText("Top/SkillPoint"));
		Assert.Equal(50f * 50 / PlayerData.Current.MaxEXP, Hud("Top/Exp").GetComponent<tk2dSprite>().scale.x, 3);
		// The LEVEL UP text has floated above y 1. The skill alert and swap alert are blinking, so
		// each is in the opposite state half a second later. The text is gone 1.6 s after the
		// level up.
		Assert.True(levelUp.transform.localPosition.y > 1);
		bool blink = Hud("Top/Shop/SkillAlert/sprite").activeSelf, swapBlink = Hud("Bottom/SwapAlert/Sprite").activeSelf;
		Seconds(0.5f);
		Assert.NotEqual(blink, Hud("Top/Shop/SkillAlert/sprite").activeSelf);
		Assert.NotEqual(swapBlink, Hud("Bottom/SwapAlert/Sprite").activeSelf);
		Seconds(0.6f);
		Assert.False(levelUp.activeSelf);

		// Pressing Swap exchanges the two HUD weapon icons and hides the swap alert.
		Click("Swap");
		Seconds(0.3f);
		Assert.Equal(uzi, Hud("Top/MainWeapon").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(usp, Hud("Top/SecondWeapon").GetComponent<tk2dSprite>().spriteId);
		Assert.False(Hud("Bottom/SwapAlert").activeSelf);
	}

	[Fact]
	public void ALevel35ExpCapLeavesALowerLevelsCapAsItWas()
	{
		PlayerData.instance();
		// The gunner's level-2 cap is read before a level-35 archer is started. Adding exactly
		// that cap to the gunner afterwards must still take him from 2 to 3, so the archer's level
		// does not alter the gunner's cap.
		PlayerData.Gunner.Level = 2;
		int cap = PlayerData.Gunner.MaxEXP;
		PlayerData.Archer.Level = 35;
		StartGame(Player.Type.Archer);
		Assert.Equal("35", HudText("Top/Level"));

		// The class is switched on the running map through GameMap.PlayerType and startGame, not
		// through a new StartGame.
		GameMap.PlayerType = Player.Type.Gunner;
		GameMap.instance.startGame();
		PlayerData.Current.Exp += cap;
		Assert.Equal(3, PlayerData.Current.Level);
	}

	[Fact]
	public void TheDoubleJumpTutorialStaysUntilTheFirstJump()
	{
		Player player = StartGame(Player.Type.Archer);
		// The double-jump hint shows at start and does not time out on its own: it is still there
		// after 3 s.
		Assert.True(Hud("Tutorial/Text1").activeSelf);
		Seconds(3);
		Assert.True(Hud("Tutorial/Text1").activeSelf);
		for (int i = 0; i < 4; ++i)
		{
			// Right arrow is pressed, released, pressed and released, 3 frames each, which the
			// test expects to put the player in JUMP.
			Input.SetKey(KeyCode.RightArrow, i % 2 == 0);
			Frames(3);
		}
		Assert.Equal(Player.Status.JUMP, player.status);
		// 1.6 s after the jump the hint is gone and PlayerPrefs "doublejump" is 1, so a new game
		// on the same map does not show it again.
		Seconds(1.6f);
		Assert.False(Hud("Tutorial/Text1").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("doublejump"));

		GameMap.instance.startGame();
		Frames(2);
		Assert.False(Hud("Tutorial/Text1").activeSelf);
	}

	[Fact]
	public void TheWallStopsThePlayerWalkingIntoItAndHeWalksBack()
	{
		Player player = StartGame(Player.Type.Gunner);
		// Holding right for 4 s stops the gunner half a unit short of GameMap.RightWallX, on the
		// ground at y -3. A second of left then takes him more than 2 units back from the wall.
		Input.SetKey(KeyCode.RightArrow, true);
		Seconds(4);
		Assert.Equal(GameMap.RightWallX - 0.5f, player.transform.position.x, 2);
		Assert.Equal(-3f, player.transform.position.y, 2);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.LeftArrow, true);
		Seconds(1);
		Assert.True(player.transform.position.x < GameMap.RightWallX - 2);
	}
}
