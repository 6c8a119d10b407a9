/*
 * A semicircle joystick that converts the base joystick's AngleZ into the angle the player's
 * weapon ray uses. When that ray misses, it sweeps a wide box from the gun's muzzle and re-aims at
 * whatever the box hits. Re-aiming overwrites AngleZ and firstAngleZ. It also stores in
 * revisionPos the world offset from the knob to a point 2.5 units along the new direction. All of
 * this happens each frame while isFirstDown is set.
 */
using UnityEngine;

public class JoystickCircleSemi : JoystickCircle {
    void Start() {}
    // update every frame
    protected override void Update() {
        base.Update ();
        if(isFirstDown) {
            float angleZ = AngleZ;

            // For AngleZ in [-80, 90) the result is 91 - AngleZ, so 30 becomes 61. Any other angle
            // becomes -AngleZ - 271, so 120 becomes -391.
            if(-80 <= angleZ && angleZ < 90) {
                angleZ -= 1;
                angleZ += 90; 
                angleZ = (angleZ * -1) + 180;
            } else {
                angleZ = (-angleZ) - 180 - 1;
                angleZ -= 90;
            }

            
            Player player = GameMap.Player;
            GameObject hitMonster = player.Weapon.shotRayCast(angleZ);

            if(hitMonster == null) {
                // This step requires the player's weapon to be a Gun, or the cast throws. The box
                // is 20 by 1.1 and is cast 100 units along the converted direction.
                Vector3 pos = ((Gun)player.Weapon).point.transform.position;
                RaycastHit2D hit = Physics2D.BoxCast(pos, new Vector2(20f, 1.1f), AngleZ, MathUtil.angleToPosition(angleZ, 100f), 100f, 1025);
                
                if(hit.collider != null) {
                    // AngleZ is re-derived from the weapon parent toward the hit point and then
                    // converted again by the same mapping as above.
                    angleZ = MathUtil.toAngle(player.weaponParent.transform.position, hit.point);
                    AngleZ = angleZ;
                    
                    firstAngleZ = AngleZ;
                    if(-80 <= angleZ && angleZ < 90) {
                        angleZ -= 1;
                        angleZ += 90; 
                        angleZ = (angleZ * -1) + 180;
                    } else {
                        angleZ = (-angleZ) - 180 - 1;
                        angleZ -= 90;
                    }
                    
                    
                    Vector2 revision = MathUtil.angleToPosition(angleZ, 2.5f);
                    
                    // The knob is briefly moved to the revised local point to read its world
                    // position and then put back. revisionPos is the difference between the two
                    // world positions.
                    Vector3 firstPos = new Vector3(joystick.transform.localPosition.x, joystick.transform.localPosition.y, joystick.transform.localPosition.z);
                    joystick.transform.localPosition = revision;

                    Vector2 position = new Vector2(joystick.transform.position.x, joystick.transform.position.y);
                    joystick.transform.localPosition = firstPos;

                    revisionPos = position - new Vector2(joystick.transform.position.x, joystick.transform.position.y);
                }
            }
        }
    }
}
