/*
 * A zombie that swings a weapon. attack locks movement, plays the attack animation and arms the
 * weapon; its End event plays an attackready recovery animation, whose own End unlocks movement
 * and returns to walking. enableWeapon is the flag that lets the weapon collider deal 1.25 times
 * atk once per swing, while the body deals atk on contact when atkBodyTime reaches atkBodySpeed.
 * AwakePoolItem makes the weapon collider carry a MonsterOnCollisionPlayer pointing back at this
 * monster.
 */
using System.Collections;
using UnityEngine;
using Spine;

public class HammerZombie : Zombie
{
    public Collider2D weaponCollider;
   
    public bool enableWeapon;

    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.HammerZombie;
        speed = 3.25f;
        atk = 20;
        atkSpeed = 2f;
        atkRange = 2.2f;
        hp = 300f;
        gold = 10;
        exp = 40;
		def = 20;
        weaponCollider.enabled = true;
        enableWeapon = false;
        // The forwarding component is added only when absent, so repeated awakenings add no
        // duplicates.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }
        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

	public override void StartPoolItem()
    {
		// Dropping handlers left from an interrupted swing keeps a reused object from firing stale
		// callbacks. Removing a handler that is not subscribed does nothing.
		animation.state.End -= onCompleteAttack;
		animation.state.End -= onCompleteAttackReady;
		base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }

	public override void attack()
    {
		atkTime = 0f;
		animation.AnimationName = "attack";
		animation.loop = false;
		animation.Reset();
		animation.state.End += onCompleteAttack;
        enableWeapon = true;
		IsLockMove = true;
    }

	protected virtual void onCompleteAttack(Spine.AnimationState state, int trackIndex)
    {
		animation.state.End -= onCompleteAttack;
		// Movement stays locked through the recovery animation.
		IsLockMove = true;
        enableWeapon = false;
		if (curHP > 0)
        {
		animation.AnimationName = "attackready";
		animation.Reset();
        animation.state.End += onCompleteAttackReady;
		animation.loop = false;
        }
    }

    IEnumerator coEnableWeapon()
    {
        yield return new WaitForSeconds(0.1f);
        enableWeapon = true;
    }

	protected void onCompleteAttackReady(Spine.AnimationState state, int trackIndex)
    {
        animation.state.End -= onCompleteAttackReady;
		IsLockMove = false;
        enableWeapon = false;
		if (curHP > 0)
		{
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
		}
    }

	public override void die(Collider2D collider, float value)
	{
		if (weaponCollider != null)
			weaponCollider.enabled = false;
		base.die(collider, value);
	}
    public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        if (other.tag.Equals("Player"))
        {
            if (arg.Equals("Weapon"))
            {
                if (enableWeapon)
                {
                    GameMap.Player.damaged(atk * 1.25f);
                    // Disarming after a hit limits each swing to one weapon hit.
                    enableWeapon = false;
                }
            }
            else
            {
                if (atkBodyTime >= atkBodySpeed)
                {
                    GameMap.Player.damaged(atk);
                    atkBodyTime = 0;
                }
            }
        }
    }
}
