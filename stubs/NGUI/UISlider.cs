// Stand-in for NGUI's UISlider: remembers its value (0..1). The view or the start calls the form's handler.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value = 1f;
}
