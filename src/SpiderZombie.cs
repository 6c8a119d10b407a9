/*
 * A boxed zombie with its own speed and stats that reuses the zombie hit and death handling. It
 * restarts on a looping walk animation with the HP bar 4.25 units up.
 */
using UnityEngine;
using Spine;

public class SpiderZombie : Zombie
{


    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.Zombie;
        speed = 3.3f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 300f;
		gold = 15;
        exp = 45;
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
