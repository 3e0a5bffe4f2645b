/*
 * Opens the ShowForm panel through the UI manager. The load callback finds its ShowForm component
 * and runs Init, and CloseForm closes the panel and clears the reference.
 */
using UnityEngine;

public class ShowFormManager{
    private ShowForm sf;
    public void OpenForm()
    {
        DownLoadCallback showCallBack = new DownLoadCallback(ShowCallBack);
        Global.UIMgr.OpenPanelView("ShowForm", showCallBack);
    }
    void ShowCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("ShowForm"))
        {
            sf = Global.UIMgr.Forms["ShowForm"].gameObject.GetComponent<ShowForm>();
        }
        // If Forms has no "ShowForm" entry, sf keeps its old value. That value is null after
        // CloseForm, so Init is skipped.
        if (sf == null)
        {
            return;
        }
        sf.Init();
    }
    
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ShowForm");
        sf = null;
    }
}
