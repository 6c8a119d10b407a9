/*
 * Spawn rules for eight monster kinds, plus stat formulas that override the base class ones. init
 * binds each kind's enum name to the same-named method below through reflection and stores the
 * delegate in genInfo at the kind's index. Normal kinds set one monster, a point value and a
 * coolTime that depend on the wave. Boss methods fire on fifth waves past their starting wave and
 * set a very large coolTime.
 */
using UnityEngine;
using System;
using System.Reflection;

public class MonsterGenInfo_3 : MonsterGenInfo
{
    public MonsterGenInfo_3()
        : base()
    {

    }

    override public void init()
    {
        //일반 몬스터
        regiMonster(MonsterEnum.Kind.SnowMan);
        regiMonster(MonsterEnum.Kind.BlackBird);
        regiMonster(MonsterEnum.Kind.AntennaEyes);
        regiMonster(MonsterEnum.Kind.Snail);

        regiMonster(MonsterEnum.Kind.SnowManKing);
        regiMonster(MonsterEnum.Kind.BlackBirdKing);
        regiMonster(MonsterEnum.Kind.AntennaEyesKing);
        regiMonster(MonsterEnum.Kind.SnailKing);

    }

    /// <summary>
    /// Looks the name up on MonsterGenInfo_3 and binds the delegate to this instance, so the
    /// methods below write this object's genInfo.
    /// </summary>
    protected void regiMonster(MonsterEnum.Kind kind)
    {
        MethodInfo method = (typeof(MonsterGenInfo_3).GetMethod(kind.ToString()));
        if (method == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, method);
        genInfo[(int)kind] = new GenInfo(delMethod as Gen);
    }



    /// <summary>
    /// Has no wave threshold: one worth 2 points at coolTime 1.5 on every call.
    /// </summary>
    public void AntennaEyes(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.AntennaEyes;

        result.genCount = 1;
        result.genPoint = 2;

        genInfo[idx].coolTime = 1.5f;
    }

    /// <summary>
    /// From wave 3 on. Waves 3–9 give 1.5 points at coolTime 1.75, waves 10–19 give 1.75 at 1.95,
    /// and wave 20 up gives 2.25 at 1.75. The wave 20 test must come first.
    /// </summary>
    public void SnowMan(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.SnowMan;

        if (wave < 3)
            return;

        result.genCount = 1;

        result.genPoint = 1.5f;

        genInfo[idx].coolTime = 1.75f;

        if(wave >= 20)
        {
            result.genPoint = 2.25f;
            genInfo[idx].coolTime = 1.75f;
        }
        else if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.95f;
        }
    }

    /// <summary>
    /// Only waves 16 and up pass the early return. Waves 16–19 take the wave 10 branch (2.25
    /// points, coolTime 2.1), and from wave 20 it is 2.5 points with coolTime 2.
    /// </summary>
    public void BlackBird(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlackBird;

        if (wave < 16)
            return;

        result.genCount = 1;

        result.genPoint = 2;

        genInfo[idx].coolTime = 2f;

        if (wave >= 20)
        {
            result.genPoint = 2.5f;
        }
        else if (wave >= 10)
        {
            result.genPoint = 2.25f;
            genInfo[idx].coolTime = 2.1f;
        }
    }

    /// <summary>
    /// From wave 9 on, at 1.5 points through wave 10. Waves 11–20 give 2 points at coolTime 1.75,
    /// and later waves give 1.75 points at coolTime 1.75.
    /// </summary>
    public void Snail(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Snail;
        if (wave <= 8)
            return;

        result.genCount = 1;
        result.genPoint = 1.5f;
        if (wave <= 10)
        {//1~10웨이브
            result.genPoint = 1.5f;
        }
        else if (wave <= 20)
        {//11~20웨이브
            result.genPoint = 2f;
            genInfo[idx].coolTime = 1.75f;
        }
        else
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.75f;
        }
    }


    // 보스 몬스터


    public void AntennaEyesKing(int idx, int wave, ref GenResult result)
    {
        // Every fifth wave except 10 and 20, one boss worth 10.
        result.genKind = MonsterEnum.Kind.AntennaEyesKing;
        if (
            wave == 10 ||
            wave == 20
            )
            return;

        

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 9999999f;

        }
    }

    public void SnowManKing(int idx, int wave, ref GenResult result)
    {
        // Fifth waves from 10 except 20, that is waves 10, 15, 25, 30 and so on.
        result.genKind = MonsterEnum.Kind.SnowManKing;
        if (wave < 10 ||
            
            wave == 20)
            return;

        

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 9999999f;

        }
    }

    public void BlackBirdKing(int idx, int wave, ref GenResult result)
    {
        // Every fifth wave from 20, one boss worth 10.
        result.genKind = MonsterEnum.Kind.BlackBirdKing;
        if (wave < 20)
            return;
        
        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 9999999f;

        }
    }

    public void SnailKing(int idx, int wave, ref GenResult result)
    {
        // From wave 25, each fifth wave spawns two bosses, yet genPoint is 10 for the pair.
        result.genKind = MonsterEnum.Kind.SnailKing;
        if (wave < 25)
            return;
        
        if (wave % 5 == 0)
        {
            result.genCount = 2;
            result.genPoint = 10;
            genInfo[idx].coolTime = 99999999f;

        }
    }
	
	
	/// <summary>
	/// 0.75 per five waves: wave 20 gives 3.
	/// </summary>
	public override float calHP(int wave)
	{
		return (wave/5f)*0.75f;
	}
	
	/// <summary>
	/// 0.125 per wave: wave 20 gives 2.5.
	/// </summary>
	public override float calExp(int wave)
	{
		return wave*0.125f;
	}
	
	public override float calGold(int wave)
	{
		return (wave/10.0f)*1.25f;
	}
	
	/// <summary>
	/// The rate rises per ten-wave band and jumps sharply at 30: wave 29 gives 0.435 and wave 30
	/// gives 1.5.
	/// </summary>
	public override float calAtk(int wave)
	{
		if(wave < 10)
			return wave*0.005f;
		else if(wave < 20)
			return wave*0.01f;
		else if(wave < 30)
			return wave*0.015f;
		else
			return wave*0.05f;	
	}
}
