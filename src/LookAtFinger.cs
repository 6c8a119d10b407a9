/*
 * Each frame while the game is not paused, aims the player's weapon at the first touch that is not
 * on a joystick button. It converts the weapon position to screen space, takes the angle to the
 * touch with Atan2, stores it in degrees as the player's LookAt, and attacks. With no such touch,
 * nothing happens.
 */
using UnityEngine;

public class LookAtFinger : MonoBehaviour
{
	void
		Start()
    {
	}

	void
		Update()
    {
        if (GameMap.IsPause)
        {
            return;
        }
		bool finger = false;
		Vector3 handPos = GameMap.Player.WeaponTranfrom.position;
		Vector3 angle = Vector3.zero;
		Vector3 handPosInScreen = Vector3.zero;

		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);

            if (Joystick.IsCollidingButton(touch.position))
            {
                continue;
            }
            
			handPosInScreen = Camera.main.WorldToScreenPoint(handPos);
			angle = new Vector3(touch.position.x, touch.position.y, 0) - handPosInScreen;
            finger = true;
			break;
		}
		if (finger)
		{
			Vector3 rotation = new Vector3(0f, 0f, Mathf.Atan2(angle.y, angle.x) * Mathf.Rad2Deg);
			GameMap.Player.LookAt = rotation.z;
			GameMap.Player.attack(handPosInScreen.x, handPosInScreen.y);
		}
	}
}
