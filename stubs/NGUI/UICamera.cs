// Stand-in for NGUI's UICamera: sits on the UI camera; currentCamera is that object's Camera.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static Camera current;

    // the Camera beside the first active UICamera
    public static Camera currentCamera
    {
        get
        {
            if (current == null)
            {
                UICamera ui = Object.FindObjectOfType<UICamera>();
                if (ui != null) current = ui.GetComponent<Camera>();
            }
            return current;
        }
    }
}
