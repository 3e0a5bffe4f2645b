/*
 * Runs the game-over panel: Init closes the touch form, puts the crow at its start position, hides
 * the six dots and adds one to a per-level failure count kept in PlayerPrefs. Each frame, Update
 * slides the crow left and shows or hides dots by its local x, so the dots fill in one by one and
 * then clear from the front. OnReStart reloads the current scene and OnReTurn goes back to level
 * selection. Both end by closing the panel through Global.FailedTipsMgr.
 */
using UnityEngine;

public class FailedTipsForm : MonoBehaviour {
	public UISprite crow;

	public UISprite dian1;
	public UISprite dian2;
	public UISprite dian3;
	public UISprite dian4;
	public UISprite dian5;
	public UISprite dian6;
	/// <summary>
	/// Called by FailedTipsManager once the panel has loaded. It resets the crow and dots so a
	/// reused panel starts its animation again.
	/// </summary>
	public void Init () {
		Global.EasyTouchFormMgr.CloseForm ();
		crow.gameObject.transform.localPosition = new Vector3 (161f, 80f, 0f);
		HideSprite (dian1);
		HideSprite (dian2);
		HideSprite (dian3);
		HideSprite (dian4);
		HideSprite (dian5);
		HideSprite (dian6);

		// The key is the level prefix before the dash. "3-2" (length 3) gives "3" and "12-4"
		// (length 4) gives "12".
		string SceneNameNow=string.Empty;
		if (Global.SceneMgr.SceneNameNow.Length == 3) {
			SceneNameNow = Global.SceneMgr.SceneNameNow.Substring (0, 1);		
		} else if (Global.SceneMgr.SceneNameNow.Length == 4) {		
			SceneNameNow = Global.SceneMgr.SceneNameNow.Substring (0, 2);
		}

		// GetInt returns 0 for an unseen key, so the first failure on a level stores 1.
		int record = PlayerPrefs.GetInt (SceneNameNow);
		record++;
		PlayerPrefs.SetInt (SceneNameNow, record);
	}
	
	/// <summary>
	/// Restart for level "0-1" only reinitialises the scene with a true flag. Any other level also
	/// puts the role back at its first position, stops it and plays its stand animation.
	/// </summary>
	void OnReStart()
	{
		if(Global.SceneMgr.SceneNameNow != "0-1")
		{
            if (!Global.RoleMgr.isCanBoxNext)
            {
                Global.RoleMgr.UseToolsByBox(false, true, true);
            }
			Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow, new Vector3(100f, 100f, 100f), false);

			// Set after SceneInit, which is expected to have set up loadingForm.
			Global.SceneMgr.loadingForm.isAddTime = true;

			Global.RoleMgr.roleControl.transform.localPosition=Global.SceneMgr.roleFirstPosition;
			Global.RoleMgr.roleControl.rigidbody2D.velocity=Vector2.zero;
			Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
		}
		else
		{
			Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow,new Vector3(100f, 100f,100f),true);
		}
		// Closing through the manager also sets Pause.isPause back to false and stops the
		// game-over sounds.
		Global.FailedTipsMgr.CloseForm ();
		Global.audioMgr.PlayAudio("btn", true, false);
	}

	/// <summary>
	/// Leaves the level: closes this panel and the main form, opens level selection and then
	/// destroys the current scene.
	/// </summary>
	void OnReTurn()
	{
		Global.FailedTipsMgr.CloseForm ();
		Global.MainFormMgr.CloseForm ();
		Global.LevelFormMgr.OpenForm ();
		Global.audioMgr.PlayAudio("btn", true, false);
		Global.SceneMgr.DestroyScence (true);
	}

	void ShowSprite(UISprite sp)
	{
		sp.gameObject.SetActive (true);
	}

	void HideSprite(UISprite sp)
	{
		sp.gameObject.SetActive (false);
	}

	/// <summary>
	/// Each band is 20 units of local x wide, from 14 down to -206. Example: x = -30 falls in (-46,
	/// -26) and shows dots 1 to 3. Past -86 the leading dots are hidden in turn. Below -206 no
	/// branch matches, so the dots keep their last state.
	/// </summary>
	public void Update()
	{
		crow.gameObject.transform.position -= new Vector3 (0.02f, 0f, 0f);

		float x = crow.gameObject.transform.localPosition.x;
		if (x < 14f && x > -6f) {
			ShowSprite (dian1);
		}else if(x < -6f && x > -26f){
			ShowSprite (dian1);
			ShowSprite(dian2);
		}else if(x < -26f && x > -46f){
			ShowSprite (dian1);
			ShowSprite (dian2);
			ShowSprite (dian3);
		}else if(x < -46f && x > -66f){
			ShowSprite (dian1);
			ShowSprite (dian2);
			ShowSprite (dian3);
			ShowSprite (dian4);
		}else if(x < -66f && x > -86f){
			ShowSprite (dian1);
			ShowSprite (dian2);
			ShowSprite (dian3);
			ShowSprite (dian4);
			ShowSprite (dian5);
		}else if(x < -86f && x > -106f){
			HideSprite (dian1);
			ShowSprite (dian2);
			ShowSprite (dian3);
			ShowSprite (dian4);
			ShowSprite (dian5);
		}else if(x < -106f && x > -126f){
			HideSprite (dian1);
			HideSprite (dian2);
			ShowSprite (dian3);
			ShowSprite (dian4);
			ShowSprite (dian5);
			ShowSprite (dian6);
		}else if(x < -126f && x > -146f){
			HideSprite (dian1);
			HideSprite (dian2);
			HideSprite (dian3);
			ShowSprite (dian4);
			ShowSprite (dian5);
			ShowSprite (dian6);
		}else if(x < -146f && x > -166f){
			HideSprite (dian1);
			HideSprite (dian2);
			HideSprite (dian3);
			HideSprite (dian4);
			ShowSprite (dian5);
			ShowSprite (dian6);
		}else if(x < -166f && x > -186f){
			HideSprite (dian1);
			HideSprite (dian2);
			HideSprite (dian3);
			HideSprite (dian4);
			HideSprite (dian5);
			ShowSprite (dian6);
		}else if(x < -186f && x > -206f){
			HideSprite (dian1);
			HideSprite (dian2);
			HideSprite (dian3);
			HideSprite (dian4);
			HideSprite (dian5);
			HideSprite (dian6);
		}

	}
}
