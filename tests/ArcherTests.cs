using System.Reflection;
using UnityEngine;
using Xunit;

// The archer aims, shoots, reloads, swaps; each bow's arrow does its own harm.
public class ArcherTests : PlayTestBase
{
	Monster front, behind;

	[Fact]
	public void AFingerAndTheJoystickAimArrowsThatHurtMonsters()
	{
		UI.JoystickType = 2;
		StartGame(Player.Type.Archer);
		// Monsters at x 5 and -5, on either side of the player; each aim below must hurt only the
		// one it points at.
		Monster right = Spawn(5), left = Spawn(-5);
		Frames(2);

		// A finger on the screen point of world (5, -1.6) aims at the right monster; half a second
		// lets the arrow fly.
		Input.SetTouch(Camera.main.WorldToScreenPoint(new Vector3(5, -1.6f, 0)));
		Frames(10);
		Input.ClearTouches();
		Seconds(0.5f);
		Assert.True(HP(right) < right.hp);
		Assert.Equal(left.hp, HP(left));
		// Each arrow shot takes one from the quiver.
		Assert.True(PlayerData.Archer.ArrowCount < PlayerData.Archer.MaxArrow);

		Vector3 stick = UICamera.Camera.WorldToScreenPoint(Engine.Find("JoystickB").transform.position);
		// A touch 100 pixels left of the B stick's centre aims at the left monster.
		Input.SetTouch(new Vector2(stick.x - 100, stick.y));
		Frames(10);
		Input.ClearTouches();
		Seconds(0.5f);
		Assert.True(HP(left) < left.hp);
	}

	[Fact]
	public void TheQuiverEmptiesAndRefillsAndAReloadGoesOnAcrossASwap()
	{
		Player player = StartGame(Player.Type.Archer);
		PlayerData.Archer.getWeapon(Item.Weapon.W_LONGBOW).Have = true;
		player.SecondWeapon = Item.Weapon.W_LONGBOW;
		// With one arrow left, a single shot empties the quiver and starts the reload.
		PlayerData.Archer.ArrowCount = 1;
		player.LookAt = 60;

		player.attack(0, 0);
		Seconds(0.2f);
		Assert.Equal(0, PlayerData.Archer.ArrowCount);
		Assert.True(player.ReloadBar.gameObject.activeSelf);
		Assert.False(player.Weapon.IsAttackable);

		// The reload begun at the empty shot keeps running across the swap: still 0 about 1.7 s
		// after the shot, full by about 2.2 s.
		Seconds(1);
		Click("Swap");
		Frames(1);
		Assert.Equal(Item.Weapon.W_LONGBOW, player.Weapon.Type);
		Seconds(0.5f);
		Assert.Equal(0, PlayerData.Archer.ArrowCount);
		Seconds(0.5f);
		Assert.Equal(PlayerData.Archer.MaxArrow, PlayerData.Archer.ArrowCount);
		Assert.False(player.ReloadBar.gameObject.activeSelf);

		// Reload with a full quiver starts nothing.
		Click("Reload");
		Assert.False(player.ReloadBar.gameObject.activeSelf);
		player.attack(0, 0);
		Seconds(0.3f);
		// After one shot the quiver is short by one, so Reload starts a reload.
		Click("Reload");
		Assert.True(player.ReloadBar.gameObject.activeSelf);
		Seconds(2.1f);
		Assert.Equal(PlayerData.Archer.MaxArrow, PlayerData.Archer.ArrowCount);
	}

	// a new game with that bow (every upgrade at that level), a zombie in front and one just behind it; one arrow
	// shot straight at the front one. Returns the front one's loss.
	float Shoot(Item.Weapon bow, float seconds, int level = 0)
	{
		// Each shot starts from a fresh data folder and cleared statics, so no earlier bow's
		// upgrades or zombies remain.
		Reset();
		Player player = StartGame(Player.Type.Archer);
		// Set after Reset and StartGame, so that this fixed die is the one the game rolls.
		RollTheMiddle();
		PlayerDefaultData.Weapon data = PlayerData.Archer.getWeapon(bow);
		data.Have = true;
		foreach (WeaponBase.Spec spec in data.upgrades)
		{
			spec.Level = level;
		}
		player.eqiupWeapon(bow);
		front = Spawn(4);
		// 1.2 beyond the front one, outside the 0.6 of an IceCloud around a hit on it.
		behind = Spawn(5.2f);
		Seconds(0.4f);
		player.LookAt = 0;
		player.attack(0, 0);
		Seconds(seconds);
		return front.hp - HP(front);
	}

	float BehindLoss()
	{
		return behind.hp - HP(behind);
	}

	// what a zombie keeps of a hit after its defence
	float K()
	{
		// With def 20 a zombie keeps 1 - 20 / 100 = 0.8 of each hit.
		return 1 - front.def / 100f;
	}

	[Fact]
	public void EachBowsArrowDoesItsOwnHarm()
	{
		float plain = Shoot(Item.Weapon.W_WOODENBOW, 0.3f);
		float k = K();
		// The wooden bow's arrow at upgrade level 0 does 35; compared to two decimal places.
		Assert.Equal(35 * k, plain, 2);
		Assert.Equal(0, BehindLoss());

		// zombie critical
		Assert.Equal(50 * 1.5f * k, Shoot(Item.Weapon.W_ZOMBIEBONE, 0.3f), 2);
		Assert.Equal(0, BehindLoss());

		// the arrow, then a BazookaExplosion of the "bomb" value over both
		Assert.Equal((45 + 60) * k, Shoot(Item.Weapon.W_DOUBLEB, 0.3f), 2);
		Assert.Equal(60 * k, BehindLoss(), 2);

		// the arrow, then a FireArrowExplosion of the "fire arrow" value over both
		Assert.Equal((80 + 80) * k, Shoot(Item.Weapon.W_DRAGONTOOTH, 0.3f), 2);
		Assert.Equal(80 * k, BehindLoss(), 2);

		// the IceCloud (0.6 around the hit) freezes the front one only
		Assert.Equal(20 * k, Shoot(Item.Weapon.W_FROZENBOW, 0.3f), 2);
		// The front one's x staying put over 0.5 s shows it is frozen.
		float x = front.transform.position.x;
		Seconds(0.5f);
		Assert.True(front.IsLockMove);
		Assert.Equal(x, front.transform.position.x);
		Assert.Null(behind.GetComponent<FrozenNerf>());
	}

	[Fact]
	public void PoisonAndPiercingArrowsHurtByTheirHitToo()
	{
		// the arrow poisons the front one (10 a tick of 0.25 s), the PoisonCloud both
		Assert.True(Shoot(Item.Weapon.W_VIPER, 1.3f) >= (35 + 30) * K());
		Assert.NotNull(front.GetComponent<PoisonNerf>());
		Assert.True(BehindLoss() > 0);

		// a piercing chance of 0.7: the arrow goes on and hurts the one behind at 85 %
		float pierced = Shoot(Item.Weapon.W_SLENDER, 0.3f, 9);
		Assert.Equal(190 * K(), pierced, 2);
		Assert.Equal(190 * 0.85f * K(), BehindLoss(), 2);
	}
}
