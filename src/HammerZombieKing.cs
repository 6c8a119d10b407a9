/// <summary>
/// A slower but stronger hammer zombie with reduced knockback. It repeats the parent's
/// weapon-collider setup and stale-handler cleanup before running the parent's start.
/// </summary>
public class HammerZombieKing : HammerZombie
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.HammerZombieKing;
        speed = 2.5f;
        atk = 30;
        atkSpeed = 2f;
        atkRange = 2.2f;
        hp = 1100f;
		gold = 70;
        exp = 200;
		def = 35;
        nockbackValue = 0.05f;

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
		// Removes the inherited attack callbacks; the base start then removes them again, which
		// does nothing.
		animation.state.End -= onCompleteAttack;
		animation.state.End -= onCompleteAttackReady;
		base.StartPoolItem();
		HPBar.transform.localPosition = new UnityEngine.Vector3(0f, 3.25f, 0f);
	}
}
