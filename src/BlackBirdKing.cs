/*
 * Slower BlackBird with double the HP. The dive attack is inherited, and its awake detaches any
 * leftover attack-ready handler, as the parent does.
 */
using UnityEngine;



/// <summary>
/// BlackBirdKing
/// </summary>
public class BlackBirdKing : BlackBird
{
    public BlackBirdKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Fly;
        kind = MonsterEnum.Kind.BlackBirdKing;

        speed = 3.5f;
        atk = 30;
        atkSpeed = 1.0f;
        atkRange = 10f;
        gold = 100;
        hp = 1500f;
        exp = 110;
        def = 15;

        animation.state.Complete -= onCompleteAttackReady;
    }
}
