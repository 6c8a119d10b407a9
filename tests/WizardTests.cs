/*
 * Tests start a wizard game, spawn a monster, press spell buttons and count pooled magic objects
 * to see whether a cast happened.
 */
using UnityEngine;
using Xunit;

// The wizard casts its magics from the spell buttons.
public class WizardTests : PlayTestBase
{
	[Fact]
	public void ASpellButtonCastsAMagicThatHurtsAMonsterThenCoolsDown()
	{
		Player player = StartGame(Player.Type.Wizard);
		Monster monster = Spawn(5);
		player.LookAt = 0;
		Seconds(0.2f);

		Click("Spell1");
		// A second press right after the first does not cast again.
		Click("Spell1");
		Assert.Equal(1, ObjectPool.ObtainCount("FireBall"));
		Seconds(0.5f);
		// A def of 20 would take 30 × 0.8 = 24 HP, checked to 2 decimal places.
		Assert.Equal(monster.hp - 30 * (1 - monster.def / 100f), HP(monster), 2);
		Assert.Equal(0, ObjectPool.ObtainCount("FireBall"));

		Click("Spell1");
		Assert.Equal(0, ObjectPool.ObtainCount("FireBall"));
		// 1.1 seconds after the first cast the spell is ready again, but 0.5 seconds after it is
		// not.
		Seconds(0.6f);
		Click("Spell1");
		Assert.Equal(1, ObjectPool.ObtainCount("FireBall"));
	}

	[Fact]
	public void AnAreaMagicWaitsForTheNextAttack()
	{
		UI.JoystickType = 2;
		Player player = StartGame(Player.Type.Wizard);
		Monster monster = Spawn(5);
		Seconds(0.2f);

		Click("Spell3");
		Seconds(0.3f);
		Assert.Equal(0, ObjectPool.ObtainCount("LightningArrow"));
		// The area magic waits as ActivateMagic instead of being cast.
		Assert.Equal(Item.Magic.M_LIGHTNINGARROW, PlayerData.Wizard.ActivateMagic.Type);

		// A touch at the monster's x makes the cast on the next frame.
		Input.SetTouch(Camera.main.WorldToScreenPoint(new Vector3(5, -1.6f, 0)));
		Frames(1);
		Assert.Equal(1, ObjectPool.ObtainCount("LightningArrow"));
		Assert.Null(PlayerData.Wizard.ActivateMagic);
		Frames(20);
		Input.ClearTouches();
		Assert.True(HP(monster) < monster.hp);
		Assert.Equal(PlayerData.Current.MaxHP, player.HP);
	}
}
