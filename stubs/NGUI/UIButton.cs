// Stand-in for NGUI's UIButton: a marker on a clickable object; the start delivers its clicks as messages.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
