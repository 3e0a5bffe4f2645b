// Stand-in for NGUI's TweenScale: changes transform.localScale from `from` to `to`.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float f)
    {
        transform.localScale = from + (to - from) * f;
    }
}
