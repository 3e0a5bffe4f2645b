// Stand-in for NGUI's UIAtlas: a blank atlas that a sprite can point to (StealForm loads one from Resources);
// it knows only the names of its sprites (set by the view), which a UISpriteAnimation plays.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public string[] sprites;
}
