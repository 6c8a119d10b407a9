/*
 * Walking HammerZombie variant whose weapon is armed at pool start. Its attack-end handler unlocks
 * movement and returns to the walk loop only while the spider is alive.
 */
using UnityEngine;



/// <summary>
/// Spider
/// </summary>
public class Spider : HammerZombie
{
    public Spider()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.Spider;

        speed = 3f;
        atk = 35;
        atkSpeed = 1.0f;
        atkRange = 5f;
        hp = 1800f;
        gold = 40;
        exp = 85;
        def = 20;

        weaponCollider.enabled = true;
        enableWeapon = false;

        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }

    public override void StartPoolItem()
    {
        base.StartPoolItem();
        HPBar.transform.localPosition = new Vector3(0f, 4f, 0f);
        // Set after base start, so it overrides the false that awake assigned.
        enableWeapon = true;
    }

    protected override void onCompleteAttack(Spine.AnimationState state, int trackIndex)
    {
        // Removed first so the End handler runs once per attack.
        animation.state.End -= onCompleteAttack;

        IsLockMove = false;
        // A dead spider keeps its current animation instead of switching back to walk.
        if (curHP > 0f)
        {
            animation.loop = true;
            animation.AnimationName = "walk";
            animation.Reset();
        }
    }
}
