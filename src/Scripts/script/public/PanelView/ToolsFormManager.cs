/*
 * Opens the tools panel through UIMgr, takes the ToolsForm from the Forms dictionary and calls
 * Init to refresh the counts. CloseForm drops the reference, and BeUsed only unpauses.
 */
using UnityEngine;

public class ToolsFormManager
{
    private ToolsForm tf;

    public void OpenForm()
    {
        Global.UIMgr.OpenPanelView("ToolsForm", null, false);
        if (Global.UIMgr.Forms.ContainsKey("ToolsForm"))
            tf = Global.UIMgr.Forms["ToolsForm"].gameObject.GetComponent<ToolsForm>();
        if (tf == null)
        {
            return;
        }
        tf.Init();

    }
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ToolsForm", true);
        tf = null;
    }

    /// <summary>
    /// 物品被使用后取消暂停
    /// </summary>
    public void BeUsed()
    {
        Pause.isPause = false;
    }
}
