/*
 * Spawn rules for six registered kinds, with stat formulas overriding the base ones. init binds
 * each kind to its same-named method through reflection and stores the delegate in genInfo at the
 * kind's index. The normal kinds scale their coolTime by a shared factor, retouchGenSpeed. Each
 * qualifying call fills the passed GenResult with kind, count and point value and sets the slot's
 * next coolTime. The bosses fire on fifth waves with a very large coolTime.
 */
using UnityEngine;
using System;
using System.Reflection;

public class MonsterGenInfo_5 : MonsterGenInfo
{
    /// <summary>
    /// Multiplies every normal kind's coolTime in this class; 0.75 turns a base of 1.25 into
    /// 0.9375.
    /// </summary>
    private float retouchGenSpeed = 0.75f;
	
    public MonsterGenInfo_5()
        : base()
    {

    }

    override public void init()
    {
        //일반 몬스터
        regiMonster(MonsterEnum.Kind.CrawlZombie);
        regiMonster(MonsterEnum.Kind.AxZombie);
        regiMonster(MonsterEnum.Kind.DarkSnowMan);
        regiMonster(MonsterEnum.Kind.BadBoy);

        regiMonster(MonsterEnum.Kind.AxZombieKing);
        regiMonster(MonsterEnum.Kind.DarkSnowManKing);

    }
	
	/// <summary>
	/// Looks the name up on MonsterGenInfo_5 and binds the delegate to this instance.
	/// </summary>
	protected void regiMonster(MonsterEnum.Kind kind)
    {
        MethodInfo method = (typeof(MonsterGenInfo_5).GetMethod(kind.ToString()));
        if (method == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, method);
        genInfo[(int)kind] = new GenInfo(delMethod as Gen);
    }

    /// <summary>
    /// Spawns from the first wave at 1.5 points and coolTime 1.25*0.75 = 0.9375. From wave 10 it is
    /// 1.75 points at 1.5*0.75 = 1.125.
    /// </summary>
    public void CrawlZombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.CrawlZombie;
        result.genCount = 1;
        result.genPoint = 1.5f;
        genInfo[idx].coolTime = 1.25f*retouchGenSpeed;
        if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f*retouchGenSpeed;
        }
    }

    /// <summary>
    /// From wave 3 on, one worth 1 point at coolTime 1.0125, rising to 1.275 from wave 10.
    /// </summary>
    public void AxZombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.AxZombie;

        if (wave < 3)
            return;

        result.genCount = 1;
        result.genPoint = 1;

        genInfo[idx].coolTime = 1.35f*retouchGenSpeed;

        if (wave >= 10)
        {
            genInfo[idx].coolTime = 1.7f*retouchGenSpeed;
        }

    }

    /// <summary>
    /// From wave 7 on, one worth 1 point at coolTime 1.05, rising to 1.425 from wave 10.
    /// </summary>
    public void DarkSnowMan(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DarkSnowMan;

        if (wave < 7)
            return;

        result.genCount = 1;

        result.genPoint = 1;

        genInfo[idx].coolTime = 1.4f*retouchGenSpeed;


        if (wave >= 10)
        {
            genInfo[idx].coolTime = 1.9f*retouchGenSpeed;
        }
    }

    /// <summary>
    /// Only waves 11 and up pass, so waves 11–14 take the wave 10 branch: 1.75 points at coolTime
    /// 1.5. From wave 15 on it is 1.75 points at 1.3125.
    /// </summary>
    public void BadBoy(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BadBoy;

        if (wave < 11)
            return;

        result.genCount = 1;

        result.genPoint = 1.5f;

        genInfo[idx].coolTime = 2.0f*retouchGenSpeed;

        if (wave >= 15)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.75f*retouchGenSpeed;
        }
        else if (wave >= 10)
        {

            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 2.0f*retouchGenSpeed;
        }

    }

    /// <summary>
    /// Has no lower wave bound: every multiple of 5 spawns one boss worth 10.
    /// </summary>
    public void AxZombieKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.AxZombieKing;

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;
        }
    }

    /// <summary>
    /// Every fifth wave from 10, one boss worth 10.
    /// </summary>
    public void DarkSnowManKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DarkSnowManKing;
        if (wave < 10)
            return;

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;

            genInfo[idx].coolTime = 100000000f;
        }
    }

    public void BadBoyKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BadBoyKing;

        if (wave < 15)
            return;
		
        if (wave % 5 == 0)
        {
            result.genCount = 1;
        }
		
		result.genPoint = 10;
        genInfo[idx].coolTime = 999999f;
    }

    /// <summary>
    /// 0.85 per five waves: wave 20 gives 3.4.
    /// </summary>
    public override float calHP(int wave)
    {
        return (wave / 5f) * 0.85f;
    }

    public override float calExp(int wave)
    {
        return wave * 0.115f;
    }

    /// <summary>
    /// 1.75 per ten waves: wave 20 gives 3.5.
    /// </summary>
    public override float calGold(int wave)
    {
        return (wave / 10.0f) * 1.75f;
    }

    /// <summary>
    /// The rate rises per ten-wave band: wave 19 gives 0.2375 and wave 20 gives 0.5.
    /// </summary>
    public override float calAtk(int wave)
    {
        if (wave < 10)
            return wave * 0.01f;
        else if (wave < 20)
            return wave * 0.0125f;
        else if (wave < 30)
            return wave * 0.025f;
        else
            return wave * 0.03f;
    }
}
