/*
 * The base monster that several others inherit. Damage is doubled on head hits and cut to a third
 * on armor hits before Monster's handling. Death picks a headshot or plain death animation, plays
 * gore sounds and a larger gold drop for headshots, then releases the object once the animation's
 * End event fires. die acts only while EnableCollider is true and switches it off, so later hits
 * do not restart the sequence.
 */
using System.Collections;
using UnityEngine;
using Spine;

public class Zombie : Monster
{
	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.Zombie;
        speed = 2f;
        atk = 10;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 100f;
		gold = 10;
		exp = 20;
		def = 5;
    }

	public override void StartPoolItem()
    {
		init();
        HPBar.transform.localPosition = new Vector3(0f, 4.25f, 0f);
	}

	public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
	{
		if (isHeadShot(collider))
		{
			return base.damaged(collider, value * 2, nockbackValue);
		}
		else if (isArmorShot(collider))
		{
			return base.damaged(collider, value / 3, nockbackValue);
		}
		else
		{
			return base.damaged(collider, value, nockbackValue);
		}
	}

	public override void die(Collider2D collider, float value)
    {
        if (EnableCollider)
        {
			ObjectPool.Release(HPBar.gameObject);
			EnableCollider = false;
            if (isHeadShot(collider))
            {
				animation.AnimationName = "headshot";
                AudioManager.instance.headShot.Play();
                AudioManager.instance.gore.Play();
                dropGold(1.5f * PlayerData.Current.BonusHeadGold);
            }
            else
            {
				animation.AnimationName = "dead";
                dropGold(1f);
            }
			animation.loop = false;
			animation.Reset();
			animation.state.End += dieAnimationComplete;
		} 
    }

	protected void dieAnimationComplete(Spine.AnimationState state, int trackIndex)
	{
		animation.state.End -= dieAnimationComplete;
		StartCoroutine(coRelease());
	}

	protected virtual IEnumerator coRelease()
    {
        // Release waits a short delay and one more frame after the animation ends.
        yield return new WaitForSeconds(0.05f);
        
        yield return null;
        ObjectPool.Release(gameObject);
    }
}
