// Stand-in for NGUI's UISpriteAnimation: remembers its frame rate and sprite name prefix; no frames are played.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
}
