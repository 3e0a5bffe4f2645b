// Stand-in for NGUI's UITweener: the base of the tweens. Each frame (Update) it moves its factor from 0 to 1
// (or back) over `duration` seconds of game time (real time when ignoreTimeScale), eases it by `method` and
// hands it to the tween (Apply). A tween that reaches its end disables itself and then sends
// `callWhenFinished` to `eventReceiver`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float factor;
    bool forward = true;

    // Gets or adds T on go and starts it afresh forward: factor 0, the given duration, enabled. The finish message
    // is cleared: callers set from/to and the message after Begin, and where a handler begins the tween again
    // without naming a message (TipsForm.TweenSize3, MainForm.AddTimeToScale2/AddTimeToPos) the run must end there.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.factor = 0f;
        tween.forward = true;
        tween.callWhenFinished = null;
        tween.enabled = true;
        return tween;
    }

    public void Play() { Play(true); }

    // runs on from the current point towards the end (forward) or the start
    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    protected void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float step = duration > 0f ? dt / duration : 1f;
        factor += forward ? step : -step;

        bool finished = false;
        if (factor >= 1f) { factor = 1f; finished = forward; }
        if (factor <= 0f) { factor = 0f; finished = !forward; }

        Apply(Ease(factor));

        if (finished)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished);
        }
    }

    float Ease(float f)
    {
        switch (method)
        {
            // These are polynomial curves. NGUI's own EaseIn, EaseOut and EaseInOut follow sine
            // curves, so midway values differ here, though both ends match.
            case Method.EaseIn: return f * f;
            case Method.EaseOut: return 1f - (1f - f) * (1f - f);
            case Method.EaseInOut: return f * f * (3f - 2f * f);
            case Method.BounceIn: return 1f - Bounce(1f - f);
            case Method.BounceOut: return Bounce(f);
            default: return f;
        }
    }

    // a ball dropped from 1 that bounces three times and comes to rest at 1
    static float Bounce(float f)
    {
        if (f < 1f / 2.75f) return 7.5625f * f * f;
        if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
        if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
        f -= 2.625f / 2.75f;
        return 7.5625f * f * f + 0.984375f;
    }

    // puts the target where the eased factor says (0 = from, 1 = to)
    protected abstract void Apply(float f);
}
