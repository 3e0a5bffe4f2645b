/*
 * Sets up the joystick panel in one of two modes, chosen by EasyTouchFormManager.isEasyTouchMove.
 * A moving joystick is anchored lower-left, and its collider follows the manager's stickRect each
 * frame while the screen is touched. A fixed joystick sits at an offset, and its collider is
 * placed once. Init runs from the manager's load callback and first publishes the stick and both
 * colliders to the manager. Layout math uses an 800-unit reference width.
 */
using UnityEngine;

public class EasyTouchForm : MonoBehaviour
{
    public EasyJoystick stick;//摇杆
    public CircleCollider2D collder;
    public CircleCollider2D colliderMove;
    public UISprite RadialSprite;//进度条
    public UISprite RadialSpriteBg;
    public Texture FixedTextureBg;//固定摇杆图片背景
    public Texture MoveTextureBg;//移动摇杆图片背景

    private float screenHeight;//屏幕的高度，单位像素
    private float screenWidth;//屏幕的宽度，单位像素
    private float gameHeight;
    /// <summary>
    /// Example: a screen 1600 px wide gives scaleValue 2; 900 px high then gives gameHeight 450.
    /// </summary>
    private float scaleValue;//缩放比 （屏幕宽度/NGUI制定宽度）

    private Vector2 easyOffset = Vector2.zero;      // 摇杆偏移量
    public void Init()
    {
        if (Global.RoleMgr.roleControl != null)
            RadialSprite.enabled = Global.RoleMgr.roleControl.isAddSpeed;
        // Scales the radial sprites for narrow screens before this method sets their sizes.
        Global.EasyTouchFormMgr.EasyTouchInit();

        // 首先确定这三个
        Global.EasyTouchFormMgr.stick = stick;                      //捕获摇杆的操作
        Global.EasyTouchFormMgr.easyTouchCollider = collder;        //捕获固定点
        Global.EasyTouchFormMgr.easyColliderMove = colliderMove;    //屏幕的左下注 实时的捕获 摇杆中心位置

        // 摇杆默认偏移量
        easyOffset = new Vector2(106, Screen.height * 800f / Screen.width - 105);


        if (Global.EasyTouchFormMgr.isEasyTouchMove)   // 是移动的摇杆
        {
			// 摇杆
            RadialSprite.transform.localPosition = new Vector3(2.45f, 0, 0);
            RadialSpriteBg.transform.localPosition = new Vector3(0, 0, 0);


            stick.areaTexture = MoveTextureBg;
            stick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
            stick.JoystickPositionOffset = Vector2.zero;
            stick.ZoneRadius = 54;  // 触摸范围 
            stick.TouchSize = 56;   // 摇杆大小

			// 碰撞域
            collder.transform.localPosition = new Vector3(-273.3f, -128, 0);
            collder.radius = 87;
            colliderMove.radius = 110;
            RadialSprite.height = 130;
            RadialSprite.width = 130;
            RadialSpriteBg.height = 135;
            RadialSpriteBg.width = 135;

            // These fields are set only in moving mode, and Update and SetTouchPositon rely on
            // gameHeight from here.
            screenHeight = Screen.height;
            screenWidth = Screen.width;
            scaleValue = screenWidth / 800;
            gameHeight = screenHeight / scaleValue;

            // NGUI坐标 到 世界坐标
            SetTouchPositon();
        }
        else  // 固定的摇杆
        {

			// 摇杆
			RadialSprite.transform.localPosition = new Vector3(4, 0, 0);
            RadialSpriteBg.transform.localPosition = new Vector3(2, 0, 0);

            stick.areaTexture = FixedTextureBg;//图片
            stick.JoyAnchor = EasyJoystick.JoystickAnchor.None;
            stick.JoystickPositionOffset = easyOffset;
            stick.transform.localPosition = new Vector3(0, 0, 0);
            stick.ZoneRadius = 50;  // 触摸范围
            stick.TouchSize = 25;   // 摇杆大小

			// 碰撞域
            collder.radius = 95;// 碰撞圆心半径
            colliderMove.radius = 115;
            RadialSprite.height = 170;
            RadialSprite.width = 170;
            RadialSpriteBg.height = 175;
            RadialSpriteBg.width = 175;


            // UiCamera ScreenToWorldPoint 
            Vector3 v3 = Vector3.zero;
            // Scales the pixel point (106,105) by width/800; a 1600 px width gives (212,210). It
            // is then mapped to world space through the UI camera.
            v3 = new Vector3(106f * UnityEngine.Screen.width / 800f, 105f * UnityEngine.Screen.width / 800f);
            // When no UI camera is current, the collider keeps its position.
            if(null!=UICamera.currentCamera)
               collder.transform.position = UICamera.currentCamera.ScreenToWorldPoint(v3);
        }
    }

    void Update()
    {
        // Only the moving joystick needs its collider repositioned, and only while at least one
        // touch is down.
        if (!Global.EasyTouchFormMgr.isEasyTouchMove)
            return;

        if (Input.touchCount<1)
            return;

        // Converts stickRect's centre to viewport units and flips y. With gameHeight 450, y 300
        // and height 100: (450−350)/450 ≈ 0.22. With x 50 and width 100: 100/800 = 0.125.
        float newCenterY = (gameHeight - (Global.EasyTouchFormMgr.stickRect.y + 0.5f * Global.EasyTouchFormMgr.stickRect.height)) / gameHeight;
        float newCenterX = (Global.EasyTouchFormMgr.stickRect.x + 0.5f * Global.EasyTouchFormMgr.stickRect.width) / 800;

        // 刷新刚体碰撞体
        collder.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(newCenterX, newCenterY, 0));
    }
	
	/// <summary>
	/// The same placement as Update, done once, without the touch requirement.
	/// </summary>
	public void SetTouchPositon()
	{
        if (Global.EasyTouchFormMgr.isEasyTouchMove)
        {
            float newCenterY = (gameHeight - (Global.EasyTouchFormMgr.stickRect.y + 0.5f * Global.EasyTouchFormMgr.stickRect.height)) / gameHeight;
            float newCenterX = (Global.EasyTouchFormMgr.stickRect.x + 0.5f * Global.EasyTouchFormMgr.stickRect.width) / 800;

            // 刷新刚体碰撞体
            collder.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(newCenterX, newCenterY, 0));
        }
	}
}
