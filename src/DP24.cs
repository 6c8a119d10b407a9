/*
 * A Gun that fires a pooled DP24Bullet instead of a raycast. It keeps Gun's attack check,
 * cooldown, rebound, sound and ammo steps.
 */
using UnityEngine;

public class DP24 : Gun
{
	public DP24():
		base()
	{}

	void Awake()
	{
		Type = Item.Weapon.W_DP24;
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		GameObject bullet = ObjectPool.Obtain("DP24Bullet");

		// The bullet is parented to point to take its position and rotation, then detached so it
		// flies in world space.
		bullet.transform.parent = point.transform;
		bullet.transform.localPosition = Vector3.zero;
		bullet.transform.localEulerAngles = Vector3.zero;

		bullet.transform.parent = null;

		bullet.GetComponent<DP24Bullet>().Damage = Damage;
		bullet.GetComponent<DP24Bullet>().shot(getLookAtDir(calShotRebound()));

		if (audio != null)
		{
			audio.time = 0;
			audio.Play();
		}

		reduceBullet();

		return 1;
	}
}
