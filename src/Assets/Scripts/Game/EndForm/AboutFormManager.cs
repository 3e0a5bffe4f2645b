/*
 * Asks the UI manager to load the "AboutForm" panel. When loading finishes, the callback takes the
 * AboutForm component from the Forms registry. CloseForm closes the panel and drops that
 * reference.
 */
using UnityEngine;

public class AboutFormManager
{
	private AboutForm af = null;

	public void OpenForm()
	{
		DownLoadCallback callback = new DownLoadCallback(AboutCallBack);
        Global.UIMgr.OpenPanelView("AboutForm", callback);
	}
	
	private void AboutCallBack(GameObject obj)
	{
        if (Global.UIMgr.Forms.ContainsKey("AboutForm"))
        {
			af = Global.UIMgr.Forms["AboutForm"].gameObject.GetComponent<AboutForm>();
        }
		if (af == null)
		{
			return;
		}
	}
	
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("AboutForm");
		af = null;
	}
}
