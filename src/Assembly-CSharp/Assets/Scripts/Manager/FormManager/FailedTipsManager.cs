/*
 * Loads the game-over panel and pauses the game while it is shown. Closing it unpauses the game
 * and stops its sounds. The panel is opened asynchronously, and setup happens in the callback that
 * the UI manager calls with the loaded object.
 */
using UnityEngine;

public class FailedTipsManager
{

	FailedTipsForm ftf;

	public void OpenForm()
	{
		DownLoadCallback callback = new DownLoadCallback(FailedTipsCallBack);
		Global.UIMgr.OpenPanelView("FailedTipsForm",callback,false);
	}

	/// <summary>
	/// If the form is not registered or has no FailedTipsForm, it returns before pausing, so
	/// nothing is paused.
	/// </summary>
	private void FailedTipsCallBack(GameObject obj)
	{
		if(Global.UIMgr.Forms.ContainsKey("FailedTipsForm"))
		{
			ftf = Global.UIMgr.Forms["FailedTipsForm"].gameObject.GetComponent<FailedTipsForm>();
		}
		if(ftf == null)
		{
			return;
		}
		Pause.isPause = true;
		ftf.Init();
		Global.audioMgr.PlayAudio("BGM_Mistory1",false,true);
		Global.audioMgr.PlayAudio("crow",true,false);
		Global.audioMgr.PlayAudio ("Gameover1",true,true);
	}

	/// <summary>
	/// Calls PlayAudio with false for the two clips that the callback started with true, and drops
	/// the cached form reference.
	/// </summary>
	public void CloseForm()
	{
		Pause.isPause = false;
		Global.UIMgr.ClosePanelView("FailedTipsForm",true);
		ftf = null;
		Global.audioMgr.PlayAudio ("crow",false,true);
		Global.audioMgr.PlayAudio ("Gameover1",false,true);
	}
}
