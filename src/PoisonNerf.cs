/*
 * A timed poison on a monster. Every tick seconds it deals value damage, and poisonTime seconds
 * after the last setTime it removes itself; both clocks stop while the game is paused. init must
 * run first, because Update uses the monster that init finds.
 */
using UnityEngine;

public class PoisonNerf : MonoBehaviour, IBuff
{
	private Monster monster;
	private float time;
	private float tickTime;
	private float poisonTime;
	private float tick;
	private float value;

	public void init()
	{
		monster = GetComponent<Monster>();
	}

	// (re)arms the poison for that many seconds from now
	public void setTime(float poisonTime)
	{
		this.poisonTime = poisonTime;
		time = 0f;
	}

	// damage each tick
	public void setValue(float value)
	{
		this.value = value;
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

		if (tickTime >= tick)
		{
			// Subtracting tick instead of zeroing keeps the leftover time, so the ticks keep their
			// rhythm across frames.
			tickTime -= tick;
			monster.damaged(collider2D, value, 0f);
		}

		if (time >= poisonTime)
		{
			remove();
		}
	}

	public void remove()
	{
		Destroy(this);
	}
}
