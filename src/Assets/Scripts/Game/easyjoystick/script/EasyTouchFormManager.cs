/*
 * Holds the joystick state shared with EasyTouchForm and opens and closes its panel. After the
 * panel loads, the callback fetches the form, runs Init, and shows or hides the joystick children
 * according to OpenForm's flag. Switching mode destroys the panel and schedules EasyTouchMoveLater
 * on the role control after 0.2 s.
 */
using UnityEngine;

public class EasyTouchFormManager
{
	public EasyTouchForm etf = null;
	public EasyJoystick stick = null;//摇杆

	public CircleCollider2D easyTouchCollider = null;
    public CircleCollider2D easyColliderMove = null;
	//摇杆当前状态
	public bool isEasyTouchMove = false;	//摇杆类型
	/// <summary>
	/// Read by EasyTouchForm, in 800-wide units, to place the moving-mode collider.
	/// </summary>
	public Rect stickRect = new Rect(0, 0, 0, 0);
 	//摇杆是否显示出来 在生成对话出来时会隐藏这个摇杆
	private bool isHidden = false;

	private bool isFirst = true;
	
	public void OpenForm(bool isHiddenForm=false)
	{
		// Stored for the load callback, which runs after the panel has loaded.
		isHidden = isHiddenForm;
		DownLoadCallback callback = new DownLoadCallback(EasyTouchCallBack);
        Global.UIMgr.OpenPanelView("EasyTouchForm", callback);
	}
	
	private void EasyTouchCallBack(GameObject obj)
	{
        if (Global.UIMgr.Forms.ContainsKey("EasyTouchForm"))
        {
            etf = Global.UIMgr.Forms["EasyTouchForm"].gameObject.GetComponent<EasyTouchForm>();
        }

        if (etf == null)
        {
            return;
        }

		isFirst = true;
        etf.Init();
		if(isHidden)
		{
			CloseNewjoystick();
		}
		else 
		{
			OpenNewjoystick();
		}
	}
	
	public void CloseForm()
	{
        if (Global.UIMgr.Forms.ContainsKey("EasyTouchForm"))
        {
            // Destroys the panel directly and removes its registry entry, so later ContainsKey
            // checks fail until the panel is reopened.
            GameObject.Destroy(Global.UIMgr.Forms["EasyTouchForm"]);
            Global.UIMgr.Forms.Remove("EasyTouchForm");
			etf = null;
		}
	}

	public void CloseNewjoystick()
	{
		if(etf != null)
		{
			etf.gameObject.transform.FindChild("New joystick").gameObject.SetActive(false);
			etf.gameObject.transform.FindChild("EasyCollider").gameObject.SetActive(false);
		}
	}
	
	public void OpenNewjoystick()
	{
		if(etf != null)
		{
			etf.gameObject.transform.FindChild("New joystick").gameObject.SetActive(true);
			etf.gameObject.transform.FindChild("EasyCollider").gameObject.SetActive(true);
		}
	}


	public void setRadialSprite(float angle)
	{
		// Maps 0..1 to a fill of 0.123..1.0; for example, 0.5 gives 0.5615.
		if(etf != null)
		etf.RadialSprite.fillAmount = angle * 0.877f + 0.123f;
	}
	
	public void setRadialSpriteActive(bool isActive)
	{
		if(etf != null)
		{
            // A fill at or below 0.123 is the floor of that mapping, and in that case a request to
            // show is ignored. Hiding always goes through and resets the fill.
            if (isActive && etf.RadialSprite.fillAmount <= 0.123f)
                return;

			etf.RadialSprite.enabled = isActive;
            // Resets the fill from the role's maxStrength using the same mapping.
            etf.RadialSprite.fillAmount = Global.RoleMgr.roleControl.maxStrength * 0.877f + 0.123f;
		}
	}

    /**
     * 摇杆任意尺寸自动适配;
     * */
    public void EasyTouchInit()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // Screens narrower than 5:3 scale the sprites by ratio × 3/5; 4:3 gives 1.333 × 0.6 = 0.8.
        if(screenWidth/screenHeight < 5.0f/3)
        {
            float offset = screenWidth / screenHeight * 3.0f / 5f;
            etf.RadialSprite.transform.localScale *= offset;
            etf.RadialSpriteBg.transform.localScale *= offset;
        }
    }

	public void IsEasyTouchMove(bool isMove)
	{
		// Does nothing when the mode is unchanged, so the panel is not rebuilt needlessly.
		if(isEasyTouchMove == isMove)
		{
			return;
		}
		isEasyTouchMove = isMove;
		CloseForm();
        Global.RoleMgr.roleControl.Invoke("EasyTouchMoveLater", 0.2f);
	}
}
