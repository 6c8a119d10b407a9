/*
 * Fires pooled arrow objects for the archer. Damage and the shot interval come from the weapon's
 * Status, and ammo comes from PlayerData.Archer. reset links the bow's arm, hand and string
 * transforms into the PlayerArcher, refreshes the spec and resumes any reload already in progress.
 * shot checks IsAttackable, then shotArrow spawns each arrow and reduceArrow spends one from the
 * shared ArrowCount, starting a reload when it reaches zero.
 */
using UnityEngine;

public class Bow : Gun
{
	public GameObject underArm;
	public Transform shotHand;
	public Transform topLine;
	public Transform bottomLine;

	/// <summary>
	/// Static, so every Bow subclass shares one reload state; a bow equipped mid-reload picks up
	/// from shareReloadTime.
	/// </summary>
	protected static float shareReloadTime;
	protected static bool shareReloading;

	public Bow():
		base()
	{
	}

	void Awake()
	{
	}

	void Start()
	{
		reset();
	}

	public override void reset()
	{
		PlayerArcher player = (PlayerArcher)GameMap.Player;
		player.underArm = underArm;
		player.shotHand = shotHand;
		player.topLine = topLine;
		player.bottomLine = bottomLine;

		Status = PlayerData.Archer.getWeapon(Type);

		if (Status != null)
		{
			refreshSpec();
		}

		if (PlayerData.Archer.ArrowCount <= 0 || shareReloading)
		{
			reload();
	
			// reload() sets reloadCurTime to 0, so the shared progress is restored after the call,
			// not before.
			reloadCurTime = shareReloadTime;
		}

		resetShotTime();
	}

	public override void refreshSpec()
	{
		Damage = (int)Status.getSkillValue("damage");
		afterShotTime = shotTime = Status.getSkillValue("speed");
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}
		
		resetShotTime();
		string prefab = "Arrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}

		return shotArrow(1, x, y, prefab);
	}

	public virtual float shotArrow(int count, float x, float y, string arrow, float sy = 0)
	{
		return shotArrow((int)Damage, count, x, y, arrow, sy);
	}

	public virtual float shotArrow(int damage, int count, float x, float y, string arrow, float sy = 0)
	{
		float rebound = calShotRebound();
		Vector3 shotPoint = new Vector3(point.transform.localPosition.x, point.transform.localPosition.y, 0);

		GameObject createArrow = ObjectPool.Obtain(arrow);

		// Parenting to the muzzle and then detaching leaves the arrow at the muzzle's world pose,
		// shifted by sy; 0.5 places the extra double-shot arrow above.
		createArrow.transform.parent = point.transform;
		createArrow.transform.localPosition = new Vector3(0, sy, 0);
		createArrow.transform.localEulerAngles = Vector3.zero;

		createArrow.transform.parent = null;

		// A critical hit doubles the damage, so 10 becomes 20.
		createArrow.GetComponent<Arrow>().Damage = damage + (PlayerData.Archer.Critical == true? damage : 0);
		createArrow.GetComponent<Arrow>().ignoreGravityValue = PlayerData.Archer.Straight;

		// Velocity is a vector of length 27.5 in the LookAt direction, with x mirrored when flipX
		// is -1.
		Vector3 bingoPoint = MathUtil.angleToPosition(GameMap.Player.LookAt, 27.5f);

		float rotate = Mathf.RoundToInt(GameMap.Player.WeaponTranfrom.localEulerAngles.y) % 360;
		int flipX = 1;

		// Mirror when body and weapon disagree: the body at 0 with the weapon not at 0, or the
		// body turned with the weapon at 0.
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

		Arrow tempArrow = createArrow.GetComponent<Arrow>();
		tempArrow.velocity = new Vector3(bingoPoint.x * flipX, bingoPoint.y, bingoPoint.z);

		if (flipX == -1)
		{
			tempArrow.flipHorizen = true;
		}
		
		audio.time = 0;
		audio.Play();

		reduceArrow();

		return 1;
	}

	public override GameObject shotRayCast(float angle)
	{
		
		return gameObject;
	}
	
	protected void reduceArrow()
	{
		// A reload in progress is cancelled before an arrow is spent.
		if (isNeedReload)
		{
			reloadCancel();
		}

		PlayerData.Archer.ArrowCount--;
		
		if (PlayerData.Archer.ArrowCount <= 0)
		{
			reload();
		}
	}

	public override void reload()
	{
		// Stops a second call from resetting progress or replaying the start sound.
		if (isNeedReload)
		{
			return ;
		}

		shareReloading = isNeedReload = true;
		reloadCurTime = 0;
		AudioManager.instance.reloadStart.Play();

		if (GameMap.Player != null)
		{
			GameMap.Player.ReloadBar.gameObject.SetActive(true);
		}
	}
	protected override void updateReload()
	{
		// Example: with Reload 2 at 60 fps, about 120 frames pass before the arrows refill to
		// MaxArrow.
		shareReloadTime = reloadCurTime += Time.deltaTime;
		float reloadStatusTime = PlayerData.Archer.Reload;

		GameMap.Player.ReloadBar.set(reloadCurTime, reloadStatusTime);

		if (reloadCurTime >= reloadStatusTime)
		{
			PlayerData.Archer.ArrowCount = PlayerData.Archer.MaxArrow;
			
			shareReloading = isNeedReload = false;
			shareReloadTime = reloadCurTime = 0;

			AudioManager.instance.reloadStart.Stop();
			AudioManager.instance.reloadComplete.Play();
			GameMap.Player.ReloadBar.gameObject.SetActive(false);
		}
	}

	public override bool IsAttackable
	{
		get
		{
			// ArrowSpeedDivid scales the cooldown: with shotTime 1 and a divider of 0.5, a shot is
			// allowed once afterShotTime passes 0.5.
			return PlayerData.Archer.ArrowCount > 0 && afterShotTime > shotTime * PlayerData.Archer.ArrowSpeedDivid;
		}
		
		// Assignments are ignored; readiness is derived only.
		set
		{
		}
	}
}
