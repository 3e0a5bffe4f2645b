/*
 * Pause panel component. Init prepares the panel once it has loaded. The three handlers resume
 * play, restart the current level or leave to the level list, and each clears Pause.isPause and
 * closes the panel through Global.PauseFormMgr.
 */
using UnityEngine;

public class PauseForm : MonoBehaviour
{
  
    GameObject hideObject;
    int hideCount = 10000;

    public void Init()
    {
        Global.EasyTouchFormMgr.CloseNewjoystick();
        ChangeHideObj(Global.CRole.HideGoodsInLevel);
        // An interstitial is requested only when the ad component is present on the main camera
        // and enabled.
        LimeiAd limei = Camera.main.GetComponent<LimeiAd>();
        if (limei != null && limei.enabled)
        {
            limei.RequestInterstitial();
        }
    }

    void OnContinue()
    {
        Global.EasyTouchFormMgr.OpenForm(false);
        Pause.isPause = false;
        Global.PauseFormMgr.CloseForm();

        Global.audioMgr.PlayAudio("btn", true);
    }

    void OnReStart()
    {
        Pause.isPause = false;
        // Restart always loads the first stage of the level being played, so a PlayingLevel of 3
        // gives the scene name "3-1".
        string nums = Global.CRole.LevelInfo[0].PlayingLevel + "-1";
        Global.SceneMgr.SceneInit(nums, new Vector3(100f, 100f, 100f),true);
        Global.PauseFormMgr.CloseForm();

        Global.audioMgr.PlayAudio("btn", true);
    }
    void OnReTurn()
    {
        Global.PauseFormMgr.CloseForm();
        Global.MainFormMgr.CloseForm();
        Global.LevelFormMgr.OpenForm();
        Global.EasyTouchFormMgr.CloseForm();

        Global.audioMgr.PlayAudio("btn", true);

        Global.SceneMgr.DestroyScence();
        Pause.isPause = false;
    }

    /// <summary>
    /// 0不显示1显示
    /// </summary>
    /// <param name="num"></param>
    public void ChangeHideObj(int[] num)
    {
        ;
    }
}
