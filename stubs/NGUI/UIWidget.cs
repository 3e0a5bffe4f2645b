// Stand-in for NGUI's UIWidget: the base of the widgets; holds colour, alpha and size. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    // alpha is the colour's alpha (GuideForm01 sets it, TweenAlpha moves it)
    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    // keeps the size as it is: there are no pixels here
    public virtual void MakePixelPerfect() { }
}
