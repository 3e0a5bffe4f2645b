// Stand-in for EasyTouch's Gesture: what a pinch event carries (deltaPinch, the change of finger distance in pixels).
public class Gesture
{
    public float deltaPinch;
}
