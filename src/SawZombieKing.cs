/// <summary>
/// A tougher saw zombie with higher attack, HP and defense. It repeats the parent's weapon-collider
/// setup so the weapon forwards hits to this monster, and it inherits the delayed arming.
/// </summary>
public class SawZombieKing : SawZombie
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.SawZombieKing;
        speed = 3.5f;
        atk = 25;
        atkSpeed = 1.8f;
        atkRange = 3.2f;
        hp = 1500f;
        gold = 30;
        exp = 70;
        def = 20;
        weaponCollider.enabled = true;
        enableWeapon = false;
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }
        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
	}
}
