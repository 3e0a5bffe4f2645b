/*
 * Fades three sign sprites in one after another in a repeating loop, started once a treasure flag
 * in Global.RoleMgr matches the Direction setting. Update picks the case each frame, ShowSign
 * starts the loop once, and Change advances one shared tick counter that drives every fade.
 */
using UnityEngine;

public class DoorSign : MonoBehaviour {
    /// <summary>
    /// False shows the sign once the final treasure is taken; true shows it until then, after which
    /// this object is switched off.
    /// </summary>
    public bool Direction;
    public SpriteRenderer[] sign;

    private bool isOnShow = false;
    private bool isDirect = false;
    private int count = 0;

    // Use this for initialization
    void Start() {
        // Needs at least three renderers in sign; they start fully transparent and inactive until
        // ShowSign runs.
        Color tempColor = sign[0].color;
        tempColor.a = 0;
        sign[0].color = tempColor;
        tempColor = sign[1].color;
        tempColor.a = 0;
        sign[1].color = tempColor;
        tempColor = sign[2].color;
        tempColor.a = 0;
        sign[2].color = tempColor;
        sign[0].gameObject.SetActive(false);
        sign[1].gameObject.SetActive(false);
        sign[2].gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        if (Global.RoleMgr.isGetFinalTreasure && !Direction) {
            ShowSign();
        }
        if (!Global.RoleMgr.isGetFinalTreasure && Direction) {
            isDirect = true;
            ShowSign();
        }
        // isDirect is only set on the true-Direction path, so only that sign stops its loop and
        // hides itself when the treasure is taken.
        if (isDirect && Global.RoleMgr.isGetFinalTreasure) {
            CancelInvoke("Change");
            isDirect = false;
            gameObject.SetActive(false);
        }
    }


    private void ShowSign() {
        // Update calls this every frame, so the guard keeps the loop from being restarted.
        if (isOnShow) {
            return;
        }
        isOnShow = true;
        sign[0].gameObject.SetActive(true);
        sign[1].gameObject.SetActive(true);
        sign[2].gameObject.SetActive(true);
        count = 0;
        Color tempColor = sign[0].color;
        tempColor.a = 0;
        sign[0].color = tempColor;
        tempColor = sign[1].color;
        tempColor.a = 0;
        sign[1].color = tempColor;
        tempColor = sign[2].color;
        tempColor.a = 0;
        sign[2].color = tempColor;
        // Calls Change every 0.08 seconds, so one full 35-tick cycle takes about 2.8 seconds.
        InvokeRepeating("Change", 0, 0.08f);
    }

    void Change() {
        // While paused, the tick is skipped without advancing count, so the fade resumes where it
        // stopped.
        if (Pause.isStop) {
            return;
        }
        count++;
        // Each sprite takes ten ticks of 0.1 alpha; for example count 15 sets sign[1] to alpha
        // 0.5.
        if (count <= 10) {
            Color tempColor = sign[0].color;
            tempColor.a = count * 0.1f;
            sign[0].color = tempColor;
        }
        else if (count <= 20) {
            Color tempColor = sign[1].color;
            tempColor.a = (count-10) * 0.1f;
            sign[1].color = tempColor;
        }
        else if (count <= 30) {
            Color tempColor = sign[2].color;
            tempColor.a = (count - 20) * 0.1f;
            sign[2].color = tempColor;
        }
        else if (count == 31) {
            Color tempColor = sign[0].color;
            tempColor.a = 0f;
            sign[0].color = tempColor;
            tempColor = sign[1].color;
            tempColor.a = 0f;
            sign[1].color = tempColor;
            tempColor = sign[2].color;
            tempColor.a = 0f;
            sign[2].color = tempColor;
        }
        else if (count == 35) {
            count = 0;
        }
    }
}
