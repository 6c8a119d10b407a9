/*
 * A slime that reuses the zombie hit and death handling. Its stats rise when the current world is
 * 4 or higher, and its HP bar sits offset to the left.
 */
using UnityEngine;

public class BlueSlime : Zombie
{
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.BlueSlime;
        speed = 2f;
        atk = 4;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 30f;
        gold = 5;
        exp = 14;
        def = 1;
		if (GameMap.World >= 4)
		{
			hp = 1400f;
			gold = 15;
			exp = 35;
			def = 10;
		}
    }

	public override void StartPoolItem()
	{
		base.StartPoolItem();
		HPBar.transform.localPosition = new Vector3(-.5f, 2.5f, 0);
	}

}
