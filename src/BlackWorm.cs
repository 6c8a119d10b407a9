/*
 * A walking pooled monster whose stats are set in AwakePoolItem and whose StartPoolItem resets it
 * to a looping walk with collisions on. die drops gold, plays a one-shot death animation, and
 * releases the object to the pool when that animation's End event fires.
 */
using UnityEngine;
using Spine;

public class BlackWorm : Monster
{
	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlackWorm;
        speed = 2.5f;
        atk = 10;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 350f;
		gold = 20;
        exp = 40;
        def = 20;
    }

	public override void StartPoolItem()
	{
		init();
		HPBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
	}

	public override void die(Collider2D collider, float value)
	{
		if (EnableCollider)
		{
			ObjectPool.Release(HPBar.gameObject);
			EnableBodyCollider = false;
			EnableHeadCollider = false;
			animation.AnimationName = "dead";
			dropGold(1f);
			animation.loop = false;
			animation.Reset();
			animation.state.End += dieAnimationComplete;
		}
	}

	protected void dieAnimationComplete(Spine.AnimationState state, int trackIndex)
	{
		// Unsubscribing first keeps this handler from firing again in the object's next pooled
		// life.
		animation.state.End -= dieAnimationComplete;
		ObjectPool.Release(gameObject);
	}
}
