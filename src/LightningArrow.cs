/*
 * Magic ball that explodes on hits but lacks BALL, so it keeps flying through monsters.
 */
using UnityEngine;

public class LightningArrow : MagicBall {
	
	public LightningArrow()
	{}
	
	public override void StartPoolItem()
	{
		type = Type.EXPLOSION | Type.PEIRCE;
	}
}
