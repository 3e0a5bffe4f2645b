/*
 * Settings panel. Init restores the saved volumes, pauses the game, picks a black or grey
 * background and shows the current touch-control mode; the handlers apply and save changes. The
 * fix sprite name is also the mode state: fix_btn_2 means fixed control is selected and fix_btn_1
 * means moving control, and OnMove and OnFix read it to decide whether anything changes.
 */
using UnityEngine;

public class OptionForm : MonoBehaviour
{
    public UISlider musicSlider;
    public UISlider soundSlider;
    public UISprite musicSprite;
    public UISprite soundSprite;
    public UITexture blackBg;
    public UISprite greyBg;
    public UISprite fix;
    public UISprite move;

    public void Init (bool isBlack)
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so on the first open both sliders
        // start at zero.
        musicSlider.value = PlayerPrefs.GetFloat("music");
        soundSlider.value = PlayerPrefs.GetFloat("sound");
        // Pause watches this flag and sets Time.timeScale to 0 on its next Update; OnReturn clears
        // the flag.
        Pause.isPause = true;
        // Calling the handlers pushes the loaded values to the audio manager and writes them back,
        // the same path that a slider change takes.
        OnChangeMusicVolume();
        OnChangeSoundVolume();
        if(isBlack)
        {
            blackBg.gameObject.SetActive(true);
            greyBg.gameObject.SetActive(false);
        }
        else
        {
            blackBg.gameObject.SetActive(false);
            greyBg.gameObject.SetActive(true);
        }
        if(Global.EasyTouchFormMgr.isEasyTouchMove == false)
        {
            fix.spriteName = "fix_btn_2";
            move.spriteName = "move_btn_1";
        }
        else
        {
            fix.spriteName = "fix_btn_1";
            move.spriteName = "move_btn_2";
        }
        if(Global.StealMgr.stealForm != null)
        {
            Global.StealMgr.CloseForm();
        }
    }

    public void OnChangeMusicVolume()
    {
        Global.audioMgr.SetMusic(musicSlider.value);
        PlayerPrefs.SetFloat("music",musicSlider.value);
    }

    public void OnChangeSoundVolume()
    {
        Global.audioMgr.SetSoundEffect(soundSlider.value);
        PlayerPrefs.SetFloat("sound",soundSlider.value);
    }

    public void OnReturn()
    {
        Global.audioMgr.PlayAudio("Close",true,false);
        Global.OptionFormMgr.CloseForm(Global.OptionFormMgr.isBlack);
        Pause.isPause = false;
    }

    public void OnMove()
    {
        // Move is already selected, so only the unavailable-button sound plays.
        if(fix.spriteName == "fix_btn_1")
        {
            Global.audioMgr.PlayAudio("nocanusebtn",true,false);
        }
        else
        {
            fix.spriteName = "fix_btn_1";
            move.spriteName = "move_btn_2";
            Global.audioMgr.PlayAudio("btn",true,false);
            // The sprites always switch, but the touch manager changes mode only when
            // Global.RoleMgr.roleControl tests true; otherwise the next Init shows the manager's
            // unchanged mode again.
            if(Global.RoleMgr.roleControl)
            {
                Global.EasyTouchFormMgr.IsEasyTouchMove(true);
            }
        }
    }

    public void OnFix()
    {
        if(fix.spriteName == "fix_btn_2")
        {
            Global.audioMgr.PlayAudio("nocanusebtn",true,false);
        }
        else
        {
            fix.spriteName = "fix_btn_2";
            move.spriteName = "move_btn_1";
            Global.audioMgr.PlayAudio("btn",true,false);
            if(Global.RoleMgr.roleControl)
            {
                Global.EasyTouchFormMgr.IsEasyTouchMove(false);
            }
        }
    }
}
