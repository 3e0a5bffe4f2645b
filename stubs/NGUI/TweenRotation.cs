// Stand-in for NGUI's TweenRotation: turns transform.localRotation through the Euler angles from `from` to
// `to` (angle by angle, so 0 to 360 is a whole turn).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float f)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * f);
    }
}
