/*
 * Turns the wizard's attacks into magic. attack casts the magic armed in
 * PlayerData.Wizard.ActivateMagic; magic spawns that magic's pooled projectile at the weapon and
 * aims it; and each fixed update counts every wizard magic's cool time down toward 0.
 */
using UnityEngine;

public class PlayerWizard : Player
{
	private const float MAGIC_SPEED = 20f;

	// an area magic set by its button (UISelectedSkills) goes off with the next attack
	public override void attack(float x, float y)
	{
		PlayerDefaultData.Magic activateMagic = PlayerData.Wizard.ActivateMagic;

		if (activateMagic != null && activateMagic.LeftCoolTime <= 0 && HP > 0)
		{
			// The magic is disarmed before casting, so one attack spends it once.
			PlayerData.Wizard.ActivateMagic = null;
			magic(activateMagic.Type);
		}
	}

	// casts the magic from the weapon toward LookAt, with the staff's damage, once its cool time is over
	public override void magic(Item.Magic magic)
	{
		PlayerDefaultData.Magic data = PlayerData.Wizard.getMagic(magic);

		if (data == null || data.LeftCoolTime > 0 || HP <= 0)
		{
			return;
		}

		data.LeftCoolTime = data.CoolTime;

		GameObject magicObject = ObjectPool.Obtain(prefabName(magic));

		// Parenting to the weapon and zeroing the local position and angles puts the ball at the
		// weapon's world pose; unparenting then leaves it there, no longer following the weapon.
		magicObject.transform.parent = weaponTranfrom;
		magicObject.transform.localPosition = Vector3.zero;
		magicObject.transform.localEulerAngles = Vector3.zero;
		magicObject.transform.parent = null;

		Vector3 dir = weapon.getLookAtDir(0) * MAGIC_SPEED;

		MagicBall ball = magicObject.GetComponent<MagicBall>();
		ball.velocity = dir;
		ball.flipHorizen = dir.x < 0;

		PlayerDefaultData.Weapon staff = PlayerData.Wizard.getWeapon(MainWeapon);

		if (staff != null)
		{
			ball.Damage = staff.getSkillValue("damage");
		}
	}

	protected override void onFixedUpdate(float elipseTime)
	{
		base.onFixedUpdate(elipseTime);

		PlayerDefaultData.Magic[] magics = PlayerData.Wizard.magics;

		for (int i = 0; i < magics.Length; ++i)
		{
			PlayerDefaultData.Magic data = magics[i];

			// The cool time is clamped at 0 rather than going negative.
			data.LeftCoolTime = data.LeftCoolTime > elipseTime ? data.LeftCoolTime - elipseTime : 0;
		}
	}

	private string prefabName(Item.Magic magic)
	{
		switch (magic)
		{
			case Item.Magic.M_FIREBALL:
				return "FireBall";
			case Item.Magic.M_ICEBALL:
				return "IceBall";
			case Item.Magic.M_LIGHTNINGWALL:
				return "LightningWall";
			case Item.Magic.M_LIGHTNINGARROW:
				return "LightningArrow";
		}

		// Any magic not listed uses its enum name as the prefab name.
		return magic.ToString();
	}
}
