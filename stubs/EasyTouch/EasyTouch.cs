// Stand-in for EasyTouch's EasyTouch: the static pinch events. The host raises them with RaisePinchIn/RaisePinchOut.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void PinchHandler(Gesture gesture);

    public static event PinchHandler On_PinchIn;
    public static event PinchHandler On_PinchOut;

    public static void RaisePinchIn(float deltaPinch) { Raise(On_PinchIn, deltaPinch); }

    public static void RaisePinchOut(float deltaPinch) { Raise(On_PinchOut, deltaPinch); }

    static void Raise(PinchHandler handler, float deltaPinch)
    {
        if (handler == null) return;
        Gesture gesture = new Gesture();
        gesture.deltaPinch = deltaPinch;
        handler(gesture);
    }
}
