/*
 * Return button handler: plays the close sound and closes the about panel through its manager.
 */
using UnityEngine;

public class AboutForm : MonoBehaviour 
{
	void OnClickReturnBtn()
	{
		Global.audioMgr.PlayAudio("Close");
		Global.AboutFormMgr.CloseForm();
	}
}
