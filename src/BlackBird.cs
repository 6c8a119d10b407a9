/*
 * Flying monster that moves with the inherited move() and dives at the player. When the attack
 * cooldown has elapsed and a downward raycast hits a Player-tagged collider, it plays a one-shot
 * attack animation. It then tweens down to local y -4.5, flips upside down, tweens back to its
 * starting height and resumes walking. The attacking flag blocks movement and new attacks for the
 * whole sequence, and the cooldown restarts only after the return.
 */
using UnityEngine;



/// <summary>
/// BlackBird
/// </summary>
public class BlackBird : DarkBat
{
	/// <summary>
	/// Height recorded at pool start; the dive's return tween goes back to it.
	/// </summary>
	protected float originY = 0;
	protected bool attacking = false;

	public BlackBird()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Fly;
		kind = MonsterEnum.Kind.BlackBird;

		speed = 4.25f;
		atk = 25;
		atkSpeed = 1.0f;
		atkRange = 10f;
		gold = 25;
		hp = 750f;
		exp = 75;
		def = 12;

		// Detaches a Complete handler that may remain from an interrupted dive, so a reused bird
		// does not run it.
		animation.state.Complete -= onCompleteAttackReady;

		attacking = false;
	}

	public override void StartPoolItem()
	{
		base.StartPoolItem();

		originY = transform.localPosition.y;
		transform.localEulerAngles = new Vector3(0, 0, 0);
		HPBar.transform.localPosition = new Vector3(0f, 3f, 0f);
	}

	protected override void Update()
	{
		if (GameMap.IsPause)
			return;

		atkTime += Time.deltaTime;
		atkBodyTime += Time.deltaTime;

		bool isAttack = false;
		if (atkTime >= atkSpeed)
		{
			if (!attacking)
			{
				// The 20-unit ray is limited to physics layer 8 by the mask 1 << 8.
				var hit = Physics2D.Raycast(transform.position, -Vector2.up, 20f, 1 << 8);
				if (hit.collider != null && hit.collider.tag.Equals("Player") && curHP > 0f)
				{
					attack();
					isAttack = true;
				}
			}
		}

		if (!isAttack)
		{
			if (!attacking)
			{
				if (EnableCollider && !IsLockMove)
					move();
			}
		}
	}

	public override void attack()
	{
		if (!attacking)
		{
			attacking = true;

			animation.AnimationName = "attack";
			animation.loop = false;

			animation.Reset();
			animation.state.Complete += onCompleteAttackReady;
		}
	}

	protected void onCompleteAttackReady(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// Unsubscribing first makes the handler run once per attack, not on later animation
		// completions.
		animation.state.Complete -= onCompleteAttackReady;

		// attack
		LeanTween.moveLocalY(gameObject, -4.5f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onAttackBack);
	}

	private void onAttackBack()
	{
		transform.localEulerAngles = new Vector3(0, 0, -180);
		LeanTween.moveLocalY(gameObject, originY, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(onCompleteAttack);
	}

	private void onCompleteAttack()
	{
		transform.localEulerAngles = new Vector3(0, 0, 0);

		attacking = false;
		atkTime = 0f;
		velocityY = 0f;

		animation.AnimationName = "walk";
		animation.loop = true;

		animation.Reset();
	}
}
