/*
 * An arrow that can pass through monsters. Each physics step moves and turns it, and a short
 * backward ray finds hits. Each new monster it hits takes damage, then a chance from the W_SLENDER
 * "piercing attack" value decides whether the arrow goes on or is released. Damage falls with
 * every monster pierced. The arrow is also released once it has flown a second and is more than 50
 * pixels off screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Piercing Arrow.
/// </summary>
public class PiercingArrow : Arrow {

    /// <summary>
    /// Monsters already pierced by this arrow, so the frames spent passing through one do not hit
    /// it again. StartPoolItem clears the list.
    /// </summary>
    private List<Monster> piercingList = new List<Monster> ();
    private int piercingCount = 0;

    public override void StartPoolItem ()
    {
        base.StartPoolItem ();
        Status = PlayerData.Archer.getWeapon (Item.Weapon.W_SLENDER);
        piercingList.Clear ();
        piercingCount = 0;
    }

    protected override void onDamage(Monster monster, Collider2D collider) {
        // The damage factor is 1 - 0.15 × piercingCount, kept within 0 to 1: the first target
        // takes full damage, the third takes 0.7, and the eighth and later take nothing.
        monster.damaged (collider, Damage * Mathf.Clamp01(1f - (piercingCount / 10f) * 1.5f), PlayerData.Archer.NockBack);
    }

    void FixedUpdate() {
        if(moving) {
            if(GameMap.IsPause) {
                return;
            }
            time += Time.fixedDeltaTime;
            
            // Gravity is reduced by ignoreGravityValue. A value of 1 gives straight flight.
            velocity += gravity * (1 - ignoreGravityValue) * Time.fixedDeltaTime;
            velocity -= velocity * Mathf.Pow(drag, (time + Time.deltaTime) /time);

            Vector3 diff = velocity * Time.deltaTime;
            transform.LookAt(transform.position + diff);
            transform.position += diff;
            // LookAt yields a 3D pitch. This line turns that pitch into a z rotation and faces the
            // arrow left or right through flipHorizen.
            transform.localEulerAngles = new Vector3(0, (flipHorizen) ? 180 : 0, -transform.localEulerAngles.x);
            
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.right, 0.2f, 19456);
            
            if(hit.collider != null) {
                Monster monster = hit.collider.transform.parent.GetComponent<Monster>();

                // A hit with no Monster still rolls the chance, so it can stop the arrow or raise
                // piercingCount.
                if(!IsPiercingList(monster)) {
                    if(monster != null) {
                        onDamage(monster, hit.collider);
                    }

                    float piercingChance = Status.getSkillValue("piercing attack");

                    // With a chance of 0.3, the arrow pierces when the roll is at most 0.3. Any
                    // other roll stops and releases it.
                    if(piercingChance >= MathUtil.random(0f, 1f)) {
                        piercingList.Add(monster);
                        piercingCount ++;
                    } else {
                        velocity = new Vector3(velocity.x, 0, 0);
                        moving = false;
                        ObjectPool.Release(gameObject);
                        return;
                    }
                }
            }

            screenOutTime += Time.deltaTime;
            // The off-screen check starts only after one second of flight, with a 50-pixel margin
            // on each side.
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

    /// <summary>
    /// This is a linear search by reference. A null monster never counts as already pierced.
    /// </summary>
    private bool IsPiercingList (Monster monster) {
        if(monster == null) {
            return false;
        }
        for(int i = 0; i < piercingList.Count; i ++) {
            if(piercingList[i] == monster) {
                return true;
            }
        }
        return false;
    }
}
