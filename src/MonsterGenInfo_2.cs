/*
 * Sets the spawn rules for ten monster kinds and replaces the inherited update step and stat
 * formulas. init binds each listed kind to its same-named method through reflection and stores it
 * in genInfo at the kind's index. updateGenCheck counts each registered slot's coolTime down by
 * updateTime. When a slot runs out, it clears the shared genResult, resets that slot's status and
 * calls the slot's gen method, which fills the result and sets a new coolTime. A positive count is
 * pushed as monsters whose hp, exp, gold and atk are raised by the wave formulas below. The point
 * value, scaled up by the wave, is then passed to reduceMonsterPoint.
 */
using UnityEngine;
using System;
using System.Reflection;

public class MonsterGenInfo_2 : MonsterGenInfo
{
    public MonsterGenInfo_2()
        : base()
    {

    }

    override public void init()
    {
        //일반 몬스터
        regiMonster(MonsterEnum.Kind.FlyingCrab);
        regiMonster(MonsterEnum.Kind.SawZombie);
        regiMonster(MonsterEnum.Kind.Snail);
        regiMonster(MonsterEnum.Kind.DeathEye);
        regiMonster(MonsterEnum.Kind.ThreeEyes);

        regiMonster(MonsterEnum.Kind.FlyingCrabKing);
        regiMonster(MonsterEnum.Kind.SawZombieKing);
        regiMonster(MonsterEnum.Kind.SnailKing);
        regiMonster(MonsterEnum.Kind.DeathEyeKing);
        regiMonster(MonsterEnum.Kind.ThreeEyesKing);
    }

    /// <summary>
    /// Looks the name up on MonsterGenInfo_2 and binds the delegate to this instance, so the gen
    /// methods below act on this object's genInfo.
    /// </summary>
    protected void regiMonster(MonsterEnum.Kind kind)
    {
        MethodInfo method = (typeof(MonsterGenInfo_2).GetMethod(kind.ToString()));
        if (method == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, method);
        genInfo[(int)kind] = new GenInfo(delMethod as Gen);
    }

    

    /// <summary>
    /// Spawns from the first wave, one worth 1 point; coolTime is 1.5 through wave 10, 1.3 through
    /// 20 and 2.0 after.
    /// </summary>
    public void FlyingCrab(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.FlyingCrab;
               
        result.genCount = 1;
        result.genPoint = 1;

        if (wave <= 10)
        {//1~10웨이브
			genInfo[idx].coolTime = 1.5f;
        }
        else if (wave <= 20)
        {//11~20웨이브
            genInfo[idx].coolTime = 1.3f;
        }else{
			genInfo[idx].coolTime = 2.0f;
		}
    }

    /// <summary>
    /// From wave 3 on, one worth 1.5 points; coolTime is 1.75 through wave 10 and 1.5 after.
    /// </summary>
    public void SawZombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.SawZombie;
        if (wave <= 2)
            return;

        result.genCount = 1;
        result.genPoint = 1.5f;
		
