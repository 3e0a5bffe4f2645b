/*
 * Opens and closes the level-complete panel and updates saved progress when a level is won.
 * OpenForm requests the panel with WinFormCallBack as its load callback, which finds the WinForm
 * component and calls Init. OpenForm also raises MaxLevelPass and, the first time a level is
 * passed, adds the live NPC count into a packed progress string in PlayerPrefs.
 */
using UnityEngine;

public class WinFormManager  {
    /// <summary>
    /// Bound in the load callback and cleared in CloseForm, so a later OpenForm binds it again.
    /// </summary>
    private WinForm wf;

    public void OpenForm()
	{

        DownLoadCallback cb = new DownLoadCallback(WinFormCallBack);
        Global.UIMgr.OpenPanelView("WinForm", cb, false);
        //每次通过计分板获得数据

        //当他赢了，第一时间调用计分函数后，开始计分
        if (PlayerPrefs.HasKey("MaxLevelPass"))
        {
            string CashNowLevelStrint = Global.SceneMgr.SceneNameNow;
            int index = CashNowLevelStrint.IndexOf("-");
            // The level is the text before '-', so "12-1" gives 12; a name without '-' makes
            // IndexOf return -1 and Substring throw.
            int CashLevelNum = int.Parse(CashNowLevelStrint.Substring(0, index));

            if (CashLevelNum > Global.CRole.MaxLevelPass) { Global.CRole.MaxLevelPass = CashLevelNum; PlayerPrefs.SetInt("MaxLevelPass", CashLevelNum); TalkingDataManager.PassLevel(Global.CRole.MaxLevelPass + "关"); }
            if (PlayerPrefs.HasKey("NpcPassedCount"))
            {
                int numNow = 0;
                // Counts the non-null NPC model slots as the number added to the total.
                for (int i = 0; i < Global.NpcMgr.NpcModel.Length; i++)
                {
                    if (Global.NpcMgr.NpcModel[i] != null) numNow++;
                }

                string str_Cash = PlayerPrefs.GetString("NpcPassedCount");

                string str_Replace = string.Empty;

                // Three characters per level, with the flag at index level * 3 - 1 (level 2 uses
                // index 5), and "0" means not yet counted; the string needs at least 90
                // characters.
                if (CashLevelNum > 0 && str_Cash[CashLevelNum * 3 - 1].ToString() == "0")
                {

                    Global.CRole.NpcPassedCount += numNow;

                    // Copies characters 0..89, writes "1" at this level's flag, then at i = 90
                    // appends the new total padded to three digits (7 gives "007") and stops.
                    for (int i = 0; i < 3 * 31; i++)
                    {
                        if (i == CashLevelNum * 3 - 1)
                        {
                            str_Replace += "1";
                        }
                        else
                        {
                            if (i >= 90)
                            {
                                if (Global.CRole.NpcPassedCount < 10)
                                {
                                    str_Replace += "00" + Global.CRole.NpcPassedCount.ToString();
                                }
                                else if (Global.CRole.NpcPassedCount < 100)
                                {
                                    str_Replace += "0" + Global.CRole.NpcPassedCount.ToString();
                                }
                                else
                                {
                                    str_Replace += Global.CRole.NpcPassedCount.ToString();
                                }


                                break;
                            }
                            else
                            {
                                str_Replace += str_Cash[i].ToString();
                            }
                        }
                    }

                    PlayerPrefs.SetString("NpcPassedCount", str_Replace);
                }
            }
        }
    }
    void WinFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("WinForm"))
        {
            this.wf = Global.UIMgr.Forms["WinForm"].gameObject.GetComponent<WinForm>();
        }
        if (wf == null) return;
        wf.Init();

        Global.audioMgr.PlayAudio("BGM_Mistory1",false,true);
    }
	
	public void CloseForm()
	{
        // Unpauses, closes the panel and drops the reference.
        Pause.isPause = false;

		Global.UIMgr.ClosePanelView("WinForm", true);
        wf = null;
	}
}
