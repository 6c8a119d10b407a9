/*
 * Spawn rules for one stage. init registers one rule per monster kind; each rule is a public
 * method named exactly like the kind, found by reflection and stored as a Gen delegate in genInfo
 * at the kind's index. Every rule writes genKind. For waves where the rule applies, it also sets
 * genCount, genPoint and its own entry's coolTime. For other waves it leaves those untouched.
 * Adding a kind means adding both the registration and a matching method.
 */
using UnityEngine;
using System;
using System.Reflection;


public class MonsterGenInfo_0 : MonsterGenInfo
{
    public MonsterGenInfo_0()
    {

    }

    public override void init()
    {
        regiMonster(MonsterEnum.Kind.Zombie);
        regiMonster(MonsterEnum.Kind.RedSlime);
        regiMonster(MonsterEnum.Kind.BlueSlime);
        regiMonster(MonsterEnum.Kind.RedSlimeKing);
        regiMonster(MonsterEnum.Kind.BlueSlimeKing);
    }

    protected void regiMonster(MonsterEnum.Kind kind)
    {
        // Lookup is by name, so renaming an enum member without renaming its method breaks the
        // link.
        MethodInfo methodInfo = typeof(MonsterGenInfo_0).GetMethod(kind.ToString());

        if (methodInfo == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, methodInfo);

        genInfo[(int)kind] = new GenInfo(delMethod as Gen);

    }

    public void BlueSlime(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlueSlime;

        // Blue slimes spawn in every wave except wave 2, one every 0.8.
        if (wave == 2)
        {
            return;
        }

        result.genCount = 1;
        result.genPoint = 1;
        genInfo[idx].coolTime = 0.8f;
    }

    public void RedSlime(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.RedSlime;

        // Red slimes start at wave 2.
        if (wave < 2)
        {
            return;
        }

        result.genCount = 1;
        result.genPoint = 1;
        genInfo[idx].coolTime = 1f;
    }

    public void Zombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Zombie;

        if (wave < 4)
        {
            return;
        }

        // Example: wave 7 gives 1 zombie per 1.2 cooldown, wave 15 gives 2 per 2.5, and a wave
        // above 20 sets no count.
        if (wave <= 10)
        {
            result.genCount = 1;
            result.genPoint = 1;
            genInfo[idx].coolTime = 1.2f;
        }
        else if (10 < wave && wave <= 20)
        {
            result.genCount = 2;
            result.genPoint = 2;
            genInfo[idx].coolTime = 2.5f;
        }
    }


    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////
    public void BlueSlimeKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlueSlimeKing;

        // This matches waves divisible by 5, including 0. The 100000000 cooldown is far longer
        // than the other rules' 0.8 to 2.5.
        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 1;
            genInfo[idx].coolTime = 100000000f;
        }
    }

    public void RedSlimeKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.RedSlimeKing;

        if (wave < 10)
        {
            return;
        }

        // Example: waves 10, 15 and 20 qualify; wave 5 is excluded by the check above.
        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 1;
            genInfo[idx].coolTime = 100000000f;
        }
    }
}