		if (wave <= 10)
	    {//1~10웨이브
	        genInfo[idx].coolTime = 1.75f;
	    }
	    else if (wave <= 20)
	    {
	        genInfo[idx].coolTime = 1.5f;
	    }else{
			genInfo[idx].coolTime = 1.5f;
		}
    }

    /// <summary>
    /// From wave 6 on, one worth 2 points; coolTime is 2 through wave 20 and 1.55 after.
    /// </summary>
    public void Snail(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Snail;
        if (wave <= 5)
            return;

        result.genCount = 1;
        result.genPoint = 2;
		if (wave <= 10)
        {//1~10웨이브
            genInfo[idx].coolTime = 2f;
        }
        else if (wave <= 20)
        {//11~20웨이브
            genInfo[idx].coolTime = 2f;
        }
		else
		{
            genInfo[idx].coolTime = 1.55f;
		}
    }

    /// <summary>
    /// From wave 16 on, one worth 2 points; coolTime is 2.2 through wave 20, 1.9 for 21–25 and 1.75
    /// after.
    /// </summary>
    public void ThreeEyes(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.ThreeEyes;

        if (wave <= 15)
            return;

        result.genCount = 1;
        result.genPoint = 2;
		
		if (wave <= 20)
	    {
	        genInfo[idx].coolTime = 2.2f;
	    }
	    else if (wave <= 25)
	    {
	        genInfo[idx].coolTime = 1.9f;
	    }else{
			genInfo[idx].coolTime = 1.75f;
		}
    }

    /// <summary>
    /// From wave 21 on, one worth 2.5 points; coolTime is 2.1 through wave 25 and 1.9 after.
    /// </summary>
    public void DeathEye(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DeathEye;
        if (wave <= 20)
            return;

        result.genCount = 1;
        result.genPoint = 2.5f;
        if (wave <= 25)
        {
            genInfo[idx].coolTime = 2.1f;
        }
        else{
			genInfo[idx].coolTime = 1.9f;
		}
    }

    /// <summary>
    /// Every fifth wave except 10 and 20, one boss worth 10. The 1e8 coolTime keeps updateGenCheck
    /// from calling this slot again until that much updateTime has been subtracted. No hp is set
    /// here, so the boss gets only the reset status plus the calHP bonus.
    /// </summary>
    public void FlyingCrabKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.FlyingCrabKing;
        if (wave == 10 ||
            wave == 20)
            return;

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;
        }
    }

    /// <summary>
    /// Same boss pattern on every fifth wave from 10. The kings below start at 20, 25 and 30
    /// respectively.
    /// </summary>
    public void SawZombieKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.SawZombieKing;
        if (wave <= 9)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;
        }
    }

    public void SnailKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.SnailKing;
        if (wave <= 19)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;

        }
    }

    public void ThreeEyesKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.ThreeEyesKing;
        if (wave <= 24)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;

        }
    }

    public void DeathEyeKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DeathEyeKing;

        if (wave <= 29)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000f;
        }
    }
	
	
    public override void updateGenCheck(int wave)
    {
        for (int idx = 0; idx < genInfo.Length; idx++)
        {
            // Slots of kinds never registered in init stay null and are skipped.
            if (genInfo[idx] == null)
                continue;

            genInfo[idx].coolTime -= updateTime;
            // Only slots whose countdown has reached zero continue. A gen method that returns
            // early sets no new coolTime, so its slot stays at or below zero and is tried again on
            // the next call.
            if (genInfo[idx].coolTime > 0.0f)
                continue;


            // The status is reset before gen so the bonuses added below start from the reset
            // values instead of stacking on the previous spawn.
            genResult.clear();
            genInfo[idx].status.reset();



            genInfo[idx].gen(idx, wave, ref genResult);
			
            if (genResult.genCount <= 0)
                continue;
			
			// Stats are reached through genKind. Each gen method here writes its own kind, so this
			// is the slot just reset. At wave 20 this adds hp 2.6, exp 2, gold 2.5 and atk 0.6.
			genInfo[(int)genResult.genKind].status.hp = genInfo[(int)genResult.genKind].status.hp + calHP(wave);
            genInfo[(int)genResult.genKind].status.exp += calExp(wave);
            genInfo[(int)genResult.genKind].status.gold += calGold(wave);
            genInfo[(int)genResult.genKind].status.atk = genInfo[(int)genResult.genKind].status.atk + calAtk(wave);
			
			
            
			// From wave 30 the bonuses are added a second time for the waves past 30. At wave 35,
			// hp gains 4.55 + 0.65 = 5.2 and atk gains 1.75 + 0.075 = 1.825.
			if(wave >= 30)
			{
				genInfo[(int)genResult.genKind].status.hp += calHP(wave - 30);
                genInfo[(int)genResult.genKind].status.exp += calExp(wave - 30);
				genInfo[(int)genResult.genKind].status.gold += calGold(wave-30);
				genInfo[(int)genResult.genKind].status.atk += calAtk(wave-30);
			}
			
            pushMonsters(genResult.genKind, genInfo[(int)genResult.genKind].status,
                genResult.genCount);
            // After the push, the point grows by wave/50 of itself: 2 points at wave 25 become 2 +
            // 2*25/50 = 3.
            genResult.genPoint += genResult.genPoint * wave/50.0f;
            reduceMonsterPoint(genResult.genPoint);

        }
    }
	
	/// <summary>
	/// 0.65 per five waves, in float division so it rises every wave: wave 7 gives 0.91 and wave 20
	/// gives 2.6.
	/// </summary>
	public override float calHP(int wave)
	{
		return (wave/5f)*0.65f;
	}
	
	/// <summary>
	/// 0.1 per wave: wave 20 gives 2.
	/// </summary>
	public override float calExp(int wave)
	{
		return wave*0.1f;
	}
	
	/// <summary>
	/// 1.25 per ten waves: wave 20 gives 2.5.
	/// </summary>
	public override float calGold(int wave)
	{
		return (wave/10.0f)*1.25f;
	}
	
	/// <summary>
	/// The per-wave rate rises in bands of five, so the bonus jumps at band edges: wave 12 gives
	/// 0.24, wave 29 gives 1.16 and wave 30 gives 1.5.
	/// </summary>
	public override float calAtk(int wave)
	{
		if(wave < 5)
			return wave*0.01f;
		else if(wave < 10)
			return wave*0.015f;
		else if(wave < 15)
			return wave*0.02f;
		else if(wave < 20)
			return wave*0.025f;
		else if(wave < 25)
			return wave*0.03f;
		else if(wave < 30)
			return wave*0.04f;
		else
			return wave*0.05f;	
	}
}
