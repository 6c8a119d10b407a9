/*
 * Gunner player that fires the equipped weapon and plays a recoil animation. attack shoots, shakes
 * camera and background, picks a recoil sign from aim and facing, then restarts the shotRevound
 * coroutine, which kicks the upper body and arms over five frames and then snaps them back.
 */
using UnityEngine;
using System.Collections;

public class PlayerGunner : Player {
	
	
	public PlayerGunner() {
		
	}
	
	
	public override void attack(float x, float y) {

		if( weapon.IsAttackable && HP > 0 ) {
			
			float shotCount = weapon.shot(x, y);
			
			SmoothFollow2D.Shake();
			
			BackgroundShake.Play();
			
			// Sign is +1 when aim and body facing agree, else -1.
			int dir = 0 <= weapon.getLookAtDir(0).x ? 1 : -1;
			
			if (dir == 1) {
				dir *= transform.localEulerAngles.y == 0 ? +1 : -1;
			} else if (transform.localEulerAngles.y != 0 && dir == -1) {
				dir = 1;
			}
			
			if( originAngleZ == 0 )
				StopCoroutine( revound );
			
			revound = shotRevound( dir, shotCount );
			StartCoroutine( revound );
		}
	}
	
	IEnumerator revound;
	
	/// <summary>
	/// Offsets grow each frame; on the fifth, the arm turns 20 * strength degrees past its start.
	/// The z angle captured at entry is what the final reset returns to.
	/// </summary>
	IEnumerator shotRevound( int dir, float strength ) {
		
		float originAngleZ = armsChildObject.transform.localEulerAngles.z;
		
		for( int i = 0; i < 5; ++i ) {
			
			yield return null;
			topMoveObject.transform.localPosition = new Vector3( -(i+1) * 0.02f * dir * strength, (i+1)*0.02f * dir * strength, 0 );
			topMoveObject.transform.localEulerAngles = new Vector3( 0, 0, (i+1) * 3 * dir * strength );
			
			armsObject.transform.localPosition = new Vector3( -(i+1) * 0.037f * dir * strength, 0, 0 );
			armsChildObject.transform.localEulerAngles = new Vector3( 0, armsChildObject.transform.localEulerAngles.y, originAngleZ + (i+1)*4 * strength * dir );
		}
		
		yield return null;
		
		topMoveObject.transform.localPosition = Vector3.zero;
		topMoveObject.transform.localEulerAngles = Vector3.zero;
		
		armsObject.transform.localPosition = Vector3.zero;
		armsChildObject.transform.localEulerAngles = new Vector3(
			
			armsChildObject.transform.localEulerAngles.x, armsChildObject.transform.localEulerAngles.y, originAngleZ );
		
	}
	
}
