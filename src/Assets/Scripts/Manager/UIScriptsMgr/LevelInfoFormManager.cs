/*
 * Opens the level info panel through the UI manager and calls LevelInfoForm.Init from the load
 * callback when the component is found; CloseForm keeps the cached component.
 */
using UnityEngine;

public class LevelInfoFormManager {

    LevelInfoForm lif;
    public void OpenForm()
    {
        DownLoadCallback cb = new DownLoadCallback(LevelInfoCallBack);
        Global.UIMgr.OpenPanelView("LevelInfoForm", cb);
  }

	private void LevelInfoCallBack(GameObject obj)
	{
		if (Global.UIMgr.Forms.ContainsKey("LevelInfoForm"))
		{
			lif = Global.UIMgr.Forms["LevelInfoForm"].gameObject.GetComponent<LevelInfoForm>();

		}

		if (lif == null)
		{

			return;
		}
		lif.Init();
	}


	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("LevelInfoForm", false);
	}
}
