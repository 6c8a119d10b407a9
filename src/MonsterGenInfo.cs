using UnityEngine;
using System;
using System.Collections.Generic;

// Base of MonsterGenInfo_0..6. Each registered kind has a gen method that decides, for a wave,
// how many monsters to make, how many monster points they cost and when the kind may come again.
// A wave has MonsterGenerator.waveToMonsterPoint(wave) points; generation stops when they are spent.
public abstract class MonsterGenInfo : IMonsterGenInfo
{
	public delegate void Gen(int idx, int wave, ref GenResult result);

	public struct GenResult
	{
		public MonsterEnum.Kind genKind;
		public int genCount;
		public float genPoint;

		public void clear()
		{
			genKind = MonsterEnum.Kind.None;
			genCount = 0;
			genPoint = 0;
		}
	}

	public class GenInfo
	{
		public Gen gen;
		public float coolTime;	// seconds until this kind may be generated again
		public MonsterEnum.StatusRate status = new MonsterEnum.StatusRate();

		public GenInfo(Gen gen)
		{
			this.gen = gen;
		}
	}

	// generated monsters waiting to appear, oldest first; GameMap.popMonster dequeues them
	public static Queue<MonsterEnum> Pending = new Queue<MonsterEnum>();

	protected GenInfo[] genInfo;
	protected GenResult genResult;
	protected float updateTime = 0.1f;	// seconds between two updateGenCheck

	private float elapsedTime;
	private int curWave;	// the wave whose points monsterPoint holds, 0 before the first GenUpdate
	private float monsterPoint;

	public MonsterGenInfo()
	{
		genInfo = new GenInfo[Enum.GetValues(typeof(MonsterEnum.Kind)).Length];
	}

	// registers the world's gen methods in genInfo
	public abstract void init();

	public void GenUpdate(int wave)
	{
		if (wave != curWave)
			startWave(wave);

		if (monsterPoint <= 0)
			return;

		elapsedTime += Time.deltaTime;

		while (elapsedTime >= updateTime && monsterPoint > 0) {
			elapsedTime -= updateTime;
			updateGenCheck(wave);
		}
	}

	public virtual void updateGenCheck(int wave)
	{
		for (int idx = 0; idx < genInfo.Length; idx++) {
			if (genInfo[idx] == null)
				continue;

			genInfo[idx].coolTime -= updateTime;
			if (genInfo[idx].coolTime > 0.0f)
				continue;

			genResult.clear();
			genInfo[idx].status.reset();

			genInfo[idx].gen(idx, wave, ref genResult);

			if (genResult.genCount <= 0)
				continue;

			MonsterEnum.StatusRate status = genInfo[(int)genResult.genKind].status;
			status.hp += calHP(wave);
			status.exp += calExp(wave);
			status.gold += calGold(wave);
			status.atk += calAtk(wave);

			pushMonsters(genResult.genKind, status, genResult.genCount);
			genResult.genPoint += genResult.genPoint * wave / 50.0f;
			reduceMonsterPoint(genResult.genPoint);
		}
	}

	// wave bonuses added to the rates (1.0) of each generated monster
	public virtual float calHP(int wave)
	{
		return (wave / 5f) * 0.5f;
	}

	public virtual float calExp(int wave)
	{
		return wave * 0.1f;
	}

	public virtual float calGold(int wave)
	{
		return (wave / 10.0f) * 1.0f;
	}

	public virtual float calAtk(int wave)
	{
		return wave * 0.01f;
	}

	public void clear()
	{
		Pending.Clear();
		curWave = 0;
	}

	public bool IsGenEnd(int wave)
	{
		return wave == curWave && monsterPoint <= 0 && Pending.Count == 0;
	}

	protected void pushMonsters(MonsterEnum.Kind kind, MonsterEnum.StatusRate status, int count)
	{
		for (int i = 0; i < count; ++i)
			Pending.Enqueue(new MonsterEnum(kind, new MonsterEnum.StatusRate(status)));
	}

	protected void reduceMonsterPoint(float point)
	{
		monsterPoint -= point;
	}

	// a new wave: its whole budget, and every kind may come at once
	private void startWave(int wave)
	{
		curWave = wave;
		monsterPoint = MonsterGenerator.waveToMonsterPoint(wave);
		elapsedTime = 0;

		for (int idx = 0; idx < genInfo.Length; idx++)
			if (genInfo[idx] != null)
				genInfo[idx].coolTime = 0;
	}
}
