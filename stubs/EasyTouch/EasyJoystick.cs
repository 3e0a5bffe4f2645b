// Stand-in for EasyTouch's EasyJoystick: a joystick component that remembers its settings, and the static
// joystick events. Nothing reads real touches: the host raises the events through the Raise* hooks below,
// which act only when an active, enabled EasyJoystick of that name exists (a hidden joystick cannot be touched).
// A touch is, in order: RaiseTouchStart, RaiseMoveStart, RaiseMove (each frame), RaiseMoveEnd, RaiseTouchUp.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public enum JoystickAnchor { None, LowerLeft }

    public delegate void JoystickHandler(MovingJoystick move);

    public static event JoystickHandler On_JoystickTouchStart;
    public static event JoystickHandler On_JoystickMoveStart;
    public static event JoystickHandler On_JoystickMove;
    public static event JoystickHandler On_JoystickMoveEnd;
    public static event JoystickHandler On_JoystickTouchUp;

    // the name the events carry; empty means the object's name
    public string joystickName;
    public Texture areaTexture;
    public JoystickAnchor JoyAnchor = JoystickAnchor.LowerLeft;
    public Vector2 JoystickPositionOffset;
    public float ZoneRadius = 100f;
    public float TouchSize = 100f;

    public static bool RaiseTouchStart(string joystickName) { return Raise(On_JoystickTouchStart, joystickName, Vector2.zero); }

    public static bool RaiseMoveStart(string joystickName, Vector2 axis) { return Raise(On_JoystickMoveStart, joystickName, axis); }

    public static bool RaiseMove(string joystickName, Vector2 axis) { return Raise(On_JoystickMove, joystickName, axis); }

    public static bool RaiseMoveEnd(string joystickName) { return Raise(On_JoystickMoveEnd, joystickName, Vector2.zero); }

    public static bool RaiseTouchUp(string joystickName) { return Raise(On_JoystickTouchUp, joystickName, Vector2.zero); }

    // false when no such joystick is showing
    static bool Raise(JoystickHandler handler, string joystickName, Vector2 axis)
    {
        EasyJoystick stick = null;
        foreach (EasyJoystick j in Object.FindObjectsOfType<EasyJoystick>())
        {
            string n = string.IsNullOrEmpty(j.joystickName) ? j.name : j.joystickName;
            if (n == joystickName && j.enabled && j.gameObject.activeInHierarchy) { stick = j; break; }
        }
        if (stick == null) return false;
        if (handler != null)
        {
            MovingJoystick move = new MovingJoystick();
            move.joystickName = joystickName;
            move.joystickAxis = axis;
            move.joystick = stick;
            handler(move);
        }
        return true;
    }
}
