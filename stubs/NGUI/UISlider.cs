// Stand-in for NGUI's UISlider: remembers its value (0..1); a change is sent as `functionName` to `eventReceiver`
// (the handler that the prefab wires to the slider, set by the view).
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName;
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            bool changed = mValue != value;
            mValue = value;
            if (changed && eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
