/*
 * Opens the help panel through Global.UIMgr and, once it loads, finds its HelpForm and calls Init.
 * CloseForm closes the panel and drops the cached form.
 */
using UnityEngine;

public class HelpFormManager {
	private HelpForm pf;
	public HelpFormManager(){
	}
	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenForm(){
	
		DownLoadCallback callback = new DownLoadCallback(HelpCallBack);
		Global.UIMgr.OpenPanelView("HelpForm",callback,false);
	}
	
	private void HelpCallBack(GameObject obj){
		if(Global.UIMgr.Forms.ContainsKey("HelpForm")){
		       pf = Global.UIMgr.Forms["HelpForm"].gameObject.GetComponent<HelpForm>(); 
		    }
		// Init is skipped when no form was found under the "HelpForm" key.
		if(pf == null){
			return;
		}
		pf.Init();
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void CloseForm(){
		Global.UIMgr.ClosePanelView("HelpForm", true);
		pf = null;
	}
}
