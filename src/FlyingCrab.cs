/*
 * A walking crab with zombie hit and death handling, its own stats, and an HP bar 3.25 units above
 * it.
 */
using UnityEngine;

public class FlyingCrab : Zombie
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.FlyingCrab;
        speed = 3f;
        atk = 20;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 350f;
		gold = 20;
        exp = 40;
        def = 15;
    }

	public override void StartPoolItem()
    {
		init();
		HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
