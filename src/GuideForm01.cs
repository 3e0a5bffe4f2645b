/*
 * Runs a multi-step tutorial overlay. Init(id) prepares one step: it may set a tap marker from
 * screen coordinates and list cut-out shapes, and it asks the guide manager to show a dialog.
 * OnClickDialogReturn moves the flow on when a dialog id comes back, and RemoveGuide ends a step
 * and saves a PlayerPrefs flag. Two looping hand animations repeat through tween-finished
 * callbacks and Invoke. They keep running only while easyTouchObj (single hand) or sceneScale (two
 * hands) is active. Destroying the form clears the manager's reference to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideForm01 : MonoBehaviour
{
    public UISprite spBackground;
    public TweenPosition hand;
    public TweenAlpha AlphaHand;
    public Animator AnimHand;
    public GameObject clickPosition;

    public Camera uiCamera;

    public TweenPosition handLeft;
    public TweenPosition handRight;

    public TweenAlpha alphaLeft;
    public TweenAlpha alphaRight;
    public bool isGuideScale = true;

    public GameObject easyTouchObj;
    public GameObject sceneScale;

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Each case sets up one tutorial step. The dialog ids passed to ShowDialog here (1, 6 and 7)
    /// match cases handled in OnClickDialogReturn.
    /// </summary>
    public void Init(int id)
    {
        switch (id)
        {
            case 1:
                Global.MainFormMgr.mainform.adapt[0].Start();
                Global.MainFormMgr.mainform.adapt[1].Start();
                Global.MainFormMgr.mainform.adapt[2].Start();

                isGuideScale = true;
                Global.MainFormMgr.RemoveToolBox(false, true);

                // Both coordinates scale by screen width, so a 1600-pixel-wide screen gives (212,
                // 210). The z value is 0 because only two arguments are given.
                Vector3 vec = new Vector3(106 * Screen.width / 800f, 105 * Screen.width / 800f);
                if (uiCamera == null)
                {
                    // Searches only below the grandparent of this form for a UICamera. The result
                    // is kept, so later steps skip the search.
                    uiCamera = transform.parent.parent.GetComponentInChildren<UICamera>().GetComponent<Camera>();
                }

                if (uiCamera != null)
                {
                    clickPosition.transform.position = uiCamera.ScreenToWorldPoint(vec);
                }

                sceneScale.SetActive(false);
                // The sizes are in the 480-unit-high space that ChangeAlphaByPixel works in. There
                // is a circle of radius 85 on the tap marker, circles of 50 and 40 on the pause
                // and install controls, and a 120 by 68 rectangle on the time display.
                List<CarveInfo> vecCenter = new List<CarveInfo>();
                CarveInfo info1 = new CarveInfo();
                info1.carveType = CarveFigureType.Circle;
                info1.widthOrRadius = 85;
                info1.position = clickPosition.transform.position;
                vecCenter.Add(info1);

                CarveInfo info2 = new CarveInfo();
                info2.carveType = CarveFigureType.Circle;
                info2.widthOrRadius = 50;
                info2.position = Global.MainFormMgr.mainform.GuidePause.transform.position;
                vecCenter.Add(info2);

                CarveInfo info3 = new CarveInfo();
                info3.carveType = CarveFigureType.Circle;
                info3.widthOrRadius = 40;
                info3.position = Global.MainFormMgr.mainform.GuideInstall.transform.position;
                vecCenter.Add(info3);

                CarveInfo info4 = new CarveInfo();
                info4.carveType = CarveFigureType.Rectangle;
                info4.widthOrRadius = 120;
                info4.height = 68;
                info4.position = Global.MainFormMgr.mainform.GuideTime.transform.position;
                vecCenter.Add(info4);
                // Shows dialog id 1 with a background and the four cut-outs. When it returns,
                // OnClickDialogReturn case 1 continues the chain.
                Global.NewbinGuideMgr.ShowDialog( this.gameObject, "由于我玩的No Limit TD只支持pc版,没办法让您进去体验那游戏的精彩了,只能大概讲讲一些按键的操作。", 1, DialogType.MaimForm, true, true, vecCenter);
                break;
            case 2:
                Global.MainFormMgr.RemoveToolBox(false, false);
                easyTouchObj.SetActive(true);
                sceneScale.SetActive(true);
                Global.MainFormMgr.RemoveToolBox(false, true);

                Global.NewbinGuideMgr.ShowDialog( this.gameObject, "用两只手试试缩放吧!", 1, DialogType.LeftUp, true, false, null);

                // Both two-hand loops start here. Each one returns early unless sceneScale is
                // active, which it was set to a few lines above.
                Hand2FlyLeft();
                Hand2FlyRight();

                break;
            case 4:
                Global.NewbinGuideMgr.ShowDialog( this.gameObject, "性别：男\n能力：恩...没啥特别。快跑吧你还有机会",
                    6, DialogType.NpcNormal, true, true, null);
                // The NPC and pause stop happens 0.12 s after the dialog is requested. Dialog id 6
                // later undoes both in OnClickDialogReturn.
                Invoke("SmallTimeLater", 0.12f);
                break;
            case 5:
                easyTouchObj.SetActive(true);
                sceneScale.SetActive(false);
                // Uses the same width-scaled point as step 1, so the marker lands in the same
                // place.
                Vector3 vec2 = new Vector3(106 * Screen.width / 800f, 105 * Screen.width / 800f);
                if (uiCamera == null)
                {
                    uiCamera = transform.parent.parent.GetComponentInChildren<UICamera>().GetComponent<Camera>();
                }

                if (uiCamera != null)
                {
                    clickPosition.transform.position = uiCamera.ScreenToWorldPoint(vec2);
                }

                List<CarveInfo> vecCenter2 = new List<CarveInfo>();
                CarveInfo info5 = new CarveInfo();
                info5.carveType = CarveFigureType.Circle;
                info5.widthOrRadius = 83;
                info5.position = clickPosition.transform.position;
                vecCenter2.Add(info5);

                // Dialog id 7 has no background and one circle of radius 83 around the marker.
                // Closing it through OnClickDialogReturn case 7 destroys this form.
                Global.NewbinGuideMgr.ShowDialog( this.gameObject, "现在,按住摇杆,前进!", 7, DialogType.RightUp, true, false, vecCenter2);
                Global.EasyTouchFormMgr.OpenForm(false);
                Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = true;
                // HandFly loops only because easyTouchObj was activated at the start of this case.
                HandFly();
                break;
        }
    }

    /// <summary>
    /// Runs through Invoke from Init step 4. It freezes all NPCs and sets the global pause flag.
    /// </summary>
    private void SmallTimeLater()
    {
        Global.NpcMgr.SetAllNpcStop(true);
        Pause.isStop = true;
    }

    //按钮事件
    public void OnClickDialogReturn(byte id)
    {
        switch (id)
        {
            case 1:
                Global.EasyTouchFormMgr.CloseNewjoystick();
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "唔,大侠?先学最基本的吧!", 4, DialogType.RightUp, true, true, null);

                break;
            case 2:
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "我就大发慈悲来帮帮你好了!", 3, DialogType.RightUp, true, true, null);
                break;
            case 3:
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "好好跟着我练习下吧!", 4, DialogType.RightUp, true, true, null);
                break;
            case 4:
                // sceneScale has to be active before the Hand2Fly calls or their guards return at
                // once. Turning off easyTouchObj stops the single-hand loop at its next HandFly.
                sceneScale.SetActive(true);
                easyTouchObj.SetActive(false);
                Hand2FlyLeft();
                Hand2FlyRight();
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "首先,缩放屏幕看看情况。", 5, DialogType.RightUp, true, false, null);
                // Gives the guide manager permission to scale at the same time as the scale prompt
                // appears.
                Global.NewbinGuideMgr.isCanScale = true;
                break;
            case 6:
                Global.MainFormMgr.RemoveToolBox(true, true);
                Pause.isStop = false;
                Global.NpcMgr.SetAllNpcStop(false);
                Global.EasyTouchFormMgr.OpenForm(false);
                break;
            case 7:
                Global.MainFormMgr.RemoveToolBox(false, true);
                Global.NewbinGuideMgr.CloseDialog();
                // Destroying the object triggers OnDestroy, which clears the manager's guideForm01
                // reference.
                Destroy(gameObject);
                break;
        }
    }

    /// <summary>
    /// Loop: show the hand, tween its position for 1 s, and start a 0.5 s fade at 0.7 s. The fade's
    /// finish callback calls HandFly again, so each cycle takes about 1.2 s. The loop ends on the
    /// first pass that finds easyTouchObj inactive.
    /// </summary>
    void HandFly()
    {
        if (!easyTouchObj.activeSelf)
        {
            return;
        }

        hand.GetComponent<UISprite>().alpha = 1;
        // Begin returns the TweenPosition on the hand object, and the field is replaced with it.
        // from and to are not set here, so whatever values the component already holds are used.
        hand = UITweener.Begin<TweenPosition>(hand.gameObject, 1f);
        hand.duration = 1f;
        hand.Play();

        Invoke("HandOver", 0.7f);
    }

    void HandOver()
    {
        AlphaHand = UITweener.Begin<TweenAlpha>(AlphaHand.gameObject, 0.5f);
        AlphaHand.duration = 0.5f;
        AlphaHand.eventReceiver = gameObject;
        AlphaHand.callWhenFinished = "HandOver2";
        AlphaHand.Play();
    }

    void HandOver2()
    {
        HandFly();
    }

    /// <summary>
    /// Only the right hand schedules Hand2Over, so one timer drives both hands. This method just
    /// restarts the left hand's movement.
    /// </summary>
    void Hand2FlyLeft()
    {
        if(!sceneScale.activeSelf)
        {
            return;
        }

        handLeft.GetComponent<UISprite>().alpha = 1;
        handLeft = UITweener.Begin<TweenPosition>(handLeft.gameObject, 1f);
        handLeft.duration = 1f;
        handLeft.Play();
    }

    void Hand2FlyRight()
    {
        if (!sceneScale.activeSelf)
        {
            return;
        }

        handRight.GetComponent<UISprite>().alpha = 1;
        handRight = UITweener.Begin<TweenPosition>(handRight.gameObject, 1f);
        handRight.duration = 1f;
        handRight.Play();
        Invoke("Hand2Over", 0.7f);
    }

    /// <summary>
    /// Both hands fade for 0.5 s, but only the right fade reports its finish. One cycle is 0.7 s,
    /// then the 0.5 s fade, then a 0.4 s wait, for 1.6 s in all.
    /// </summary>
    void Hand2Over()
    {
        alphaLeft = UITweener.Begin<TweenAlpha>(alphaLeft.gameObject, 0.5f);
        alphaLeft.duration = 0.5f;
        alphaLeft.Play();

        alphaRight = UITweener.Begin<TweenAlpha>(alphaRight.gameObject, 0.5f);
        alphaRight.duration = 0.5f;
        alphaRight.eventReceiver = gameObject;
        alphaRight.callWhenFinished = "Hand2Over2";
        alphaRight.Play();
    }

    void Hand2Over2()
    {
        // Adds a 0.4 s pause between fade-out and the next movement.
        Invoke("Hand2Over2Later", 0.4f);
    }

    void Hand2Over2Later()
    {
        Hand2FlyLeft();
        Hand2FlyRight();
    }

    /// <summary>
    /// The manager forwards only ids below 3. Case 4 is a no-op. Cases 1 and 2 save "Guide1" or
    /// "Guide2" as 1 and destroy the form.
    /// </summary>
    public void RemoveGuide(int id)
    {
        switch (id)
        {
            case 1:
                // Deactivating easyTouchObj stops the HandFly loop the next time it runs.
                easyTouchObj.SetActive(false);
                Global.MainFormMgr.RemoveToolBox(false, false);
                Global.NewbinGuideMgr.CloseDialog();
                PlayerPrefs.SetInt("Guide1", 1);
                Destroy(gameObject);
                break;
            case 2:
                sceneScale.SetActive(false);
                Global.MainFormMgr.RemoveToolBox(true, true);
                MapScale ms = Camera.main.GetComponent<MapScale>();
                Global.NewbinGuideMgr.CloseDialog();
                PlayerPrefs.SetInt("Guide2", 1);
                Destroy(gameObject);
                break;
            case 4:

                break;
        }
    }

    void OnDestroy()
    {
        // Lets OpenNewbinGuideById load a fresh form later, because it only loads while this
        // reference is null.
        Global.NewbinGuideMgr.guideForm01 = null;
    }
}
