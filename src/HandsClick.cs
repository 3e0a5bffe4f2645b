/*
 * Animates a tap hint in one of two modes picked by Init. The hand mode shrinks and grows a scale
 * tween, and the arrow mode bobs a position tween up and down. Each mode keeps going by chaining
 * tween-finished callbacks back into itself, and Close hides everything and disables both tweens.
 */
using UnityEngine;

public class HandsClick : MonoBehaviour
{
    public TweenScale tweenScale;
    public TweenPosition tweenPos;
    /// <summary>
    /// Holds the arrow's low and high end points. It is filled only in arrow mode.
    /// </summary>
    Vector3[] vecPos = new Vector3[2];

	// Use this for initialization
	void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Only the chosen mode's object is active. The arrow end points sit 22 and 42 units above its
    /// current local position, so an arrow at y 100 bobs between 122 and 142. Because they are
    /// taken from wherever the arrow is at the time, calling Init mid-tween shifts them.
    /// </summary>
    public void Init(bool isHand = true)
    {
        this.gameObject.SetActive(true);
        tweenScale.gameObject.SetActive(isHand);
        tweenPos.gameObject.SetActive(!isHand);

        if (!isHand)
        {
            vecPos[0] = tweenPos.transform.localPosition + new Vector3(0, 22, 0);
            vecPos[1] = tweenPos.transform.localPosition + new Vector3(0, 42, 0);
            SignPos();
        }
        else
        {
            HandScale();
        }
    }

    /// <summary>
    /// The hand eases in from scale 1 to 0.8 over 0.6 s, HandOver eases back out over 0.6 s, and
    /// HandOverRe waits 0.2 s. One pulse therefore takes 1.4 s.
    /// </summary>
    void HandScale()
    {
        
        tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject, 0.6f);
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "HandOver";
        tweenScale.method = UITweener.Method.EaseIn;  
        tweenScale.from = new Vector3(1, 1, 1);
        tweenScale.to = new Vector3(0.8f, 0.8f, 1f);
        tweenScale.Play();
    }

    void HandOver()
    {
        tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject, 0.6f);
        tweenScale.eventReceiver = gameObject;
        tweenScale.callWhenFinished = "HandOverRe";
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.from = new Vector3(0.8f, 0.8f, 1f);
        tweenScale.to = new Vector3(1, 1, 1);
        tweenScale.Play();
    }

    void HandOverRe()
    {
        Invoke("HandScale", 0.2f);
    }

    /// <summary>
    /// The object is hidden first. Begin is used to reach each tween component, and disabling that
    /// component stops its callback chain.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
        tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject, 0.6f);
        tweenScale.enabled = false;
        tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject, 0.7f);
        tweenPos.enabled = false;
    }

    /// <summary>
    /// Has no Play call and relies on Begin to start the tween. Each 0.7 s leg ends by calling the
    /// other leg's method, so it moves high to low, then low to high.
    /// </summary>
    void SignPos()
    {
        tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject, 0.7f);
        tweenPos.from = vecPos[1];
        tweenPos.to = vecPos[0];
        tweenPos.callWhenFinished = "JianTou02";
        tweenPos.eventReceiver = gameObject;
        tweenPos.method = UITweener.Method.EaseInOut;
        tweenPos.duration = 0.7f;
    }

    void JianTou02()
    {
        tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject, 0.7f);
        tweenPos.from = vecPos[0];
        tweenPos.to = vecPos[1];
        tweenPos.callWhenFinished = "SignPos";
        tweenPos.eventReceiver = gameObject;
        tweenPos.method = UITweener.Method.EaseInOut;
        tweenPos.duration = 0.7f;
    }
}
