// Stand-in for NGUI's UIAtlas: a blank atlas that a sprite can point to (StealForm loads one from Resources).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
