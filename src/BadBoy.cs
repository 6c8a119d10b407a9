/*
 * Walking monster that charges the player. In range and off cooldown, it starts a looping attack
 * animation and dashes at speed 9 in a fixed direction for about 2 seconds of movement, then
 * restores its walk speed and tracks the player again. Update advances the cooldown timers and
 * chooses between attack and move. move both steers and clamps the x position between the map
 * walls.
 */
using UnityEngine;



/// <summary>
/// BadBoy
/// </summary>
public class BadBoy : HammerZombie
{
	/// <summary>
	/// It is dereferenced in AwakePoolItem, so it must be assigned. It is switched off during a
	/// charge and back on when the charge ends.
	/// </summary>
	public MonsterLookAtPlayer lookAtPlayer = null;

	private bool crazyMode = false;
	private float findPlayerTime = 0f;
	/// <summary>
	/// Holds -1 or 1 once move has run. It is left unchanged during a charge, so the dash keeps the
	/// direction chosen when the charge began.
	/// </summary>
	private int moveDir = 0;
	/// <summary>
	/// Holds the speed saved when a charge starts and restored when it ends.
	/// </summary>
	private float walkSpeed;

	public BadBoy()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BadBoy;

		speed = 3.25f;
		atk = 50;
		atkSpeed = 1.0f;
		atkRange = 9f;
		hp = 2000f;
		gold = 40;
		exp = 100;
		def = 20;
		crazyMode = false;
		lookAtPlayer.Enable = true;
	}

	public override void StartPoolItem()
	{
		base.StartPoolItem();
		HPBar.transform.localPosition = new Vector3(0f, 6.5f, 0f);
	}

	protected override void Update()
	{
		if (GameMap.IsPause)
			return;

		atkTime += Time.deltaTime;
		atkBodyTime += Time.deltaTime;

		float distance = Vector3.Distance(transform.position, GameMap.Player.transform.position);

		// While charging, crazyMode routes control to move() even in range, so the dash runs its
		// full time.
		if (distance <= atkRange && curHP > 0f && crazyMode == false)
		{
			if (atkTime >= atkSpeed)
			{
				if (!attackInProgress)
				{
					attack();
				}
			}
		}
		else
		{
			if (EnableCollider && !IsLockMove)
				move();
		}
	}

	public override void move()
	{
		bool doControl = true;

		if (crazyMode == true)
		{
			lookAtPlayer.Enable = false;

			doControl = false;
			findPlayerTime += Time.deltaTime;
			// Example: at 60 fps, findPlayerTime reaches 2 after about 120 moving frames, which
			// ends the charge.
			if (findPlayerTime >= 2f)
			{
				lookAtPlayer.Enable = true;
				findPlayerTime = 0;

				doControl = true;
				crazyMode = false;
				speed = walkSpeed;

				animation.AnimationName = "walk";
				animation.loop = true;
				animation.Reset();
			}
		}

		if (doControl)
		{
			moveDir = GameMap.Player.transform.position.x < transform.position.x ? -1 : 1;
		}

		float posX = transform.localPosition.x + speed * moveDir * Time.deltaTime;

		if (GameMap.RightWallX < posX)
		{
			posX = GameMap.RightWallX;
		}
		else if (posX < GameMap.LeftWallX)
		{
			posX = GameMap.LeftWallX;
		}

		transform.localPosition = new Vector3(posX, transform.localPosition.y, transform.localPosition.z);
	}

	public override void attack()
	{
		if (crazyMode == true)
		{
			return;
		}

		// always facing player
		move();

		// The move() call above ran while crazyMode was still false, so moveDir already points at
		// the player before the dash freezes it.
		atkTime = 0f;
		animation.AnimationName = "attack";
		animation.loop = true;
		animation.Reset();

		crazyMode = true;
		walkSpeed = speed;
		speed = 9f;
	}
}
