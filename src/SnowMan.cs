/*
 * Walking armed monster on HammerZombie with two damage routes. A weapon hit deals double attack
 * once per arming. Body contact deals 0.75 of attack, limited by its own cooldown. Each pool awake
 * points a relay component on the weapon collider at this monster.
 */
using UnityEngine;



/// <summary>
/// SnowMan
/// </summary>
public class SnowMan : HammerZombie
{
    public SnowMan()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.SnowMan;

        speed = 3.5f;
        atk = 40;
        atkSpeed = 2f;
        atkRange = 5.5f;
        hp = 1100f;
        gold = 30;
        exp = 85;
        def = 25;

        weaponCollider.enabled = true;
        enableWeapon = false;

        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(0f, 8f, 0f);
    }

    public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
    {
        if (other.tag.Equals("Player"))
        {
            // arg is dereferenced here, so triggers from the Player must carry a string; "Weapon"
            // marks the weapon collider.
            if (arg.Equals("Weapon"))
            {
                if (enableWeapon)
                {
                    GameMap.Player.damaged(this.atk * 2);
                    // Disarming after one hit means a swing damages at most once. With attack 40,
                    // that hit is 80.
                    enableWeapon = false;
                }
            }
            else
            {
                if (atkBodyTime >= atkBodySpeed)
                {
                    // Example: attack 40 deals 30 per contact, and atkBodyTime then restarts the
                    // body cooldown.
                    GameMap.Player.damaged(this.atk * 0.75f);
                    atkBodyTime = 0f;
                }
            }
        }
    }
}
