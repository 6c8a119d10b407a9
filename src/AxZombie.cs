/*
 * Ice-furnace monster built on HammerZombie. Each pool awake resets its stats and points its
 * weapon collider's relay component back at this monster.
 */
using UnityEngine;



/// <summary>
/// AxZombie
/// </summary>
public class AxZombie : HammerZombie
{
    public AxZombie()
        : base()
	{

	}

	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.IceFurnace;
        kind = MonsterEnum.Kind.AxZombie;

		speed = 3.25f;
		atk = 50;
        atkSpeed = 2.0f;
        atkRange = 3.1f;
        hp = 1900f;
        gold = 40;
        exp = 115;
        def = 38;

        weaponCollider.enabled = true;
        enableWeapon = false;

        // The relay is added only once, because pooled objects keep their components; the monster
        // link is reassigned on every awake.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
