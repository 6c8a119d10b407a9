/*
 * A gunner weapon that sprays pooled FlameShotBullet objects with range 10 and no rebound, using
 * the gas skill as magazine size. Each shot zeroes stopedShotTime and keeps one looping sound
 * playing. Update stops and rewinds the sound after 0.3 seconds without a shot. Awake loads Status
 * before reset because refreshSpec reads skill values from it.
 */
using UnityEngine;

public class FlameShot : Gun
{
	private const float STOPED_READY_TIME = 0.3f;
	private const int Rnage = 10;

	private float stopedShotTime;
	private float shotReadyTime;

	public FlameShot():
		base()
	{}

	void Awake()
	{
		Type = Item.Weapon.W_FLAMESHOT;
		Status = PlayerData.Gunner.getWeapon(Type);

		reset();
	}

	protected void Update()
	{
		base.Update();

		stopedShotTime += Time.deltaTime;

		// At 60 fps, about 18 shot-free frames reach 0.3 and silence the sound.
		if (stopedShotTime >= STOPED_READY_TIME)
		{
			shotReadyTime = 0;
			stopedShotTime = 0;
			audio.Stop();
			audio.time = 0.0f;
		}
	}

	public override void reset()
	{
		// The spec is set first, so MaxBullet and reloadTime are in place before base.reset runs.
		refreshSpec();
		base.reset();
	}

	public override void refreshSpec()
	{
		base.refreshSpec();
		MaxBullet = (int)Status.getSkillValue("gas");
		reloadTime = 3;
		rebound = 0;
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();
		
		float rebound = calShotRebound();
		Vector3 shotPoint = new Vector3(point.transform.localPosition.x, point.transform.localPosition.y, 0);
		GameObject bullet = ObjectPool.Obtain("FlameShotBullet");
		
		bullet.transform.parent = point.transform;
		bullet.transform.localPosition = Vector3.zero;
		bullet.transform.localEulerAngles = Vector3.zero;
		
		bullet.transform.parent = null;
		
		bullet.GetComponent<FlameShotBullet>().Damage = Damage;
		bullet.GetComponent<FlameShotBullet>().Range = Rnage;
		
		float rotate = Mathf.RoundToInt(GameMap.Player.WeaponTranfrom.localEulerAngles.y) % 360;
		int flipX = 1;
		
		if (GameMap.Player.transform.localEulerAngles.y == 0)
		{
			if (rotate != 0)
			{
				flipX = -1;
			}
		}else if (rotate == 0)
		{
			flipX = -1;
		}
		
		bullet.GetComponent<FlameShotBullet>().Damage = Damage;
		bullet.GetComponent<FlameShotBullet>().shot(getLookAtDir(rebound));
		
		stopedShotTime = 0;
		
		// The sound restarts only when stopped, so steady firing doesn't restart the clip on every
		// shot.
		if (this.audio.isPlaying == false)
		{
			this.audio.time = 0;
			this.audio.Play();
		}
		
		reduceBullet();
		
		return 0;
	}
}
