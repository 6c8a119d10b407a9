/// <summary>
/// A stronger death eye with higher attack, HP, gold, exp and defense, and all behaviour inherited.
/// </summary>
public class DeathEyeKing : DeathEye
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.DeathEyeKing;
        speed = 2.5f;
        atk = 40;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 1500f;
		gold = 35;
		exp = 80;
        def = 25;
	}
}
