// Stand-in for EasyTouch's MovingJoystick: what a joystick event carries (name, axis -1..1, the joystick).
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
    public EasyJoystick joystick;
}
