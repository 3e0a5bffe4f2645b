/*
 * Steps through a three-page comic. The first two clicks hide textures t1 and t2 in turn; the
 * third closes the comic and opens the start form. Each click plays the page sound.
 */
using UnityEngine;

public class CartoonForm : MonoBehaviour 
{
	public UITexture t1;
	public UITexture t2;
	void OnClickTexture1()
	{
		Global.audioMgr.PlayAudio("manhua");
		t1.gameObject.SetActive(false);
	}
	
	void OnClickTexture2()
	{
		Global.audioMgr.PlayAudio("manhua");
		t2.gameObject.SetActive(false);
	}
	
	void OnClickTexture3()
	{
		Global.audioMgr.PlayAudio("manhua");
		Global.CartoonFormMgr.CloseForm();
		Global.StartFormMgr.OpenForm();
	}
}
