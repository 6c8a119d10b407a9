/*
 * A walking zombie variant whose HP, gold and defense rise once the current world is 6 or higher.
 * Each start resets it to a looping walk with collisions enabled.
 */
using UnityEngine;
using Spine;
public class Worm : Zombie
{

    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Worm;
        speed = 3f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 300f;
		gold = 15;
        exp = 40;

		if (GameMap.World >= 6)
		{
			hp = 1800f;
			gold = 40;
			exp = 40;
			def = 20;
		}
    }

    public override void StartPoolItem()
    {
		init();
		HPBar.transform.localPosition = new Vector3(0f, 4.25f, 0f);
        EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
    }
}
