/*
 * Opens the ShopForm panel and, once it is loaded, clears Pause.isPause and fills the goods list.
 * CloseForm closes it and clears sf.
 */
using UnityEngine;

public class ShopFormManager
{
    public ShopForm sf;
    public bool isScene;
    public void OpenForm(bool isNeedReturnScene = false)
    {
        DownLoadCallback shopCallBack = new DownLoadCallback(ShopCallBack);
        Global.UIMgr.OpenPanelView("ShopForm", shopCallBack);
        // isScene keeps whether the caller asked to return to the scene. It is stored on every
        // open, and the default is false.
        this.isScene = isNeedReturnScene;
        
    }
    void ShopCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("ShopForm"))
        {
            sf = Global.UIMgr.Forms["ShopForm"].gameObject.GetComponent<ShopForm>();
        }
        if (sf == null)
        {
            return;
        }
        // Pause.isPause is cleared before the goods are set up.
        Pause.isPause = false;
        sf.GoodsInit();
    }
    
	public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ShopForm");
        sf = null;
    }
}
