/*
 * Walking, high-HP monster on the zombie base. Attack speed and range are not set in its awake, so
 * they keep whatever the inherited fields hold.
 */
using UnityEngine;



public class Octopus : Zombie
{
    public Octopus()
        : base()
	{
	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.Octopus;
        speed = 4.5f;
		atk = 65;
        hp = 3000f;
        gold = 80;
        exp = 150;
        def = 25;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(1.5f, 4.5f, 0f);
    }
}
