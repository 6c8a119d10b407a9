/*
 * Faster, harder-hitting Snail. Its awake does not set attack speed or range. It repeats Snail's
 * armour rule, reducing armour hits to two-thirds.
 */
using UnityEngine;



public class YellowSnail : Snail
{
	public YellowSnail()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.YellowSnail;

        speed = 4f;
        atk = 55;
        hp = 2000f;
        gold = 60;
        exp = 100;
        def = 25;
    }

    public override void StartPoolItem()
    {
        // Init-only start like Snail's; base.StartPoolItem is not called.
        init();
        HPBar.transform.localPosition = new Vector3(0f, 4.25f, 0f);
    }

    public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
    {
        if (isHeadShot(collider))
        {
            return base.damaged(collider, value, nockbackValue);
        }
        else if (isArmorShot(collider))
        {
            // Example: 60 damage on the armour collider becomes 40.
            return base.damaged(collider, value / 1.5f, nockbackValue);
        }
        else
        {
            return base.damaged(collider, value, nockbackValue);
        }
    }
}
