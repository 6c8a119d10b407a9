/*
 * A hitscan weapon. reset loads stats for Type from PlayerData.Current through refreshSpec and
 * fills the magazine. shot checks IsAttackable, casts a 100-unit ray from point and damages the
 * Monster on the hit collider's parent. It also plays the gun's sound and spends a bullet, and an
 * empty magazine starts a reload. Update counts time since the last shot and advances any reload;
 * both stop while GameMap.IsPause is set. Subclasses such as DP24 reuse the cooldown, rebound, aim
 * and ammo helpers.
 */
using UnityEngine;

public class Gun : MonoBehaviour, IWeapon
{
	private const float RANGE = 100f;

	public GameObject point;
	public Item.Weapon weaponType;

	protected float shotTime;
	protected float afterShotTime;
	protected float reloadCurTime;
	protected float reloadTime;
	protected float rebound;
	protected bool isNeedReload;

	private float damage = SimpleEnc.encUFloat(0f);
	private int maxBullet;
	private int curBullet;

	public Gun()
	{
	}

	void Start()
	{
		reset();
	}

	protected void Update()
	{
		if (GameMap.IsPause)
		{
			return;
		}

		afterShotTime += Time.deltaTime;

		if (isNeedReload)
		{
			updateReload();
		}
	}

	public virtual void reset()
	{
		Status = PlayerData.Current.getWeapon(Type);

		// With no saved weapon for Type, the previous stats stay.
		if (Status != null)
		{
			refreshSpec();
		}

		reloadCancel();
		CurBullet = MaxBullet;
		// Zeroing the timer means the first shot after a reset must also wait more than shotTime.
		resetShotTime();
	}

	public virtual void refreshSpec()
	{
		Damage = Status.getSkillValue("damage");
		shotTime = Status.getSkillValue("speed");
		MaxBullet = (int)Status.getSkillValue("bullet");
		reloadTime = Status.getSkillValue("reload");
		rebound = Status.getSkillValue("rebound");
	}

	/// <summary>
	/// Returns 1 when a shot was fired and 0 when IsAttackable refused it.
	/// </summary>
	public virtual float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		RaycastHit2D hit = rayCast(getLookAtDir(calShotRebound()));
		Monster monster = hitMonster(hit);

		if (monster != null)
		{
			monster.damaged(hit.collider, Damage, 0.1f);
		}

		if (audio != null)
		{
			audio.time = 0;
			audio.Play();
		}

		reduceBullet();

		return 1;
	}

	/// <summary>
	/// Probes along angle (degrees counter-clockwise from +x) without spending ammo, sound or
	/// cooldown.
	/// </summary>
	public virtual GameObject shotRayCast(float angle)
	{
		Monster monster = hitMonster(rayCast(MathUtil.angleToPosition(angle, 1f)));

		if (monster == null)
		{
			return null;
		}

		return monster.gameObject;
	}

	public virtual void reload()
	{
		// A reload already running is not restarted, so its progress is kept.
		if (isNeedReload)
		{
			return;
		}

		isNeedReload = true;
		reloadCurTime = 0;
		AudioManager.instance.reloadStart.Play();

		if (GameMap.Player != null)
		{
			GameMap.Player.ReloadBar.gameObject.SetActive(true);
		}
	}

	protected virtual void updateReload()
	{
		reloadCurTime += Time.deltaTime;

		GameMap.Player.ReloadBar.set(reloadCurTime, reloadTime);

		// For example, with reloadTime 1.5 at 60 frames per second the magazine refills after
		// about 90 unpaused frames.
		if (reloadCurTime >= reloadTime)
		{
			CurBullet = MaxBullet;

			isNeedReload = false;
			reloadCurTime = 0;

			AudioManager.instance.reloadStart.Stop();
			AudioManager.instance.reloadComplete.Play();
			GameMap.Player.ReloadBar.gameObject.SetActive(false);
		}
	}

	public void reloadCancel()
	{
		if (isNeedReload == false)
		{
			return;
		}

		isNeedReload = false;
		reloadCurTime = 0;
		AudioManager.instance.reloadStart.Stop();

		if (GameMap.Player != null)
		{
			GameMap.Player.ReloadBar.gameObject.SetActive(false);
		}
	}

	protected void resetShotTime()
	{
		afterShotTime = 0;
	}

	protected float calShotRebound()
	{
		// A symmetric random spread in degrees, added to Player.LookAt by getLookAtDir; rebound 3
		// gives −3..3.
		return MathUtil.random(-rebound, rebound);
	}

	protected void reduceBullet()
	{
		CurBullet--;

		// Emptying the magazine starts the reload on its own.
		if (CurBullet <= 0)
		{
			reload();
		}
	}

	public Vector3 getLookAtDir(float rebound)
	{
		Vector3 dir = MathUtil.angleToPosition(GameMap.Player.LookAt + rebound, 1f);

		// the weapon is turned 180 around y when it aims to the player's back (see Player.LookAt, Bow.shotArrow)
		float rotate = Mathf.RoundToInt(GameMap.Player.WeaponTranfrom.localEulerAngles.y) % 360;
		bool facingRight = GameMap.Player.transform.localEulerAngles.y == 0;

		// x is mirrored when facing right with the weapon turned, or facing left without it. With
		// LookAt 30, facing right and rotate 0, the direction stays (0.87, 0.5); with rotate 180
		// it becomes (−0.87, 0.5).
		if (facingRight == (rotate != 0))
		{
			return new Vector3(-dir.x, dir.y, 0);
		}

		return new Vector3(dir.x, dir.y, 0);
	}

	private RaycastHit2D rayCast(Vector3 dir)
	{
		// Uses the same layers, 9 and 14, as Arrow's hit test.
		return Physics2D.Raycast(point.transform.position, dir, RANGE, 1 << 9 | 1 << 14);
	}

	private Monster hitMonster(RaycastHit2D hit)
	{
		if (hit.collider == null || hit.collider.transform.parent == null)
		{
			return null;
		}

		return hit.collider.transform.parent.GetComponent<Monster>();
	}

	public Item.Weapon Type
	{
		get
		{
			return weaponType;
		}

		set
		{
			weaponType = value;
		}
	}

	protected PlayerDefaultData.Weapon Status
	{
		get;
		set;
	}

	public float Damage
	{
		get
		{
			return SimpleEnc.decUFloat(damage);
		}

		set
		{
			damage = SimpleEnc.encUFloat(value);
		}
	}

	public int MaxBullet
	{
		get
		{
			return SimpleEnc.decInt(maxBullet);
		}

		protected set
		{
			maxBullet = SimpleEnc.encInt(value);
		}
	}

	public int CurBullet
	{
		get
		{
			return SimpleEnc.decInt(curBullet);
		}

		set
		{
			curBullet = SimpleEnc.encInt(value);
		}
	}

	public virtual bool IsAttackable
	{
		get
		{
			// The strict > means that with shotTime 0.2 a shot needs more than 0.2 s since the
			// last one.
			return CurBullet > 0 && isNeedReload == false && afterShotTime > shotTime;
		}

		// Assignments are ignored; the value always comes from ammo, reload and cooldown.
		set
		{
		}
	}
}
