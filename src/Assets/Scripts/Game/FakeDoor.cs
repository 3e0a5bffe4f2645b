/*
 * A decoy door. Trigger enter and exit with "Role"-tagged colliders track whether the role stands
 * at it, and a click made while there shows one tip dialog. OnClickYes or OnClickNo, called back
 * by the dialog, clears isOpenTips so the tip can show again.
 */
using UnityEngine;

public class FakeDoor : MonoBehaviour {

	private bool isEnter;
	private bool isOpenTips;
	// Use this for initialization
	void Start () 
	{
		isEnter = false;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.CompareTag("Role"))
		{
			isEnter = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other) 
	{
		if(other.CompareTag("Role"))
		{
			isEnter = false;
		}
	}
	
	void OnMouseDown()
	{
		if(isEnter && !isOpenTips)
		{
			isOpenTips = true;
			Global.TipsFormMgr.OpenForm(gameObject, "你被骗了 假门噢！", false, "确定", "OnClickYes", "取消", "OnClickNo");
		}
	}
	
	void OnClickYes()
	{
		isOpenTips = false;
	}

	void OnClickNo()
	{
		isOpenTips = false;
	}
}
