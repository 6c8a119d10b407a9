/*
 * A pooled poison area. StartPoolItem starts a coroutine that waits one frame and then, every TICK
 * seconds, finds colliders within radius under its layer mask. Each one that resolves to a Monster
 * gets a new PoisonNerf or has its existing poison time reset. Damage and PoisonTime are stored in
 * encoded form through SimpleEnc.
 */
using UnityEngine;
using System.Collections;

public class PoisonCloud : EffectPool {

    public float radius;

    public float damage = SimpleEnc.encUFloat(0f);

    public float Damage {
        get{return SimpleEnc.decUFloat(damage);}
        set{damage = SimpleEnc.encUFloat(value);}
    }

    public float encTime = SimpleEnc.encUFloat(0f);

    public float PoisonTime {
        get{return SimpleEnc.decUFloat(encTime);}
        set{encTime = SimpleEnc.encUFloat(value);}
    }


    /// <summary>
    /// TICK sets both the scan interval here and the per-tick scaling used by PoisonArrow.
    /// </summary>
    public static float TICK = 0.25f;

    public override void AwakePoolItem() {
        base.AwakePoolItem ();
    }

    public override void StartPoolItem() {
        StopCoroutine (boom());
        StartCoroutine (boom());
    }

    IEnumerator boom() {
        yield return null;
        while(true) {
            // The loop has no exit of its own and keeps scanning while the coroutine runs.
            yield return new WaitForSeconds(TICK);

            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, Vector2.zero, radius, 1024);
            for(int i = 0; i < hits.Length; i ++) {
                // The Monster is looked for first on the hit collider's parent and then on the
                // collider's own object.
                Monster monster = hits[i].transform.parent.GetComponent<Monster>();
                if(monster == null) {
                    monster = hits[i].transform.GetComponent<Monster>();
                }

                if(monster != null) {
                    PoisonNerf poison = monster.GetComponent<PoisonNerf>();
                    if(poison == null) {
                        poison = monster.gameObject.AddComponent<PoisonNerf>();
                        poison.init();
                        poison.setTime(PoisonTime);
                        // For a Damage of 10 and a TICK of 0.25, each tick is set to 2.5.
                        poison.setValue(Damage * TICK);
                        poison.setTick(TICK);
                    } else {
                        // poison reactivate
                        poison.setTime(PoisonTime);
                    }
                }
            }
        }
    }
}
