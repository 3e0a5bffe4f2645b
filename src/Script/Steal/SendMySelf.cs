using UnityEngine;

public class SendMySelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Registers this object as the chest that StealManager.HideBaoxiang later deactivates.
        Global.StealMgr.baoxiang = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
