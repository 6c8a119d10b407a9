using UnityEngine;

public class EffectPool : MonoBehaviour, IPoolItem
{
	// seconds the effect stays before it goes back to the pool
	public float lifeTime = 1f;

	private float time;

	public virtual void AwakePoolItem()
	{
		time = 0f;

		if (audio != null)
		{
			audio.time = 0;
			audio.Play();
		}
	}

	public virtual void StartPoolItem()
	{
	}

	void Update()
	{
		time += Time.deltaTime;

		if (time >= lifeTime)
		{
			ObjectPool.Release(gameObject);
		}
	}
}
