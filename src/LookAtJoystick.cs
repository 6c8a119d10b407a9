/*
 * While the joystick is held, turns its angle into the player's LookAt and attacks every frame.
 */
using UnityEngine;

public class LookAtJoystick : MonoBehaviour
{
	public JoystickCircle joystick;

    void Start()
    {
    }

    void Update()
    {
        if (joystick.IsDown)
        {
            GameMap.Player.LookAt = -joystick.AngleZ + 90;
            GameMap.Player.attack (0, 0);
        }
    }

}
