/*
 * Boss Octopus with double HP (6000) and speed 4. Its StartPoolItem sets the same HP bar offset
 * that the parent's start already applied.
 */
using UnityEngine;



public class OctopusKing : Octopus
{
    public OctopusKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.OctopusKing;
        speed = 4f;
        atk = 80;
        hp = 6000f;
        gold = 200;
        exp = 300;
        def = 25;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(1.5f, 4.5f, 0f);
    }
}
