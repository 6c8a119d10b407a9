/*
 * An arrow that stops at the first thing its backward ray hits. If that thing has a Monster, the
 * monster takes damage and gets a poison effect it doesn't already have. The arrow then leaves a
 * PoisonCloud at its position, with the W_VIPER "poison" and "poison time" values, and returns to
 * the pool. Missed arrows are released after a second of flight once they are 50 pixels off
 * screen.
 */
using UnityEngine;

//Poison Arrow
/// <summary>
/// Poison Arrow.
/// </summary>
public class PoisonArrow : Arrow {
    //Initialize
    public override void StartPoolItem ()
    {
        base.StartPoolItem ();
        Status = PlayerData.Archer.getWeapon (Item.Weapon.W_VIPER); ;
    }
    //do every frame
    void FixedUpdate() {
        if(moving) {
            if(GameMap.IsPause) {
                return;
            }
            time += Time.fixedDeltaTime;
            
            // Flight follows the same rules as the other arrows: gravity scaled by
            // ignoreGravityValue, the nose turned along the step, and the pitch turned into a z
            // rotation.
            velocity += gravity * (1 - ignoreGravityValue) * Time.fixedDeltaTime;
            velocity -= velocity * Mathf.Pow(drag, (time + Time.deltaTime) /time);
            
            Vector3 diff = velocity * Time.deltaTime;
            transform.LookAt(transform.position + diff);
            transform.position += diff;
            transform.localEulerAngles = new Vector3(0, (flipHorizen) ? 180 : 0, -transform.localEulerAngles.x);
            
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.right, 0.2f, 19456);
            
            // Any collider under the mask ends the flight, whether or not it belongs to a Monster.
            if(hit.collider != null) {
                Monster monster = hit.collider.transform.parent.GetComponent<Monster>();
                if(monster != null) {
                    onDamage(monster, hit.collider);
                }

                GameObject poison = ObjectPool.Obtain("PoisonCloud");
                // Parenting to the arrow, zeroing the offset and unparenting puts the cloud at the
                // arrow's world position.
                poison.transform.parent = transform;
                poison.transform.localPosition = Vector3.zero;
                poison.transform.parent = null;
                poison.GetComponent<PoisonCloud>().Damage = Status.getSkillValue("poison");
                poison.GetComponent<PoisonCloud>().PoisonTime = Status.getSkillValue("poison time");

                // Clearing moving stops any further flight steps before the arrow goes back to the
                // pool.
                velocity = new Vector3(velocity.x, 0, 0);
                moving = false;
                ObjectPool.Release(gameObject);
                return;
            }
            
            screenOutTime += Time.deltaTime;
            if(screenOutTime >= 1) {
                bool isRelease = false;
                Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
                if(screenPos.x < -50) {
                    isRelease = true;
                } else if(screenPos.x > Screen.width + 50) {
                    isRelease = true;
                } else if(screenPos.y < -50) {
                    isRelease = true;
                } else if(screenPos.y > Screen.height + 50) {
                    isRelease = true;
                }
                
                if(isRelease) {
                    ObjectPool.Release(gameObject);
                }
            }
        }
    }
    //Give Poison Nerf
    protected override void onDamage(Monster monster, Collider2D collider) {
        monster.damaged(collider, Damage, PlayerData.Archer.NockBack);

        // A monster that already carries a PoisonNerf keeps it unchanged, so its remaining time is
        // not refreshed here.
        if(monster != null && monster.GetComponent<PoisonNerf> () == null) {
            PoisonNerf poison = monster.gameObject.AddComponent<PoisonNerf> ();
            poison.init ();
            poison.setTime (Status.getSkillValue ("poison time"));
            // The per-tick value is the poison value times TICK: for poison 8 and TICK 0.25, each
            // tick gets 2.
            poison.setValue (Status.getSkillValue("poison") * PoisonCloud.TICK);
            poison.setTick (PoisonCloud.TICK);
        }
    }
}
