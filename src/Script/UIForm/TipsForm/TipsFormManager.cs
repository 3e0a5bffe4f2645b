/*
 * Stores the pop-up arguments from OpenForm, opens the TipsForm panel, and passes those arguments
 * to TipsForm.Init in the load callback. It also plays the pop-up sound when opening.
 */
using UnityEngine;

public class TipsFormManager
{
    TipsForm tf;
    GameObject Obj;
    bool IsDouble;
    string Text = string.Empty;
    string BtnOk = string.Empty;
    string BtnOkMsg = string.Empty;
    string BtnNo = string.Empty;
    string BtnNoMsg = string.Empty;
    
    /// <summary>
    /// By default the pop-up has two buttons that send "OnClickYes" and "OnClickNo" to obj.
    /// </summary>
    public void OpenForm(GameObject obj, string text, bool isDoubleBtn = true, string btnOk = "确定", string btnOkMsg = "OnClickYes", string btnNo = "取消", string btnNoMsg = "OnClickNo")
    {
        // The arguments are kept in fields because the panel is set up later, in TipsFormCallBack,
        // and not here.
        this.Obj = obj;
        this.Text = text;
        this.IsDouble = isDoubleBtn;
        this.BtnOk = btnOk;
        this.BtnOkMsg = btnOkMsg;
        this.BtnNo = btnNo;
        this.BtnNoMsg = btnNoMsg;
        Global.UIMgr.OpenPanelView("TipsForm", new DownLoadCallback(TipsFormCallBack), false);
        Global.audioMgr.PlayAudio("popup", true, false);
    }
    void TipsFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("TipsForm"))
        {
            tf = Global.UIMgr.Forms["TipsForm"].gameObject.GetComponent<TipsForm>();
        }
        // If the panel is not in Forms and no earlier reference remains, Init is skipped.
        if (tf == null)
        {
            return;
        }
        tf.Init(Obj, Text, IsDouble, BtnOk, BtnOkMsg, BtnNo, BtnNoMsg);
    }
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("TipsForm");
        tf = null;
    }
}
