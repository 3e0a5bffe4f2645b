/*
 * Opens the StartForm panel and runs StartForm.Init once the UI manager reports it loaded.
 * CloseForm only closes the panel, and sf stays assigned afterwards.
 */
using UnityEngine;

public class StartFormManager {
    public StartForm sf;
    public bool limeiOnly = false;
    //打开
    public void OpenForm()
    {
        DownLoadCallback startCallBack = new DownLoadCallback(StartCallBack);
        Global.UIMgr.OpenPanelView("StartForm", startCallBack);
    }
    void StartCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("StartForm"))
        {
            sf = Global.UIMgr.Forms["StartForm"].gameObject.GetComponent<StartForm>();
        }
        // If the callback can't find the panel in Forms, the previous sf is kept, and Init runs
        // only when there is one.
        if (sf == null)
        {
            return;
        }
        sf.Init();
    }
    //关闭
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("StartForm");
    }
}
