/*
 * Magic projectile that moves horizontally at speed: left when flipHorizen is set, right
 * otherwise. It casts no ray of its own. After a second of flight it is destroyed once it is more
 * than 200 px beyond the left or right screen edge.
 */
using UnityEngine;

public class MagicWall : MagicBall {
	protected float speed = 1f;

	public override void StartPoolItem()
	{
		type = Type.WALL;
	}
	
	protected virtual void FixedUpdate()
	{		
		if(moving && !GameMap.IsPause)
		{
			time += Time.fixedDeltaTime;
			// For example, speed 1 over a 0.02 s step moves 0.02 units.
			Vector3 posSpeed = (flipHorizen ? Vector3.left : Vector3.right) * speed * Time.deltaTime;
			transform.LookAt(transform.position + posSpeed);
			transform.position += posSpeed;
			
			screenOutTime += Time.deltaTime;
			
			if(screenOutTime >= 1.0f)
			{
				bool isScreenOut = false;
				Vector3 position = Camera.mainCamera.WorldToScreenPoint(transform.position);
				// Only X is checked, so a wall above or below the screen is not released.
				if(position.x < -200f)
				{
					isScreenOut = true;
				}
				else if(position.x > Screen.width + 200)
				{
					isScreenOut = true;
				}
				
				if(isScreenOut)
				{
					onDestroy();
				}
			}
		}	
	}
}
