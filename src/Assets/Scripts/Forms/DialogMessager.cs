using UnityEngine;

public class DialogMessager : MonoBehaviour
{
    public Dialog target;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the press-down goes on to the dialog; the release is ignored.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            target.SendMessage("M_OnPressDown");
        }
    }
}
