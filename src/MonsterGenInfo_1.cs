/*
 * Holds the wave-by-wave spawn rules for one group of monster kinds. init calls regiMonster for
 * each listed kind. regiMonster uses reflection to find the public method named exactly like the
 * enum member and stores it, as a Gen delegate bound to this object, in the inherited genInfo
 * table at the kind's integer value. A registered method receives its slot index, the current wave
 * and a GenResult by reference. The filled-in methods write genKind, then, once the wave
 * qualifies, genCount and genPoint, and set genInfo[idx].coolTime for that slot. Boss methods
 * further down also write a base hp into the slot's status and give it a very large coolTime, so
 * init must run before the table is read.
 */
using UnityEngine;
using System;
using System.Reflection;

public class MonsterGenInfo_1 : MonsterGenInfo
{
    public MonsterGenInfo_1()
        : base()
    {

    }

    /// <summary>
    /// The method looked up for each kind is the one whose name equals the enum member's
    /// ToString(), so an enum member and its method must keep exactly the same spelling.
    /// </summary>
    override public void init()
    {
        //일반 몬스터
        regiMonster(MonsterEnum.Kind.Zombie);
        regiMonster(MonsterEnum.Kind.DarkBat);
        regiMonster(MonsterEnum.Kind.DeathMouth);
        regiMonster(MonsterEnum.Kind.CrawlZombie);
        regiMonster(MonsterEnum.Kind.Worm);
        regiMonster(MonsterEnum.Kind.SpiderZombie);
        regiMonster(MonsterEnum.Kind.ZombieKing);
        regiMonster(MonsterEnum.Kind.HammerZombie);
        regiMonster(MonsterEnum.Kind.BlackWorm);
        regiMonster(MonsterEnum.Kind.DarkMagician);
        regiMonster(MonsterEnum.Kind.BlackWormKing);
        regiMonster(MonsterEnum.Kind.DeathMouthKing);
        regiMonster(MonsterEnum.Kind.HammerZombieKing);
        regiMonster(MonsterEnum.Kind.WormKing);
    }

    /// <summary>
    /// GetMethod searches MonsterGenInfo_1 for a public method by name, and the delegate is bound
    /// to this instance so the method can write this object's genInfo[idx]. The entry lands at
    /// (int)kind, so genInfo must be long enough for every registered kind's value.
    /// </summary>
    protected void regiMonster(MonsterEnum.Kind kind)
    {
        MethodInfo method = (typeof(MonsterGenInfo_1).GetMethod(kind.ToString()));
        if (method == null)
        {
            Debug.LogError("Can't find this func : " + kind.ToString());
        }

        Delegate delMethod = Delegate.CreateDelegate(typeof(Gen), this, method);
        genInfo[(int)kind] = new GenInfo(delMethod as Gen);
    }

