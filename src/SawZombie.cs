/*
 * A hammer zombie with longer reach and a delayed second arming of its weapon. The parent's attack
 * already sets enableWeapon, and this class's coroutine sets it again 0.3 seconds later. Contact
 * handling matches the parent: 1.25 times atk from an armed weapon, and atk from the body on its
 * timer.
 */
using System.Collections;
using UnityEngine;

public class SawZombie : HammerZombie
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.SawZombie;
        speed = 3.5f;
        atk = 20;
        atkSpeed = 1.8f;
        atkRange = 3.2f;
        hp = 450f;
		gold = 20;
        exp = 60;
        def = 20;
        weaponCollider.enabled = true;
        enableWeapon = false;
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }
        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

	public override void attack()
	{
		base.attack();
		// This coroutine is this class's own, not the parent's 0.1-second one, so a weapon that
		// has already hit and been disarmed can hit once more.
		StartCoroutine(coEnableWeapon());
	}

	IEnumerator coEnableWeapon()
	{
		yield return new WaitForSeconds(0.3f);
		enableWeapon = true;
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
