/*
 * Switches the camera between following the player and a zoomed-out view of the whole map on a
 * two-finger pinch, using EasyTouch events and the static values in CameraData. A wide enough
 * pinch-in stops the player, saves and turns off Main.isCanClick, resizes and recentres the
 * camera, disables CameraFollow, and hides the joystick and bag icon; one second later pinch
 * becomes false. After that, a pinch-out or any touch seen in Update restores input and icons and
 * sets CameraData.pinchOut, so CameraFollow puts back the normal size. While the tutorial's
 * isCanScale is set, the pinch also removes guide 2 and shows a dialog, and the later touch
 * continues to guide 5.
 */
using UnityEngine;

public class MapScale : MonoBehaviour
{
    /// <summary>
    /// True while a zoom may start; false only while zoomed and ready to return.
    /// </summary>
    bool pinch = true;
    /// <summary>
    /// Set on zoom and cleared only by reset, not by On_PinchOut or Update.
    /// </summary>
    private bool isScaled;
    private bool isThrowTool;  //记录scale前是否能抛出道具
    [HideInInspector]
    public bool isGuide;    //记录scale前是否正在指导

    #region 处理屏幕缩放

    /// <summary>
    /// Handlers are added on enable and removed on disable, so a disabled or destroyed object stops
    /// receiving the static events.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
    }

    void OnDisable()
    {
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
    }

    void On_PinchIn(Gesture gesture)
    {
        // Both handlers ignore any gesture whose deltaPinch is below 40.
        if (gesture.deltaPinch < 40) //系数用来减少灵敏度
        {
            return;
        }

        if (pinch)
        {
            if (Global.RoleMgr.roleControl != null && Global.RoleMgr.roleControl.rigidbody2D.velocity != Vector2.zero)
            {
                Global.RoleMgr.roleControl.rigidbody2D.velocity = Vector2.zero;
                Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
            }
            // In the tutorial, the guide path skips the scene and joystick checks. Outside it,
            // scene "0-1", a missing form or an inactive joystick ends the gesture, though the
            // player has already been stopped.
            if (Global.NewbinGuideMgr.isCanScale)
            {
                Global.NewbinGuideMgr.isCanScale = false;
                isGuide = true;
                Global.NewbinGuideMgr.RemoveGuide(2);
                Global.NewbinGuideMgr.ShowDialog(gameObject, CConstString.Guide_dialog48, 5, DialogType.LeftUp, true);
            }
            else
            {
                if (Global.SceneMgr.SceneNameNow == "0-1" || Global.EasyTouchFormMgr.etf == null) return;
                if (!Global.EasyTouchFormMgr.etf.gameObject.transform.FindChild("New joystick").gameObject.activeSelf) return;
            }
            // This check comes after the guide branch, so a guided pinch has already changed
            // dialogs before it returns.
            if (Global.NewbinGuideMgr.isGuidingForScale) return;
            // Saved so the restore paths hand back the earlier click setting instead of forcing it
            // on.
            isThrowTool = Camera.main.GetComponent<Main>().isCanClick;
            Camera.main.GetComponent<Main>().isCanClick = false;
            isScaled = true;
            camera.orthographicSize = CameraData.scaledCameraOSize;
            Global.EasyTouchFormMgr.CloseNewjoystick();
            this.GetComponent<CameraFollow>().enabled = false;
            // Centres horizontally on mapOffsetX and vertically at half the map height, keeping z.
            this.transform.position = new Vector3(CameraData.mapOffsetX, (CameraData.mapHeight / 2), transform.localPosition.z);
            Global.MainFormMgr.CloseBagIcon();
            // Until pinchLater runs, pinch stays true, so neither On_PinchOut nor Update undoes
            // the zoom with the touches of the gesture itself.
            Invoke("pinchLater", 1.0f);
        }
    }

    void pinchLater()
    {
        pinch = false;
    }

    void On_PinchOut(Gesture gesture)
    {
        //gesture.deltaPinch：捏放的距离差值，单位像素（捏合时 < 0, 张开时 > 0）
        if (gesture.deltaPinch < 40) //系数用来减少灵敏度
        {
            return;
        }

        if (!pinch)
        {
            Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
            pinch = true;
            // CameraFollow reads this on its next Update to put back the stored orthographic size.
            CameraData.pinchOut = true;
            this.GetComponent<CameraFollow>().enabled = true;
            Global.EasyTouchFormMgr.OpenNewjoystick();
            Global.MainFormMgr.OpenBagIcon();
        }
    }

    public void reset()
    {
        // Unlike the other restore paths, this one does not reopen the joystick or restore
        // isCanClick.
        if (isScaled == true)
        {
            isScaled = false;
            pinch = true;
            CameraData.pinchOut = true;
            this.GetComponent<CameraFollow>().enabled = true;
            Global.MainFormMgr.OpenBagIcon();
        }
    }

    void Update()
    {
        if (!pinch)
        {
            // Any touch ends the zoom, so a single tap is enough to return.
            if (Input.touchCount > 0)
            {
                pinch = true;
                Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
                
                /*游戏指导*/
                if (isGuide)
                {
                    isGuide = false;
                    Global.NewbinGuideMgr.CloseDialog();
                    Global.MainFormMgr.RemoveToolBox(false);
                    Global.NewbinGuideMgr.OpenNewbinGuideById(5);
                }
                else
                {
                    Global.EasyTouchFormMgr.OpenNewjoystick();
                    Global.MainFormMgr.OpenBagIcon();
                }


                CameraData.pinchOut = true;
                this.GetComponent<CameraFollow>().enabled = true;

            }
        }
    }

    void aOnGUI()
    {
        if (GUI.Button(new Rect(100, 20, 100, 40), "屏幕缩放（测试隐藏宝物）"))
        {
            isThrowTool = Camera.main.GetComponent<Main>().isCanClick;
            Camera.main.GetComponent<Main>().isCanClick = false;
            if (Global.NewbinGuideMgr.isCanScale)
            {
                Global.NewbinGuideMgr.isCanScale = false;
                isGuide = true;
                Global.NewbinGuideMgr.RemoveGuide(2);
                Global.NewbinGuideMgr.ShowDialog(gameObject, CConstString.Guide_dialog48, 5, DialogType.LeftUp, true);
            }
            else
            {
                if (Global.CRole.LevelInfo[0].PlayingStage == 1 && Global.CRole.LevelInfo[0].PlayingLevel == 1)
                    return;
            }
            if (Global.NewbinGuideMgr.isGuidingForScale) return;
            isScaled = true;
            camera.orthographicSize = CameraData.scaledCameraOSize;
            Global.EasyTouchFormMgr.CloseNewjoystick();
            this.GetComponent<CameraFollow>().enabled = false;
            this.transform.position = new Vector3(CameraData.mapOffsetX, (CameraData.mapHeight / 2), transform.localPosition.z);
            Global.MainFormMgr.CloseBagIcon();
            Invoke("pinchLater", 1.0f);
        }

        if (GUI.Button(new Rect(230, 20, 100, 40), "屏幕返回（测试隐藏宝物）"))
        {
            Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
            pinch = true;
            if (isGuide)
            {
                isGuide = false;
                Global.NewbinGuideMgr.CloseDialog();
                Global.MainFormMgr.RemoveToolBox(false);
                Global.NewbinGuideMgr.OpenNewbinGuideById(5);
            }
            else
            {
                Global.EasyTouchFormMgr.OpenNewjoystick();
                Global.MainFormMgr.OpenBagIcon();
            }
            CameraData.pinchOut = true;
            this.GetComponent<CameraFollow>().enabled = true;

        }
    }
    #endregion
}
