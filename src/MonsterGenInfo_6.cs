/*
 * Spawn table for world 6: init binds one generator method per monster kind by reflection, and
 * each generator fills a GenResult for the current wave and sets that kind's cooldown, halved by
 * retouchGenSpeed. The calHP, calExp, calGold and calAtk overrides give the wave-based growth
 * values.
 */
using System;
using System.Reflection;
using UnityEngine;
public class MonsterGenInfo_6 : MonsterGenInfo
{
    /// <summary>
    /// Multiplies every cooldown; 0.5 makes each kind come twice as often.
    /// </summary>
    private float retouchGenSpeed = .5f;
    public MonsterGenInfo_6()
    {
    }
 
    public override void init()
    {
        regiMonster(MonsterEnum.Kind.Octopus);
        regiMonster(MonsterEnum.Kind.YellowSnail);
        regiMonster(MonsterEnum.Kind.Worm);
        regiMonster(MonsterEnum.Kind.OctopusKing);
        regiMonster(MonsterEnum.Kind.YellowSnailKing);
    }
    protected void regiMonster(MonsterEnum.Kind kind)
    {
        // Looks up a public method whose name equals the kind's name, so each registered kind
        // needs a matching method below.
        MethodInfo func = typeof(MonsterGenInfo_6).GetMethod(kind.ToString());
        if (func == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }
        Delegate func_generator = Delegate.CreateDelegate(typeof(MonsterGenInfo.Gen), this, func);
        // Stored at the enum's integer value, and the kind index is later passed in as idx.
        genInfo[(int)kind] = new GenInfo(func_generator as MonsterGenInfo.Gen);
    }
    //몬스터 생성 함수
    public void Octopus(int idx, int wave, ref MonsterGenInfo.GenResult result)
    {
        // From wave 10 it is worth 1.75 points with a 0.75 s cooldown instead of 1.5 points and
        // 0.625 s.
        result.genKind = MonsterEnum.Kind.Octopus;
        result.genCount = 1;
        result.genPoint = 1.5f;
        genInfo[idx].coolTime = 1.25f * retouchGenSpeed;
        if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f * retouchGenSpeed;
        }
    }

    public void YellowSnail(int idx, int wave, ref MonsterGenInfo.GenResult result)
    {
        result.genKind = MonsterEnum.Kind.YellowSnail;
        if (wave < 3)
        {
            return;
        }
        result.genCount = 1;
        result.genPoint = 1.5f;
        genInfo[idx].coolTime = 1.25f * retouchGenSpeed;
        if (wave >= 10)
        {
            result.genPoint = 1.75f;
            genInfo[idx].coolTime = 1.5f * retouchGenSpeed;
        }
    }
    public void Worm(int idx, int wave, ref MonsterGenInfo.GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Worm;
        if (wave < 2)
        {
            return;
        }
        // Worms start at wave 2, come two at a time and are worth 0.5 points each.
        result.genCount = 2;
        result.genPoint = 0.5f;
        genInfo[idx].coolTime = 1f * retouchGenSpeed;
        if (wave >= 10)
        {
            result.genPoint = 0.75f;
            genInfo[idx].coolTime = 1.25f * retouchGenSpeed;
        }
    }

    public void OctopusKing(int idx, int wave, ref MonsterGenInfo.GenResult result)
    {
        result.genKind = MonsterEnum.Kind.OctopusKing;
        // Appears on waves divisible by 5; the huge cooldown keeps it from spawning again.
        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000;
        }
    }

    public void YellowSnailKing(int idx, int wave, ref MonsterGenInfo.GenResult result)
    {
        result.genKind = MonsterEnum.Kind.YellowSnailKing;
        if (wave < 10)
        {
            return;
        }
        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 10;
            genInfo[idx].coolTime = 100000000;
        }
    }


    //몬스터 스테이터스 증가 맵성장
    public override float calHP(int wave)
    {
        // Wave 10 gives 10 / 5 × 1.25 = 2.5.
        float bonus = wave / 5f;
        return (bonus * 1.25f);
    }
    public override float calExp(int wave)
    {
        float bonus = wave;
        return (bonus * .115f);
    }
    public override float calGold(int wave)
    {
        float bonus = wave / 10f;
        return (bonus * 2f);
    }
    public override float calAtk(int wave)
    {
        float bonus = wave;
        // Rate rises in steps: wave 4 gives 0.08, wave 5 gives 0.2, wave 14 gives 1.12 and wave 15
        // gives 2.4.
        if (bonus < 5f)
        {
            return (bonus * 0.02f);
        }
        else if (bonus < 10f)
        {
             
            return (bonus * 0.04f);
        }
        else if (bonus < 15)
        {
            return (bonus * 0.08f);
        }
        else
        {
            return (bonus * 0.16f);
        }
         
    }
}
