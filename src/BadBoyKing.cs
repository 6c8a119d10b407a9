/// <summary>
/// BadBoyKing
/// </summary>
public class BadBoyKing : BadBoy
{
    public BadBoyKing()
        : base()
    {

    }

    /// <summary>
    /// Slower walk speed (3) but double BadBoy's HP. The 9-speed charge behaviour is inherited
    /// unchanged.
    /// </summary>
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.BadBoyKing;

        speed = 3f;
        atk = 60;
        atkSpeed = 1.0f;
        atkRange = 9f;
        hp = 4000f;
        gold = 120;
        exp = 150;
        def = 30;
    }
}
