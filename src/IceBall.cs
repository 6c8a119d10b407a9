using UnityEngine;

public class IceBall : MagicBall {

	public override void StartPoolItem()
	{
		type = 1 | 2;
	}
}
