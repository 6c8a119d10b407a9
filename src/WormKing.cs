/// <summary>
/// A tougher worm with reduced knockback and no world-dependent stats. Its start repeats the worm's
/// reset to a looping walk.
/// </summary>
public class WormKing : Worm
{
	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.WormKing;
        speed = 3f;
        atk = 20;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 900f;
		gold = 50;
        exp = 180;
        def = 30;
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
