/*
 * Shows the text object for the chosen level and requests an interstitial ad only while
 * StartFormMgr.limeiOnly is unset, then returns to the map or loads the level's first scene.
 */
using UnityEngine;

public class LevelInfoForm : MonoBehaviour {
    public GameObject[] Text;
	public void Init(){
        int idx = Global.CRole.LevelInfo[0].PlayingLevel;
        // Level 0 is treated as 1 so Text[idx - 1] stays in range.
        if (idx == 0)
            idx = 1;

        if (Text[idx - 1] == null)
        {
             return;
        }

				Text[idx-1].SetActive (true);
		for (int i = 0; i<Text.Length; i++) {
			if(i!=idx-1 && Text[i]!=null)
				Text[i].SetActive (false);
		}
        LimeiAd ad = Camera.main.GetComponent<LimeiAd>();
        if (ad != null && ad.enabled && !Global.StartFormMgr.limeiOnly)
        {
            Global.StartFormMgr.limeiOnly = true;
            ad.RequestInterstitial();
        }
	}

	void OnReturn()
	{
		Global.audioMgr.PlayAudio ("Close");
		Global.LevelFormMgr.OpenForm ();
		Global.LevelInfoFormMgr.CloseForm ();
	}
    
    void OnStart()
    {
        Global.LevelInfoFormMgr.CloseForm();
        // Level 12 loads scene "12-1", which LevelForm parses back to level 12.
        Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100f, 100f, 100f), true);
        Pause.isPause = false;
    }
}
