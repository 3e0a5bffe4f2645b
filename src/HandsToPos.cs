/*
 * Moves a hand sprite through the position waypoints at a steady 180 units per second, one segment
 * after another, driven by tween-finished callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandsToPos : MonoBehaviour
{
    public TweenPosition tp;
    /// <summary>
    /// Index of the current segment's starting waypoint. Init does not reset it.
    /// </summary>
    int pos = 0;
    [HideInInspector]
    public List<Vector3> position = new List<Vector3>();

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Needs at least two waypoints. The hand is placed on the last one, then the first tween
    /// starts from position[pos].
    /// </summary>
    public void Init()
    {
        Pause.isStop = false;
        this.gameObject.SetActive(true);
        tp.transform.localPosition = position[position.Count - 1];
        Tween();
    }

    void Tween()
    {
        // Duration is the 2D distance divided by 180. For example, 360 units takes 2 s, and two
        // equal points give 0 s.
        float time = Vector2.Distance(new Vector2(position[pos].x, position[pos].y), new Vector2(position[pos + 1].x, position[pos + 1].y)) / 180;
        tp = UITweener.Begin<TweenPosition>(tp.gameObject, time);
        tp.from = position[pos];
        tp.to = position[pos + 1];
        tp.duration = time;
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "Finish";
        tp.Play();

        // With three points the segments run 0→1 and then 1→2. After that pos goes back to 0, so
        // the next tween starts from the first point with no tween from the last.
        pos++;
        if (pos == position.Count - 1)
        {
            pos = 0;
        }
    }

    void Finish()
    {
        Tween();
    }

    public void CloseHands()
    {
        this.gameObject.SetActive(false);
        tp = UITweener.Begin<TweenPosition>(tp.gameObject, 1f);
        tp.enabled = false;
    }
}
