/*
 * Puts monsters against an archer who stands still on a map with no waves. The constructor spawns
 * the map and audio, takes an archer from ObjectPool under the map, resets the player data and
 * lets 30 frames run. Spawn takes a monster from the pool by kind name and places it on the map.
 * The tests then let frames run and compare HP, coins on the map, gold, exp and score with numbers
 * worked out from the damage rules.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Monsters on the map with a standing archer, no waves: spawned from the pool as MonsterPop does.
public class MonsterTests : PlayTestBase
{
	public MonsterTests()
	{
		PlayerData.instance();
		Engine.Spawn("GameMap");
		Engine.Spawn("AudioManager");
		ObjectPool.Obtain("PlayerArcher").transform.parent = GameMap.instance.transform;
		PlayerData.reset();
		Frames(30);
	}

	/// <summary>
	/// Only x is set, in the map's space, and the prefab's own y is kept, so each kind starts at
	/// its own height.
	/// </summary>
	static Monster Spawn(string kind, float x)
	{
		GameObject go = ObjectPool.Obtain(kind);
		go.transform.parent = GameMap.instance.transform;
		go.transform.localPosition = new Vector3(x, go.transform.localPosition.y, 0);
		return go.GetComponent<Monster>();
	}

	[Fact]
	public void EveryKindComesOutAttacksAndDies()
	{
		Player player = GameMap.Player;
		// Each MonsterEnum.Kind name other than None is used as a pool prefab name, and a name
		// with no prefab gets null from Obtain, which makes Spawn throw.
		foreach (string kind in Enum.GetNames(typeof(MonsterEnum.Kind)))
		{
			if (kind == "None") continue;
			// The player is healed first so that a drop in HP can only come from this monster.
			player.HP = PlayerData.Current.MaxHP;
			Monster monster = Spawn(kind, -8);
			Assert.Equal(1, GameMap.MonsterCount);
			Assert.Equal(1f, monster.GetComponentInChildren<HPBar>().sprite.scale.x);
			Assert.NotNull(monster.GetComponentInChildren<Shadow>());
			bool attacked = false;
			// Waits up to 200 frames for the monster to hurt the player or play its attack
			// animation. It must then face y 180 and, if it uses gravity, stand on the ground.
			for (int i = 0; i < 200 && !attacked; ++i)
			{
				Frames(1);
				attacked = player.HP < PlayerData.Current.MaxHP || monster.animation.AnimationName == "attack";
			}
			Assert.True(attacked, kind);
			Assert.Equal(180f, monster.transform.eulerAngles.y);
			Assert.True(!monster.UseGravity || monster.IsGround, kind + " in the air");
			// Coins on the map and gold are added together so the check holds whether the drop
			// still lies on the ground or has already been picked up.
			int gold = CoinsOnMap() + PlayerData.Gold;
			monster.damaged(monster.bodyCollider[0], 1000000);
			for (int i = 0; i < 150 && monster.gameObject.activeSelf; ++i) Frames(1);
			Assert.False(monster.gameObject.activeSelf, kind);
			Assert.True(CoinsOnMap() + PlayerData.Gold > gold, kind);
			// Fireballs left by a DarkMagician are released so none is still flying while the next
			// kind is tested.
			for (UnityEngine.Object ball; (ball = UnityEngine.Object.FindObjectOfType(typeof(FireBallForMonster))) != null; ) ObjectPool.Release(((Component)ball).gameObject);
		}
	}

	[Fact]
	public void HitsLoseHPAfterDefenceMoreOnTheHeadLessOnTheArmour()
	{
		// One hit per zombie sets out the rule: a body hit counts at 0.95 (100 - 19 = 81), a head
		// hit counts double (100 - 38 = 62), and an armour hit of 30 counts as 10 before the
		// factor (100 - 9.5 = 90.5).
		Monster head = Spawn("Zombie", 8), body = Spawn("Zombie", 8), armour = Spawn("Zombie", 8);
		Frames(1);
		float x = body.transform.position.x;
		head.damaged(head.headCollider[0], 20);
		body.damaged(body.bodyCollider[0], 20);
		armour.damaged(armour.armmorCollider[0], 30);
		Assert.Equal(100 - 20 * 2 * 0.95f, HP(head), 3);
		Assert.Equal(100 - 20 * 0.95f, HP(body), 3);
		Assert.Equal(100 - 10 * 0.95f, HP(armour), 3);
		// The body's bar reads 81 / 100, and the hit moves that zombie 0.1 to the right.
		Assert.Equal(0.81f, body.GetComponentInChildren<HPBar>().sprite.scale.x, 3);
		Assert.Equal(x + 0.1f, body.transform.position.x, 3);
		// The killing hit of 1000 is expected to return 869 (950 less the 81 HP left) and to leave
		// HP at 81 - 950 = -869. A later hit of 5 on the dead zombie returns 5 and leaves HP
		// unchanged.
		Assert.Equal(950 - 81f, body.damaged(body.bodyCollider[0], 1000), 3);
		Assert.Equal(5f, body.damaged(body.bodyCollider[0], 5));
		Assert.Equal(100 - 20 * 0.95f - 950, HP(body), 3);
	}

	// one that stopped at the player's side, nearer than the shot's first step, is met all the same
	[Fact]
	public void AMonsterAtThePlayersSideIsHitByEveryKindOfShot()
	{
		foreach (Player.Type type in new Player.Type[] { Player.Type.Gunner, Player.Type.Archer, Player.Type.Wizard })
		{
			Reset();
			Player player = StartGame(type);
			// Placed 0.3 from the player, nearer than a shot's first step. The wizard casts
			// through the Spell1 button and the other classes attack.
			Monster monster = Spawn(-0.3f);
			player.LookAt = 180;
			if (type == Player.Type.Wizard) Click("Spell1"); else player.attack(0, 0);
			Seconds(0.5f);
			// Any damage within 0.5 s passes.
			Assert.True(HP(monster) < monster.hp, type.ToString());
		}
	}

	[Fact]
	public void ADeathDropsGoldAndGivesExpAndScore()
	{
		// Exp starts 100 short of the cap. Reaching level 2 with 40 left means the king's kill
		// gave 140 exp, plus one skill point.
		PlayerData.Current.Exp = PlayerData.Current.MaxEXP - 100;
		Monster king = Spawn("ZombieKing", 6);
		Frames(1);
		king.damaged(king.headCollider[0], 1000);
		Assert.Equal(2, PlayerData.Current.Level);
		Assert.Equal(40, PlayerData.Current.Exp);
		Assert.Equal(1, PlayerData.Current.SkillPoint);
		// The expected score is 700 * 1.25 + 70 = 945, matching the "+ 945" popup. The king drops
		// 45 coins and spawns BloodLarge.
		Assert.Equal(700 * 1.25f + 70, PlayerData.Current.Score);
		Assert.Equal("+ 945", ((UIScorePlus)UnityEngine.Object.FindObjectOfType(typeof(UIScorePlus))).text.text);
		Assert.Equal(45, CoinsOnMap());
		Assert.Equal(0, GameMap.MonsterCount);
		Assert.True(Engine.Find("BloodLarge(Clone)") != null);
		Seconds(1);
		Assert.False(king.gameObject.activeSelf);
		// A plain zombie adds 10 coins (45 to 55) and no large blood.
		Monster zombie = Spawn("Zombie", -6);
		Frames(1);
		zombie.damaged(zombie.bodyCollider[0], 1000);
		Assert.Equal(55, CoinsOnMap());
		Assert.True(Engine.Find("BloodLarge(Clone)") == null);
		// Walking right for 1.5 s, then left for 3 s, passes over both drops, and all 55 coins end
		// up as gold.
		Input.SetKey(KeyCode.RightArrow, true);
		Seconds(1.5f);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.LeftArrow, true);
		Seconds(3);
		Assert.Equal(55, PlayerData.Gold);
	}

	// one shot as it comes in past the wall drops its coins where the player can walk to them
	[Fact]
	public void CoinsOfAMonsterKilledPastTheWallFallWithinReach()
	{
		Monster zombie = Spawn("Zombie", 13);
		Frames(1);
		zombie.damaged(zombie.bodyCollider[0], 1000);
		// The zombie dies at x 13 past the wall, yet walking right for 4 s collects its 10 coins.
		Assert.Equal(10, CoinsOnMap());
		Input.SetKey(KeyCode.RightArrow, true);
		Seconds(4);
		Assert.Equal(10, PlayerData.Gold);
	}

	[Fact]
	public void BodyContactHurtsThePlayer()
	{
		// A zombie at x 4 that only touches the player takes 10 HP off the archer's max.
		Spawn("Zombie", 4);
		int max = PlayerData.Current.MaxHP;
		for (int i = 0; i < 100 && GameMap.Player.HP == max; ++i) Frames(1);
		Assert.Equal(max - 10, GameMap.Player.HP);
	}

	[Fact]
	public void AnArmedMonsterHurtsAStandingPlayerWithEachSwing()
	{
		Monster hammer = Spawn("HammerZombie", 4);
		int max = PlayerData.Current.MaxHP;
		Seconds(6);
		// One swing is taken as atk * 1.25 / Defense, cut to an int. After 6 s, HP must be lower
		// than max less one swing, despite recovery.
		int swing = (int)(hammer.atk * 1.25f / PlayerData.Current.Defense);
		Assert.True(GameMap.Player.HP < max - swing, "more than one swing landed (recovery gives back a little)");
	}

	[Fact]
	public void AKingThatDiedAndComesAgainFromThePoolSwingsAsBefore()
	{
		// Each king is killed and waited out until inactive, then obtained again. Assert.Same
		// shows the pool returns that same instance, which must still hurt by more than one swing
		// within 5 s.
		foreach (string kind in new string[] { "HammerZombieKing", "SawZombieKing" })
		{
			Monster king = Spawn(kind, 4);
			Frames(1);
			king.damaged(king.bodyCollider[0], 1000000);
			for (int i = 0; i < 150 && king.gameObject.activeSelf; ++i) Frames(1);
			Assert.Same(king, Spawn(kind, 4));
			GameMap.Player.HP = PlayerData.Current.MaxHP;
			Seconds(5);
			int swing = (int)(king.atk * 1.25f / PlayerData.Current.Defense);
			Assert.True(GameMap.Player.HP < PlayerData.Current.MaxHP - swing, kind);
			// It is killed again and 3 s pass, so the next kind starts without it.
			king.damaged(king.bodyCollider[0], 1000000);
			Seconds(3);
		}
	}

	[Fact]
	public void DarkMagicianThrowsAFireBall()
	{
		Monster magician = Spawn("DarkMagician", 6);
		FireBallForMonster fireBall = null;
		for (int i = 0; i < 100 && fireBall == null; ++i)
		{
			Frames(1);
			fireBall = (FireBallForMonster)UnityEngine.Object.FindObjectOfType(typeof(FireBallForMonster));
		}
		// The fireball flies left (dir -1) from about 0.7 short of the magician's x 6. It hits the
		// archer for 22, deactivates and leaves a FireBallExplosion, while the magician stays at x
		// 6.
		Assert.Equal(-1, fireBall.dir);
		Assert.Equal(6 - 0.7f, fireBall.transform.position.x, 1);
		int max = PlayerData.Current.MaxHP;
		for (int i = 0; i < 100 && GameMap.Player.HP == max; ++i) Frames(1);
		Assert.Equal(max - 22, GameMap.Player.HP);
		Assert.False(fireBall.gameObject.activeSelf);
		Assert.True(Engine.Find("FireBallExplosion(Clone)") != null);
		Assert.Equal(6f, magician.transform.position.x);
	}
}
