/*
 * Magic ball that stops and explodes on its first hit; unlike FireBall it sets no MP.
 */
using UnityEngine;

public class IceBall : MagicBall {

	public override void StartPoolItem()
	{
		type = Type.BALL | Type.EXPLOSION;
	}
}
