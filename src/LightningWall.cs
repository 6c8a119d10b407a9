/*
 * Magic wall that moves straight at speed 10, ten times the MagicWall default of 1.
 */
using UnityEngine;

public class LightningWall : MagicWall {

	public LightningWall()
	{}
	
	public override void StartPoolItem()
	{
		type = Type.WALL;
		speed = 10.0f;
	}
}
