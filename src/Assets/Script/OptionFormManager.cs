/*
 * Opens the options panel through the UI manager, hides the touch-control form, and then
 * initialises the loaded OptionForm with isBlack, which must be set before OpenForm. CloseForm
 * reopens the touch form only when passed false, and OptionForm.OnReturn passes isBlack.
 */
using UnityEngine;

public class OptionFormManager
{
    private OptionForm of;
    public bool isBlack;

    public void OpenForm ()
    {
        DownLoadCallback callBack = new DownLoadCallback(OptionFormCallBack);
        Global.UIMgr.OpenPanelView("OptionForm",callBack, false);
        Global.EasyTouchFormMgr.CloseForm();
    }

    private void OptionFormCallBack(GameObject obj)
    {
        if(Global.UIMgr.Forms.ContainsKey("OptionForm"))
        {
            of = Global.UIMgr.Forms["OptionForm"].gameObject.GetComponent<OptionForm>();
        }
        // If no OptionForm was found under "OptionForm", Init is skipped.
        if(of == null)
        {
            return;
        }
        of.Init(isBlack);
    }

    public void CloseForm (bool isOpenTouchMgr)
    {
        Global.UIMgr.ClosePanelView("OptionForm", true);
        of = null;
        if(!isOpenTouchMgr)
        {
            Global.EasyTouchFormMgr.OpenForm(false);
        }
    }
}
