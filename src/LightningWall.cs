using UnityEngine;

public class LightningWall : MagicWall {

	public LightningWall()
	{}
	
	public override void StartPoolItem()
	{
		type = 1 | 2 | 4 | 8;
		speed = 10.0f;
	}
}
