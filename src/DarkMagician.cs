/*
 * A walking monster that attacks at range. attack stops movement and plays a one-shot attack
 * animation; when that animation ends, the magician resumes walking and spawns a pooled fireball
 * at fireballPosition, aimed along its facing. Death releases the HP bar, drops gold with a
 * headshot bonus, and releases the object once the death animation ends.
 */
using UnityEngine;
using Spine;

public class DarkMagician : Monster
{
	public GameObject fireballPosition;
	
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Zombie;
        speed = 2.5f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 9f;
        hp = 250f;
		gold = 20;
        exp = 35;
        def = 10;
    }

	public override void StartPoolItem()
    {
		init();
		HPBar.transform.localPosition = new Vector3(0f, 3f, 0f);
    }

	public override void attack()
    {
		atkTime = 0f;
        animation.AnimationName = "attack";
		animation.loop = false;
		animation.Reset();
		animation.state.End += onCompleteAttack;
		IsLockMove = true;
    }

	protected void onCompleteAttack(Spine.AnimationState state, int trackIndex)
    {
		animation.state.End -= onCompleteAttack;
		IsLockMove = false;

		// A magician killed mid-attack fires nothing and keeps its death animation.
		if (curHP > 0)
		{
			animation.AnimationName = "walk";
			animation.loop = true;
			animation.Reset();
			GameObject fireball = ObjectPool.Obtain("FireBallForMonster");
			fireball.transform.position = fireballPosition.transform.position;
			FireBallForMonster fireballInstance = fireball.GetComponent<FireBallForMonster>();
			// A y rotation of 0 sends the fireball toward -1, and any other angle sends it toward
			// 1.
			fireballInstance.dir = transform.localEulerAngles.y == 0f ? -1 : 1;
			// Fireball damage is 1.5 times atk, which is 22.5 with the base atk of 15.
			fireballInstance.setDamage(atk * 1.5f);
		}
    }

	public override void die(Collider2D collider, float value)
	{
		if (EnableCollider)
		{
			ObjectPool.Release(HPBar.gameObject);
			EnableCollider = false;
			if (isHeadShot(collider)) {
				animation.AnimationName = "dead";
				AudioManager.instance.headShot.Play();
				AudioManager.instance.gore.Play();
				dropGold(1.5f * PlayerData.Current.BonusHeadGold);
			} else {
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
		ObjectPool.Release(gameObject);
	}
}
