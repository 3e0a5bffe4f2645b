/*
 * Shows the elapsed play time as four digit sprites and advances it once a second, with a fast
 * run-up as a bonus. Start schedules UpdateNumber every second. It skips while the loading view is
 * shown, draws Global.RoleMgr.seconds and then increments it, so the display trails the stored
 * count by one. SetTime adds twenty seconds in 0.1 s steps through AddTime and hides the effect
 * after 1.5 s. Reset zeroes the count and all four digits.
 */
using UnityEngine;

// 计时器
public class Timer : MonoBehaviour
{

    void Start()
    {
        InvokeRepeating("UpdateNumber", 0, 1f);
    }

    // 计时数字
    public UISprite[] child;
    /// <summary>
    /// 多加时间 
    /// </summary>
    public GameObject effect;
    private int addCount = 0;
    public void UpdateNumber()
    {
        if (Global.SceneMgr.loadingForm.LoadingView.activeSelf)
        {
            return;
        }

        // The digits read as minutes and seconds, least significant first. For 754 s this gives 4,
        // 75 % 6 = 3, 12 % 10 = 2 and 1, so the display shows 12:34.
        child[0].spriteName = (Global.RoleMgr.seconds % 10) + string.Empty;
        child[1].spriteName = (Global.RoleMgr.seconds / 10 % 6) + string.Empty;
        child[2].spriteName = (Global.RoleMgr.seconds / (60) % 10) + string.Empty;
        child[3].spriteName = (Global.RoleMgr.seconds / (600) % 10) + string.Empty;

        Global.RoleMgr.seconds++;
    }

    public void Reset() 
    {
        Global.RoleMgr.seconds = 0;
        child[0].spriteName = "0";
        child[1].spriteName = "0";
        child[2].spriteName = "0";
        child[3].spriteName = "0";
    }

    // 计时器增加时间
    public void SetTime() 
    {
        addCount = 0;
        effect.SetActive(true);
        
        InvokeRepeating("AddTime", 0, 0.1f);
        Invoke("CloseEffect", 1.5f);

        // 音效 多加时间状态
        Global.audioMgr.PlayAudio("addtime");
    }

    void AddTime() 
    {
        addCount++;
        if (addCount >= 20)
        {
            CancelInvoke("AddTime");
        }
        Global.RoleMgr.seconds ++;

        child[0].spriteName = (Global.RoleMgr.seconds % 10) + string.Empty;
        child[1].spriteName = (Global.RoleMgr.seconds / 10 % 6) + string.Empty;
        child[2].spriteName = (Global.RoleMgr.seconds / (60) % 10) + string.Empty;
        child[3].spriteName = (Global.RoleMgr.seconds / (600) % 10) + string.Empty;
    }

    void CloseEffect() 
    {
        effect.SetActive(false);
    }


}
