/*
 * Fireball explosion effect; it adds nothing to what EffectPool provides.
 */
using UnityEngine;

public class FireBallExplosion : EffectPool {
	 
}
