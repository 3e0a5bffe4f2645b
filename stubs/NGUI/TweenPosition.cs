// Stand-in for NGUI's TweenPosition: moves transform.localPosition from `from` to `to`. With the project's
// IgnoreZ set, only x and y move and the object keeps its own z.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool IgnoreZ;

    // Begin<TweenPosition> starting at the object's present local position
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }

    protected override void Apply(float f)
    {
        Vector3 p = from + (to - from) * f;
        if (IgnoreZ) p.z = transform.localPosition.z;
        transform.localPosition = p;
    }
}
