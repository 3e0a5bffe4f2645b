/*
 * Opens and closes the pause panel through Global.UIMgr. The load callback looks up the loaded
 * PauseForm and runs its Init, and CloseForm drops that cached reference.
 */
using UnityEngine;

public class PauseFormManager
{
    PauseForm pf;

    public void OpenForm()
    {
        DownLoadCallback cb = new DownLoadCallback(PauseCallBack);
        Global.UIMgr.OpenPanelView("PauseForm", cb);

        Global.EasyTouchFormMgr.CloseForm();
    }

    private void PauseCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("PauseForm"))
        {
            pf = Global.UIMgr.Forms["PauseForm"].gameObject.GetComponent<PauseForm>();
        }

        if (pf == null)
        {
            return;
        }

        pf.Init();
    }

    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("PauseForm");
        pf = null;
    }

    public void ChangeHideObj(string num)
    {
        // The last character of num is read as a 1-based digit, so "item3" sets index 2. A
        // non-digit character throws FormatException.
        int i = int.Parse(num.Substring(num.Length-1, 1)) - 1;
        Global.CRole.HideGoodsInLevel[i] = 1;
    }
}
