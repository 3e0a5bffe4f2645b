/*
 * Opens the level-select panel through the UI manager. Once its load callback fires, it finds the
 * LevelForm component, starts the background music and calls Init. Closing the panel drops the
 * cached component.
 */
using UnityEngine;

public class LevelFormManager
{
    public LevelForm lf;
    public void OpenForm()
    {
        DownLoadCallback cb = new DownLoadCallback(LevelFormCallBack);
        Global.UIMgr.OpenPanelView("LevelForm", cb);
    }

    private void LevelFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("LevelForm"))
        {
            lf = Global.UIMgr.Forms["LevelForm"].gameObject.GetComponent<LevelForm>();
        }
        if (lf == null)
        {
            return;
        }

        Global.audioMgr.PlayAudio("BGM_Mistory1", false, true);
        lf.Init();
    }

    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("LevelForm");
        lf = null;
    }
}
