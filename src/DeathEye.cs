/*
 * A boxed, tougher floating mouth with its own stats and a higher HP bar, whose damage is scaled
 * by where the hit lands.
 */
using UnityEngine;
using Spine;

public class DeathEye : DeathMouth {

    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Box;
		kind = MonsterEnum.Kind.DeathEye;
        speed = 2.5f;
        atk = 35;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 750f;
        gold = 20;
        exp = 50;
        def = 20;
    }

	public override void StartPoolItem()
    {
        base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(0f, 4.5f, 0f);
    }

	public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
	{
		// base.damaged runs Zombie.damaged, which scales the value again. A 30 head hit reaches
		// Monster as 120, an armor hit as 30/9, and any other hit as 15.
		if (isHeadShot(collider))
		{
			return base.damaged(collider, value * 2, nockbackValue);
		}
		else if (isArmorShot(collider))
		{
			return base.damaged(collider, value / 3, nockbackValue);
		}
		else
		{
			return base.damaged(collider, value / 2, nockbackValue);
		}
	}
}
