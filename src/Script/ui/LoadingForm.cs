/*
 * Loading overlay that registers itself with Global.SceneMgr on Start. Showing it disables the
 * role collider and touch controls. Hiding it restores them and applies any pending role position
 * or time bonus.
 */
using UnityEngine;

public class LoadingForm : MonoBehaviour {
	public GameObject LoadingView;
	public UISprite ProgressBar;

	public UISprite	BigWheel,SmallWheel;
	public UILabel label;
	[HideInInspector]
	public bool isAddTime=false;
	private bool IsActive = false,easyTouchActive=false;
	private float toolsBar,floorBar,sceneBar,audioBar;
	[HideInInspector]
	public Vector3 giveRolePosition = Vector3.zero;
	private bool isFirst = true;
	void Start(){
		Global.SceneMgr.loadingForm = this;
	}
	
	public void SetFormActive(bool isActive,string pass=""){//是否直接进入
		LoadingView.SetActive(isActive);
		IsActive = isActive;
		ProgressBar.fillAmount = 0;
		label.text = "0%";
		if(!isActive){
			Global.audioMgr.PlayAudio("BGM_Mistory1", true, true);//开始资源加载后加载完成就播放的背景音乐
			// The bar was just reset to 0, so this step makes the label read 11%.
			SetProgressBar(0.1f,0);
			if(Global.SceneMgr.SceneNameNow=="0-1"){
				Global.GoodsFormMgr.OpenForm(Global.SceneMgr.SceneNameNow,false);
				Global.NewbinGuideMgr.OpenNewbinGuideById(1);
				Global.EasyTouchFormMgr.OpenForm(false);
			}
			if(Global.RoleMgr.roleControl!=null){
				Global.RoleMgr.roleControl.modelColloder.enabled = true;
				
				if(giveRolePosition!=Vector3.zero){
					Global.RoleMgr.roleControl.transform.position = giveRolePosition;
					giveRolePosition = Vector3.zero;
				}
				if(isAddTime){
					isAddTime = false;
					if(Global.MainFormMgr.mainform!=null){
						Global.MainFormMgr.mainform.FailedAddTime();
					}
				}
			}
		}else{
			if(Global.RoleMgr.roleControl!=null){
				Global.RoleMgr.roleControl.modelColloder.enabled = false;
			}
			Global.EasyTouchFormMgr.CloseForm();
			Global.RoleMgr.isThrowToolsReady = false;
		}
	}

	void aFixedUpdate () {
		if(!IsActive)
			return;
		
		if(BigWheel.transform.localRotation.eulerAngles.z>=360){
			BigWheel.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		}
		BigWheel.transform.localRotation = Quaternion.Euler(new Vector3(0,180,BigWheel.transform.localRotation.eulerAngles.z+1));
		
		if(SmallWheel.transform.localRotation.eulerAngles.z>=360){
			SmallWheel.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		SmallWheel.transform.localRotation = Quaternion.Euler(new Vector3(0,0,SmallWheel.transform.localRotation.eulerAngles.z+1));
	}
	public void SetProgressBar(float rate,byte id=0)
	{
        ProgressBar.fillAmount += rate;
		int n;
		// The label rounds down and adds 1, e.g. a fill of 0.1 gives 10 + 1 = 11, so "11%"; the
		// value is capped at 100.
		n=(int)(ProgressBar.fillAmount*100f)+1;
			if(n>100)n=100;
		label.text = n.ToString()+"%";
    }
}
