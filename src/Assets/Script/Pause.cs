/*
 * Turns the static isPause flag into Time.timeScale changes, writing 0 or 1 only when the flag
 * flips, so timeScale is not rewritten every frame. An active Pause instance is needed for the
 * flag to have any effect.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    public static bool isPause = false;
    private bool pauseState;
    public static bool isStop;

    void Update ()
    {
        if(isPause && !pauseState)
        {
            Time.timeScale = 0.0f;
            pauseState = true;
        }
        else if(!isPause && pauseState)
        {
            Time.timeScale = 1.0f;
            pauseState = false;
        }
    }
}
