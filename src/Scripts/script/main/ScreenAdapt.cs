/*
 * Adapts a UI object once to the screen's aspect ratio, with 800x480 as the reference. DengbiScale
 * stretches only x by the width ratio. At 5:3 or wider nothing else changes. On narrower screens a
 * SingleObject is moved toward the camera centre in proportion to its distance, and a WholeForm is
 * scaled uniformly. isAdapt stops a second Start call from applying the change twice.
 */
using UnityEngine;

public class ScreenAdapt : MonoBehaviour
{
    public enum AdaptType
    {
        SingleObject = 1,
        DengbiScale,
        WholeForm

    }
    private bool isAdapt = false;
    public AdaptType type = AdaptType.SingleObject;
    private float screen_width;
    private float screen_height;
    public void Start()
    {
        if (isAdapt)
        {
            return;
        }
        isAdapt = true;
        screen_width = Screen.width;
        screen_height = Screen.height;
        if (type == AdaptType.DengbiScale)
        {
            // Actual width divided by the width an 800:480 screen of the same height would have.
            // For 1024x768 this is 1024 / 1280 = 0.8.
            float s = (screen_width) / (screen_height / 480 * 800);
            transform.localScale = new Vector3(transform.localScale.x * s, transform.localScale.y, transform.localScale.z);
            return;
        }
        else if (screen_width / screen_height >= 5f / 3)
        {
              
        }
        else
        {
            if (type == AdaptType.SingleObject)
            {
                float camX = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0)).x;
                float xdis = Vector2.Distance(new Vector2(transform.position.x, 0), new Vector2(camX, 0));
                // The distance from centre is normalised by half the reference width, then
                // multiplied by half the actual width in 480-high units. On a 4:3 screen width is
                // 640, so an object 400 out ends up 320 from centre.
                float per = xdis / 400;
                float width = (screen_width / screen_height) * 480;
                float dis = (width) / 2 * per;
                    if (camX > transform.position.x)
                        transform.position = new Vector3(camX - dis, transform.position.y, transform.position.z);
                    else
                        transform.position = new Vector3(camX + dis, transform.position.y, transform.position.z);
            }
            else if (type == AdaptType.WholeForm)
            {
                float s = ((screen_width) / (screen_height / 480 * 800));
                transform.localScale *= s;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
