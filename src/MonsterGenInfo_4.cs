/*
 * Spawn rules for four slime, thug and spider kinds and their bosses, with stat formulas
 * overriding the base ones. init pairs each normal kind with its king and registers all eight
 * through reflection by enum name. The delegates land in genInfo at the kind's index, bound to
 * this instance. The gen methods fill the passed GenResult and set the slot's coolTime, with
 * thresholds mostly at waves 10 and 20.
 */
using UnityEngine;
using System;
using System.Reflection;

public class MonsterGenInfo_4 : MonsterGenInfo
{
    public MonsterGenInfo_4()
        : base()
    {

    }

    override public void init()
    {
        //일반 몬스터
        regiMonster(MonsterEnum.Kind.BlueSlime);
        regiMonster(MonsterEnum.Kind.BlueSlimeKing);

        regiMonster(MonsterEnum.Kind.RedSlime);
        regiMonster(MonsterEnum.Kind.RedSlimeKing);

        regiMonster(MonsterEnum.Kind.BadBoy);
        regiMonster(MonsterEnum.Kind.BadBoyKing);

        regiMonster(MonsterEnum.Kind.Spider);
        regiMonster(MonsterEnum.Kind.SpiderKing);

    }
	
	/// <summary>
	/// Looks the name up on MonsterGenInfo_4 and binds the delegate to this instance.
	/// </summary>
	protected void regiMonster(MonsterEnum.Kind kind)
    {
        MethodInfo method = (typeof(MonsterGenInfo_4).GetMethod(kind.ToString()));
        if (method == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, method);
        genInfo[(int)kind] = new GenInfo(delMethod as Gen);
    }

    /// <summary>
    /// Spawns from the first wave, one worth 1 point. coolTime is 0.8, widened to 2 from wave 10.
    /// </summary>
    public void BlueSlime(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlueSlime;

        result.genCount = 1;

        result.genPoint = 1;

        genInfo[idx].coolTime = 0.8f;

        if (wave >= 10)
        {
            genInfo[idx].coolTime = 2f;
        }

    }

    /// <summary>
    /// From wave 2 on, one worth 1 point. coolTime is 1.0, widened to 2.2 from wave 10.
    /// </summary>
    public void RedSlime(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.RedSlime;

        if (wave < 2)
            return;

        result.genCount = 1;

        result.genPoint = 1;

        genInfo[idx].coolTime = 1f;

        if (wave >= 10)
        {
            genInfo[idx].coolTime = 2.2f;
        }

    }

    /// <summary>
    /// From wave 8 on. The two later tests are separate ifs writing the same values, so from wave
    /// 10 on it is 1.75 points at coolTime 1.5, while waves 8–9 keep 1.5 points at 1.25.
    /// </summary>
    public void BadBoy(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BadBoy;

        if (wave < 8)
            return;

        result.genCount = 1;

        result.genPoint = 1.5f;

        genInfo[idx].coolTime = 1.25f;

        if (wave >= 20)
        {

            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f;
        }
        if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f;
        }

    }

    /// <summary>
    /// From wave 4 on at 1.5 points; from wave 10 the point becomes 1.75, and coolTime is 1.5
    /// throughout.
    /// </summary>
    public void Spider(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Spider;

        if (wave < 4)
            return;



        result.genCount = 1;
        result.genPoint = 1.5f;
        genInfo[idx].coolTime = 1.5f;

        if (wave >= 20)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f;
        }
        if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f;
        }


    }
	
    /// <summary>
    /// Has no lower wave bound, so it fires on every multiple of 5, starting at 5, with one boss
    /// worth only 1 point.
    /// </summary>
    public void BlueSlimeKing(int idx, int wave,ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlueSlimeKing;

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 1;
            genInfo[idx].coolTime = 100000000f;
        }
    }

    /// <summary>
    /// Every fifth wave from 10, one boss worth 1 point.
    /// </summary>
    public void RedSlimeKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.RedSlimeKing;
        if (wave < 10)
            return;

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 1;

            genInfo[idx].coolTime = 100000000f;
        }
    }

    /// <summary>
    /// genCount is set only on fifth waves, but genPoint 10 and coolTime 999999 are written on
    /// every wave from 15.
    /// </summary>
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
    /// Same pattern as BadBoyKing, starting at wave 10.
    /// </summary>
    public void SpiderKing(int idx, int wave, ref GenResult result)
    {

        result.genKind = MonsterEnum.Kind.SpiderKing;

        if (wave < 10)
            return;
		
        if (wave % 5 == 0)
        {
            result.genCount = 1;
        }
		
		result.genPoint = 10;
        genInfo[idx].coolTime = 999999f;
    }
	
	/// <summary>
	/// 1.05 per five waves: wave 20 gives 4.2.
	/// </summary>
	public override float calHP(int wave)
	{
		return (wave/5f)*1.05f;
	}
	
	/// <summary>
	/// 0.115 per wave: wave 20 gives 2.3.
	/// </summary>
	public override float calExp(int wave)
	{
		return wave*0.115f;
	}
	
	/// <summary>
	/// 1.75 per ten waves: wave 20 gives 3.5.
	/// </summary>
	public override float calGold(int wave)
	{
		return (wave/10.0f)*1.75f;
	}
	
	/// <summary>
	/// The rate rises per ten-wave band: wave 29 gives 0.725 and wave 30 gives 0.9.
	/// </summary>
	public override float calAtk(int wave)
	{
		if(wave < 10)
			return wave*0.015f;
		else if(wave < 20)
			return wave*0.02f;
		else if(wave < 30)
			return wave*0.025f;
		else
			return wave*0.03f;
	}
}
