/// <summary>
/// A tougher zombie with reduced knockback. Its start also re-enables collisions and restarts the
/// looping walk animation, which the base zombie start does not do.
/// </summary>
public class ZombieKing : Zombie
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.ZombieKing;
        speed = 2f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 700f;
        gold = 30;
        exp = 140;
		def = 20;
		nockbackValue = 0.05f;
    }

	public override void StartPoolItem()
	{
		init();
		HPBar.transform.localPosition = new UnityEngine.Vector3(0f, 4.25f, 0f);
		EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
	}
}
