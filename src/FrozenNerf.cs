using UnityEngine;

public class FrozenNerf : MonoBehaviour, IBuff
{
	private Monster monster;
	private float time;
	private float tickTime;
	private float frozenTime;
	private float tick;

	public void init()
	{
		monster = GetComponent<Monster>();
		monster.IsLockMove = true;
	}

	// (re)arms the freeze for that many seconds from now
	public void setTime(float frozenTime)
	{
		this.frozenTime = frozenTime;
		time = 0f;
	}

	public void setTick(float tick)
	{
		this.tick = tick;
	}

	void Update()
	{
		if (GameMap.IsPause)
		{
			return;
		}

		time += Time.deltaTime;
		tickTime += Time.deltaTime;

		// the monster's own code unlocks it after an attack: lock it again every tick
		if (tickTime >= tick)
		{
			tickTime = 0f;
			monster.IsLockMove = true;
		}

		if (time >= frozenTime)
		{
			remove();
		}
	}

	public void remove()
	{
		monster.IsLockMove = false;

		Destroy(this);
	}
}
