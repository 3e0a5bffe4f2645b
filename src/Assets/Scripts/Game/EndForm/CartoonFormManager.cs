/*
 * Asks the UI manager to load the "CartoonForm" panel. The load callback reads the CartoonForm
 * component from the Forms registry once it is there. CloseForm closes the panel and clears the
 * reference, so a later open fetches it again.
 */
using UnityEngine;

public class CartoonFormManager
{
	private CartoonForm sf = null;

	public void OpenForm()
	{
		DownLoadCallback callback = new DownLoadCallback(CartoonCallBack);
        Global.UIMgr.OpenPanelView("CartoonForm", callback);
	}
	
	private void CartoonCallBack(GameObject obj)
	{
        if (Global.UIMgr.Forms.ContainsKey("CartoonForm"))
        {
			sf = Global.UIMgr.Forms["CartoonForm"].gameObject.GetComponent<CartoonForm>();
        }
		if (sf == null)
		{
			return;
		}
	}
	
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("CartoonForm");
		sf = null;
	}
}