    /// <summary>
    /// Waves 1–10 give one monster worth 1 point with coolTime 1.5; waves 11–20 give two worth 2
    /// with coolTime 2.5. Past wave 20 neither branch runs, so only genKind is written.
    /// </summary>
    public void Zombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Zombie;
        if (wave <= 10)
        {//1~10웨이브
            result.genCount = 1;
            result.genPoint = 1;
            genInfo[idx].coolTime = 1.5f;
        }
        else if (10 < wave && wave <= 20)
        {//11~20웨이브
            result.genCount = 2;
            result.genPoint = 2;
            genInfo[idx].coolTime = 2.5f;
        }
    }

    /// <summary>
    /// From wave 2 on, one monster worth 2 points. The wave 30 test must precede the wave 20 test:
    /// wave 35 gets 1.5, wave 25 gets 2.0 and waves 2–20 keep 3.0.
    /// </summary>
    public void DeathMouth(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DeathMouth;
        if (wave < 2)
            return;

        result.genCount = 1;
        result.genPoint = 2;

        genInfo[idx].coolTime = 3.0f;
        if (30 < wave)
        {
            genInfo[idx].coolTime = 1.5f;
        }
        else if (20 < wave)
        {
            genInfo[idx].coolTime = 2.0f;
        }
    }

    /// <summary>
    /// From wave 8 on, one monster worth 1*2 = 2 points; coolTime is 3.0 through wave 20, 2.5 for
    /// waves 21–30 and 1.8 beyond.
    /// </summary>
    public void DarkBat(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DarkBat;
        if (wave < 8)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 2;

        genInfo[idx].coolTime = 3.0f;


        if (30 < wave)
        {
            genInfo[idx].coolTime = 1.8f;
        }
        else if (20 < wave)
        {
            genInfo[idx].coolTime = 2.5f;
            
        }
    }

    /// <summary>
    /// From wave 4 on, one monster worth 3 points; coolTime is 4.0 through wave 20, 3.0 for waves
    /// 21–30 and 2.0 beyond.
    /// </summary>
    public void Worm(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.Worm;
        if (wave < 4)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 3;

        genInfo[idx].coolTime = 4.0f;


        if (30 < wave)
        {
            genInfo[idx].coolTime = 2.0f;
        }
        else if (20 < wave)
        {
            genInfo[idx].coolTime = 3.0f;

        }
    }

    public void CrawlZombie(int idx, int wave, ref GenResult result)
    {
    }

    /// <summary>
    /// From wave 10 on, one monster worth 2.5 points, so genPoint carries fractional values;
    /// coolTime stays 4.0 at every later wave.
    /// </summary>
    public void SpiderZombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.SpiderZombie;
        if (wave < 10)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 2.5f;

        genInfo[idx].coolTime = 4.0f;

    }

    /// <summary>
    /// From wave 15 on, one monster worth 3 points. coolTime is 3.0 for waves 15–20, 2.0 for 21–30,
    /// 1.75 for 31–40 and 1.25 past 40; for example, wave 33 gives 1.75.
    /// </summary>
    public void HammerZombie(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.HammerZombie;
        if (wave < 15)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 3;

        genInfo[idx].coolTime = 3.0f;

        if (40 < wave)
        {
            genInfo[idx].coolTime = 1.25f;
        }
        else if (30 < wave)
        {
            genInfo[idx].coolTime = 1.75f;
        }
        else if (20 < wave)
        {
            genInfo[idx].coolTime = 2.0f;

        }
    }

    /// <summary>
    /// From wave 18 on, one monster worth 3 points with a fixed coolTime of 4.8.
    /// </summary>
    public void BlackWorm(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlackWorm;
        if (wave < 18)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 3;

        genInfo[idx].coolTime = 4.8f;


    }

    /// <summary>
    /// Only waves 22 and up get past the early return, so the last branch matches up to wave 35.
    /// The effective coolTime is 2.0 through wave 40 and 1.6 after, with each spawn worth 3 points.
    /// </summary>
    public void DarkMagician(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DarkMagician;
        if (wave < 22)
            return;

        result.genCount = 1;
        result.genPoint = result.genCount * 3;

        genInfo[idx].coolTime = 2.5f;

        if (40 < wave)
        {
            genInfo[idx].coolTime = 1.6f;
        }
        else if (35 < wave)
        {
            genInfo[idx].coolTime = 2.0f;
        }
        else if (20 < wave)
        {
            genInfo[idx].coolTime = 2.0f;

        }
    }
    // 보스 몬스터
    public void ZombieKing(int idx, int wave, ref GenResult result)
    {
        // Fires on every fifth wave except 10 and 20, writing only genKind on other waves. It
        // spawns one boss worth 10, or two worth 20 past wave 20. hp is 0.65, raised to 1.0 on
        // multiples of 10; wave 25 gives two at 0.65 and wave 30 two at 1.0. The 1e9 coolTime
        // dwarfs every other delay set here.
        result.genKind = MonsterEnum.Kind.ZombieKing;
        if (
            wave == 10 ||
            wave == 20
            )
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;

            if (wave > 20)
            {
                result.genCount = 2;
            }
            result.genPoint = 10 * result.genCount;
            genInfo[idx].status.hp = 0.65f;
            if (wave % 10 == 0)
            {
                genInfo[idx].status.hp = 1.0f;
            }
            genInfo[idx].coolTime = 1000000000f;
        }
    }


    /// <summary>
    /// Every fifth wave from 10 except 20, at 15 points per boss. Wave 10 gives one boss worth 15
    /// with hp 1.0, and wave 35 gives two worth 30 with hp 0.65.
    /// </summary>
    public void DeathMouthKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.DeathMouthKing;
        if (wave < 10 ||
            wave == 20)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;

            if (wave > 30)
            {
                result.genCount = 2;
            }
            result.genPoint = 15 * result.genCount;
            genInfo[idx].status.hp = 0.65f;
            if (wave % 10 == 0)
            {
                genInfo[idx].status.hp = 1.0f;
            }
            genInfo[idx].coolTime = 1000000000f;

        }
    }

    /// <summary>
    /// Every fifth wave from 15 on. Two bosses come only at wave 20, yet genPoint stays 20 whatever
    /// the count.
    /// </summary>
    public void WormKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.WormKing;
        if (wave < 15)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;

            if (wave == 20)
            {
                result.genCount = 2;
            }
            result.genPoint = 20;
            genInfo[idx].status.hp = 0.65f;
            if (wave % 10 == 0)
            {
                genInfo[idx].status.hp = 1.0f;
            }
            genInfo[idx].coolTime = 1000000000f;

        }
    }


    /// <summary>
    /// Every fifth wave from 20, with one boss worth 30. hp is 1.0 on waves 20, 30, … and 0.65 on
    /// waves 25, 35, ….
    /// </summary>
    public void HammerZombieKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.HammerZombieKing;
        if (wave < 20)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 30;
            genInfo[idx].status.hp = 0.65f;
            if (wave % 10 == 0)
            {
                genInfo[idx].status.hp = 1.0f;
            }
            genInfo[idx].coolTime = 1000000000f;

        }
    }

    /// <summary>
    /// Every fifth wave from 25, with one boss worth 30. Wave 25 gets hp 0.65 and wave 30 gets 1.0.
    /// </summary>
    public void BlackWormKing(int idx, int wave, ref GenResult result)
    {
        result.genKind = MonsterEnum.Kind.BlackWormKing;
        if (wave < 25)
        {
            return;
        }

        if (wave % 5 == 0)
        {
            result.genCount = 1;
            result.genPoint = 30;
            genInfo[idx].status.hp = 0.65f;
            if (wave % 10 == 0)
            {
                genInfo[idx].status.hp = 1.0f;
            }
            genInfo[idx].coolTime = 1000000000f;
        }
    }

}
