/// <summary>
/// A stronger blue slime with reduced knockback and its own higher stats from world 4 on. It
/// inherits the slime's start and damage handling.
/// </summary>
public class BlueSlimeKing : BlueSlime
{
	public override void AwakePoolItem ()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlueSlimeKing;
		speed = 2f;
		atk = 8;
		atkSpeed = 1f;
		atkRange = 1f;
		hp = 350f;
		gold = 15;
		exp = 80;
		def = 5;
		nockbackValue = 0.05f;
		if (GameMap.World >= 4)
		{
			hp = 2000f;
			gold = 30;
			exp = 50;
			def = 15;
		}
	}
}
