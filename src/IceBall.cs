using UnityEngine;

public class IceBall : MagicBall {

	public virtual void StartPoolItem()
	{
		type = 1 | 2;
	}
}
