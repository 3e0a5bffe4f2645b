/*
 * Runs the in-level HUD: a slide-out tool bag, pause, option and steal buttons, a speed-up toggle,
 * a pick-up button that credits picked items into inventory grids, an edge-of-screen marker for
 * off-screen targets, and an animation chain for added time. It also steps the newbie guide. Each
 * guide step passes a number to Global.NewbinGuideMgr.ShowDialog, and OnClickDialogReturn has
 * cases for several of those numbers. Many steps wait 0.21 s through Invoke, slightly longer than
 * the 0.2 s bag tween. Init must run at level start; on a new scene it resets the timer and picks
 * the per-level guide through GuideDialog. The field open, the SpeedUp sprite name and destroyobj
 * hold the state these handlers share. Tween chains advance by naming the next method in
 * callWhenFinished.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainForm : MonoBehaviour {

    /// <summary>
    /// Gets SetTime when the added-time animation finishes; Init resets the Timer on the separate
    /// timer object instead.
    /// </summary>
    public Timer time;
    public GameObject tool;
    public GameObject bag;
    public GameObject steal;
    public GameObject option;
    public GameObject pause;
    public GameObject timer;
    public GameObject pickup;
    /// <summary>
    /// Set by ShowPickUp and consumed by OnPickUp, so the pick-up button always acts on the object
    /// it was last shown for.
    /// </summary>
    private GameObject destroyobj;//将要消失的物体、
    /// <summary>
    /// Bag slide tween. Init parks it at local x 397 with open false; OpenBag plays it forward to
    /// open and in reverse to close.
    /// </summary>
    public TweenPosition tp;
    public MainFormGoods mfg;
    /// <summary>
    /// Only index 0 is used; OnPickUp credits it for items that were not bought, and only when its
    /// goodtype matches the item's tag.
    /// </summary>
    public MainFormGrid[] fixGrid;//固定格子
    /// <summary>
    /// Searched in array order for bought items; only the first grid whose goodtype matches is
    /// incremented.
    /// </summary>
    public MainFormGrid[] nofixGrid;//非固定格子
    /// <summary>
    /// True after OpenBag plays the tween forward, false after it plays it in reverse; ShowBoxInfo
    /// sets it true on purpose so its OpenBag call takes the closing branch.
    /// </summary>
    private bool open;
    /// <summary>
    /// The sprite name doubles as the toggle's state: "speedupblack" is off and "speedupred" is on,
    /// and the press handler adds a "2" variant that the release handler reads.
    /// </summary>
    public UISprite SpeedUp;
    public GameObject GuideTools;
    public GameObject GuidePause;
    public GameObject GuideInstall;
    public GameObject GuideTime;
    public GameObject GuidePickUpHand;
    public ScreenAdapt[] adapt;
    /// <summary>
    /// Update polls this sprite's name every frame to decide whether circle is shown.
    /// </summary>
    public UISprite ShowItemIcon; // 只用于判断技能图标的显示
    public UISprite circle;
    public BoxCollider2D boxCollider;
    public TweenScale ts;
    public GameObject GuideBox;
    public GameObject guideMoney;
    /// <summary>
    /// Indexed 0 to 3 directly in several methods, so the array needs at least four entries. Guide
    /// steps disable all four and then re-enable them selectively.
    /// </summary>
    public BoxCollider2D[] toolsBoxCollider;
    [HideInInspector]
    public bool isOpenGuideBox = false;

    /// <summary>
    /// Guide step 2 calls OnPress(true) and then OnPress(false) on it to simulate a tap without
    /// user input.
    /// </summary>
    public MainFormGrid mainGrid;

    //标记道具
    public UISprite spSign;

    //add time
    public TweenPosition addtimeTwpos;
    public TweenScale addtimeTwsca;
    public TweenAlpha addtimeAlp;

    #region 用于向角色发射物体 和 记录物体顶部高度
    /// <summary>
    /// BeUsed, BoxBeUsed and MakeUpBeUsed only forward to mfg, so callers can reach the goods logic
    /// through this form.
    /// </summary>
    public void BeUsed()
    {
        mfg.BeUsed();
    }

    public void BoxBeUsed()
    {
        mfg.BoxBeUsed();
    }

    public void MakeUpBeUsed()
    {
        mfg.MakeUpBeUsed();
    }
    #endregion
    /// <summary>
    /// Every frame, circle is hidden while ShowItemIcon shows "boxon" and shown for any other
    /// sprite name, including while the icon is unset.
    /// </summary>
    void Update()
    {
        if(ShowItemIcon.spriteName=="boxon")//判断纸盒是否被按下
        {
            circle.gameObject.SetActive(false);
        }
        else
        {
            circle.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Resets the HUD for a level. Pass isNewScene true only on entering a new scene; that also
    /// resets the countdown and runs the per-level guide.
    /// </summary>
    public void Init(bool isNewScene = false)
    {
        Global.MainFormMgr.ReSet();

        if (isNewScene)
        {
            timer.GetComponent<Timer>().Reset();
        }
        // Puts the bag back in its closed position without tweening, so it agrees with open =
        // false below.
        tp.transform.localPosition = new Vector3(397f, 0);
        open = false;
        // Resets only the button sprite to the off state; the role's speed is not changed here.
        SpeedUp.spriteName = "speedupblack";
        mfg.Reset();

        if (isNewScene) GuideDialog();

        // The scene number is the digits before the dash: "9-1" has length 3, so Substring(0,1)
        // gives 9; "16-1" has length 4, so Substring(0,2) gives 16. Any other length leaves 0.
        // int.Parse throws if those characters are not digits.
        int iSceneNo = 0;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            iSceneNo = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1)));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            iSceneNo = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2)));
        }
        // The speed-up button is shown only from level 11 upward; for example, 9 hides it and 16
        // shows it.
        if (iSceneNo > 10)
        {
            SpeedUp.gameObject.SetActive(true);
        }
        else
        {
            SpeedUp.gameObject.SetActive(false);
        }
    }
    public void ChangeGoods(GameObject obj)
    {
        mfg.ChangeGoods(obj);
    }
    /// <summary>
    /// Sets the static pause flag before opening the pause form and plays the button sound.
    /// </summary>
    void OnPause()
    {
        Pause.isPause = true;
        Global.PauseFormMgr.OpenForm();
        Global.audioMgr.PlayAudio("btn", true);
    }
    /// <summary>
    /// Toggles the bag. Opening plays the tween forward with BounceIn over 0.2 s and blocks clicks
    /// on Main. Closing plays it in reverse and unblocks clicks after 0.22 s. Both branches play
    /// the drag sound and then advance any pending treasure-guide step.
    /// </summary>
    public void OpenBag()
    {
        if (open == false)
        {
            tp.method = UITweener.Method.BounceIn;
            tp.duration = 0.2f;
            // Clicks on Main stay blocked until ThrowTools runs after the bag closes, so a tap on
            // the open bag is not taken as a throw.
            Camera.main.GetComponent<Main>().isCanClick = false;//防止道具投掷冲突
            tp.PlayForward();
            open = true;
        }
        else
        {
            // Duration is not reset here, so the reverse play reuses the 0.2 s set on the last
            // opening.
            tp.method = UITweener.Method.BounceOut;

            tp.PlayReverse();
            // The 0.22 s delay is just past the 0.2 s tween, so clicks are unblocked only once the
            // bag has closed.
            Invoke("ThrowTools", 0.22f);
            open = false;
        }
        Global.audioMgr.PlayAudio("dragbox", true);

        // Each guide flag is cleared before its action, so that step fires once: the first flag
        // reports step 16 to the treasure guide, and the second closes the hand hint and starts
        // the tools-bar guide.
        if (Global.NewbinGuideMgr.TreauresGuide != null)
        {
            //开启工具箱后第二个指引！！！
            if (Global.NewbinGuideMgr.TreauresGuide.isToolBoxAnother)
            {
                Global.NewbinGuideMgr.TreauresGuide.isToolBoxAnother = false;
                Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(16);
            }
            if(Global.NewbinGuideMgr.TreauresGuide.isOpenToolsBox)
            {
                Global.NewbinGuideMgr.TreauresGuide.isOpenToolsBox = false;
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                GuideToolsBar();
            }
        }

    }
    void ThrowTools()
    {
        Camera.main.GetComponent<Main>().isCanClick = true;//防止道具投掷冲突
    }
    void OnSteal()
    {
        Global.StealMgr.OpenForm(false);
    }
    /// <summary>
    /// ChangeSteal and ChangBag switch which of the two mutually exclusive buttons, steal or bag,
    /// is active.
    /// </summary>
    public void ChangeSteal()
    {
        steal.SetActive(true);
        bag.SetActive(false);
    }
    public void ChangBag()
    {
        steal.SetActive(false);
        bag.SetActive(true);
    }
    /// <summary>
    /// CloseBagIcon and OpenBagIcon hide or show the tool, option and pause buttons together.
    /// </summary>
    public void CloseBagIcon()
    {
        tool.SetActive(false);
        option.SetActive(false);
        pause.SetActive(false);
    }
    public void OpenBagIcon()
    {
        tool.SetActive(true);
        option.SetActive(true);
        pause.SetActive(true);
    }
    public void OpenOption()
    {
        // isBlack is cleared before OpenForm so the option form opens with the flag already false.
        Global.OptionFormMgr.isBlack = false;
        Global.OptionFormMgr.OpenForm();
        Global.audioMgr.PlayAudio("btn", true);

    }
    /// <summary>
    /// Remembers obj for OnPickUp and places the pick-up button over it on the UI.
    /// </summary>
    public void ShowPickUp(GameObject obj)
    {
        destroyobj = obj;
        pickup.SetActive(true);
        // Converts the object's world position to screen pixels through the main camera, then back
        // to world space through the UI camera. The button's own z is kept so its UI depth does
        // not change.
        Vector3 vec = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(obj.transform.position));
        pickup.transform.position = new Vector3(vec.x, vec.y, pickup.transform.position.z);
    }
    public void HidePickUp()
    {
        pickup.SetActive(false);
    }
    /// <summary>
    /// Release handler. "speedupred2" means the button was on, so speed is removed and the sprite
    /// goes to black. Any other name turns speed on and shows red. Trace: black, press to black2,
    /// release adds speed and shows red; press to red2, release removes speed and shows black.
    /// </summary>
    public void OnReleaseSpeedUpBtn()
    {
        if (SpeedUp.spriteName == "speedupred2")
        {
            Global.RoleMgr.AddSpeedToRole(false);
            SpeedUp.spriteName = "speedupblack";
        }
        else
        {
            Global.RoleMgr.AddSpeedToRole();
            SpeedUp.spriteName = "speedupred";
        }
    }
    /// <summary>
    /// Press handler. It only swaps to the "2" variant that matches the current on or off state, so
    /// the release handler can tell which way to toggle.
    /// </summary>
    public void OnPressSpeedUpBtn()
    {
        if (SpeedUp.spriteName == "speedupred")
        {
            SpeedUp.spriteName = "speedupred2";
        }
        else
        {
            SpeedUp.spriteName = "speedupblack2";
        }
    }
    //拾起物体
    public void OnPickUp()
    {
        // With no stored object, only the button is hidden and the guide flag is checked.
        // Otherwise the item is sent on through sendToNpc, credited to a grid by its tag and
        // bought flag, and its shadow is removed.
        if (destroyobj != null)
        {
            destroyobj.GetComponent<PickUpItem>().sendToNpc();
            // Items not bought can only credit fixGrid[0]. Each tag checks one specific GoodsType,
            // and a tag with no matching grid credits nothing.
            if (!destroyobj.GetComponent<PickUpItem>().toolsIsBought)//如果是没有被小偷买了的物品
            {
                switch (destroyobj.tag)
                {
                    case "Bone":
                        if (fixGrid[0].goodtype == GoodsType.bone)
                        {
                            fixGrid[0].FixIncrease();
                        }
                        break;
                    case "Money":
                        if (fixGrid[0].goodtype == GoodsType.money)
                        {
                            fixGrid[0].FixIncrease();
                        }
                        break;
                    case "Needle":

                        if (fixGrid[0].goodtype == GoodsType.snail)
                        {
                            fixGrid[0].FixIncrease();
                        }
                        break;

                    case "VertigoNail":

                        if (fixGrid[0].goodtype == GoodsType.needle)
                        {
                            fixGrid[0].FixIncrease();
                        }
                        break;

                }
            }
            else
            {
                // Bought items go to the non-fixed grids. Each loop breaks at the first grid of
                // the matching type, so only one grid is incremented even when several share a
                // type.
                switch (destroyobj.tag)
                {
                    case "Bone":
                        for (int i = 0; i < nofixGrid.Length; i++)
                        {
                            if (nofixGrid[i].goodtype == GoodsType.bone)
                            {
                                nofixGrid[i].NoFixIncrease();
                                break;
                            }
                        }
                        break;
                    case "Money":
                        for (int i = 0; i < nofixGrid.Length; i++)
                        {
                            if (nofixGrid[i].goodtype == GoodsType.money)
                            {
                                nofixGrid[i].NoFixIncrease();
                                break;
                            }
                        }
                        break;
                    case "Needle":
                        for (int i = 0; i < nofixGrid.Length; i++)
                        {
                            if (nofixGrid[i].goodtype == GoodsType.snail)
                            {
                                nofixGrid[i].NoFixIncrease();
                                break;
                            }
                        }
                        break;
                    case "VertigoNail":
                        for (int i = 0; i < nofixGrid.Length; i++)
                        {
                            if (nofixGrid[i].goodtype == GoodsType.needle)
                            {
                                nofixGrid[i].NoFixIncrease();
                                break;
                            }
                        }
                        break;
                }

            }

            // Shadow removal runs for every stored object, whether or not a grid was credited.
            Global.NpcMgr.DestroyShadow(destroyobj);

        }
        // Runs even when no object was stored, so the button always closes on tap.
        HidePickUp();

        // Clears the flag before reporting step 12 to the treasure guide, so the report happens
        // once per set flag.
        if(Global.NewbinGuideMgr.TreauresGuide != null)
        {
            if(Global.NewbinGuideMgr.TreauresGuide.isPickUpBack)
            {
                Global.NewbinGuideMgr.TreauresGuide.isPickUpBack = false;
                Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(12);
            }
        }

    }
    /// <summary>
    /// Starts the tools-bar guide. It locks all four tool colliders and the box collider, closes
    /// the current dialog, and shows the next one 0.21 s later.
    /// </summary>
    public void GuideToolsBar()
    {
        for (int i = 0; i < 4; i++)
        {
            toolsBoxCollider[i].enabled = false;
        }
        Global.NewbinGuideMgr.CloseDialog();
        boxCollider.enabled = false;
        Invoke("DialogTool", 0.21f);
    }
    /// <summary>
    /// Builds a circular cut-out of radius 40 around guideMoney, marked as NGUI space, and shows
    /// the first tools-bar dialog. It passes 1, a value OnClickDialogReturn handles as case 1.
    /// </summary>
    void DialogTool()
    {
        List<CarveInfo> carveInfoList = new List<CarveInfo>();
        CarveInfo carveInfo = new CarveInfo();
        carveInfo.carveType = CarveFigureType.Circle;
        carveInfo.widthOrRadius = 40;
        carveInfo.position = guideMoney.transform.position;
        carveInfo.isNGUI = true;
        carveInfoList.Add(carveInfo);
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "为了安全,每关都赠道具哦。", 1, DialogType.LeftUp, true, true, carveInfoList);
    }

    /// <summary>
    /// Guide steps for the money and box tutorial, chained in order: case 1 shows the dialog
    /// numbered 2, case 2 leads to ShowBoxInfo and its dialog numbered 3, and case 3 ends the
    /// sequence. Case 4 and case 100 handle the item-info dialog.
    /// </summary>
    public void OnClickDialogReturn(byte id)
    {
        switch (id)
        {
            // Highlights the money slot again with carve id 4. It unlocks only tool collider 0, so
            // the only tool the player can tap is the money slot.
            case 1:
                List<CarveInfo> carveInfoList = new List<CarveInfo>();
                CarveInfo carveInfo = new CarveInfo();
                carveInfo.carveType = CarveFigureType.Circle;
                carveInfo.widthOrRadius = 40;
                carveInfo.position = guideMoney.transform.position;
                carveInfo.isNGUI = true;
                carveInfo.id = 4;
                carveInfoList.Add(carveInfo);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "钞票人人爱~点击拿出来吧。", 2, DialogType.LeftUp, true, false, carveInfoList);
                isOpenGuideBox = true;
                toolsBoxCollider[0].enabled = true;
                break;
            // Closes the hint and dialog, then feeds mainGrid a press and release as if tapped.
            // After 0.21 s ShowBoxInfo closes the bag and shows the box description.
            case 2:
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                Global.NewbinGuideMgr.CloseDialog();
                mainGrid.OnPress(true);
                mainGrid.OnPress(false);
                Invoke("ShowBoxInfo", 0.21f);
                break;
            // Ends the guide: it clears the scale-guide and box-guide flags, removes the tool box,
            // unlocks all four tool colliders and the box collider, and opens the touch form with
            // false.
            case 3:
                Global.NewbinGuideMgr.isGuidingForScale = false;
                Global.NewbinGuideMgr.CloseDialog();
                Global.MainFormMgr.RemoveToolBox(true, true);
                Global.RoleMgr.isBoxGuide = false;
                toolsBoxCollider[0].enabled = true;
                toolsBoxCollider[1].enabled = true;
                toolsBoxCollider[2].enabled = true;
                toolsBoxCollider[3].enabled = true;
                boxCollider.enabled = true;

                Global.EasyTouchFormMgr.OpenForm(false);

                break;
            case 4:
                List<CarveInfo> carveInfoList1 = new List<CarveInfo>();
                CarveInfo carveInfo1 = new CarveInfo();
                carveInfo1.id = 13;
                carveInfoList1.Add(carveInfo1);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投掷型道具\n功能：" + CConstString.ItemInfo_Bone, 100, DialogType.ToolsAny, true, true, carveInfoList1);
                break;
            // The item-info dialogs shown by case 4 and by GuideDialog pass 100, and this case
            // opens the touch form with false.
            case 100:
                Global.EasyTouchFormMgr.OpenForm(false);
                break;
        }
    }

    /// <summary>
    /// Chooses a level-start guide by scene name. With an empty argument it switches on the current
    /// scene; any other string is matched directly.
    /// </summary>
    void GuideDialog(string s = "")
    {
        // "openEasyTouch" matches no case, so the recursive calls below fall to default and open
        // the touch form with false.
        switch(s==string.Empty?Global.SceneMgr.SceneNameNow:s)
        {
            case "16-1":
                // In every listed scene the pattern is the same: if CheckGuide returns false, the
                // touch form opens with false. Otherwise a single-carve info dialog is shown and
                // the touch form opens with true. Each scene uses its own guide number and carve
                // id.
                if(!Global.NewbinGuideMgr.CheckGuide(3, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList4 = new List<CarveInfo>();
                    CarveInfo carveInfo4 = new CarveInfo();
                    carveInfo4.id = 7;
                    carveInfoList4.Add(carveInfo4);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投掷型道具\n功能：" + CConstString.ItemInfo_Snail, 100, DialogType.ToolsAny, true, true, carveInfoList4);

                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "26-1":
                if(!Global.NewbinGuideMgr.CheckGuide(4, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList5 = new List<CarveInfo>();
                    CarveInfo carveInfo5 = new CarveInfo();
                    carveInfo5.id = 8;
                    carveInfoList5.Add(carveInfo5);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投掷型道具\n功能：" + CConstString.ItemInfo_Needle, 100, DialogType.ToolsAny, true, true, carveInfoList5);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "24-1":
                if (!Global.NewbinGuideMgr.CheckGuide(5, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList6 = new List<CarveInfo>();
                    CarveInfo carveInfo6 = new CarveInfo();
                    carveInfo6.id = 9;
                    carveInfoList6.Add(carveInfo6);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投掷型道具\n功能：" + CConstString.ItemInfo_Flower, 100, DialogType.ToolsAny, true, true, carveInfoList6);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "9-1":
                if (!Global.NewbinGuideMgr.CheckGuide(6, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList7 = new List<CarveInfo>();
                    CarveInfo carveInfo7 = new CarveInfo();
                    carveInfo7.id = 10;
                    carveInfoList7.Add(carveInfo7);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即时型道具\n功能：" + CConstString.ItemInfo_MakeUp, 100, DialogType.ToolsAny, true, true, carveInfoList7);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "21-1":
                if (!Global.NewbinGuideMgr.CheckGuide(7, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList9 = new List<CarveInfo>();
                    CarveInfo carveInfo9 = new CarveInfo();
                    carveInfo9.id = 11;
                    carveInfoList9.Add(carveInfo9);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即时型道具\n功能：" + CConstString.ItemInfo_Medicine, 100, DialogType.ToolsAny, true, true, carveInfoList9);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "18-1":
                if (!Global.NewbinGuideMgr.CheckGuide(8, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList10 = new List<CarveInfo>();
                    CarveInfo carveInfo10 = new CarveInfo();
                    carveInfo10.id = 12;
                    carveInfoList10.Add(carveInfo10);
                    // This dialog passes 4 instead of 100, which OnClickDialogReturn handles as
                    // the bone item-info step.
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Dog, 4, DialogType.ToolsAny, true, true, carveInfoList10);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "8-1":
                if (!Global.NewbinGuideMgr.CheckGuide(9, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList10 = new List<CarveInfo>();
                    CarveInfo carveInfo10 = new CarveInfo();
                    carveInfo10.id = 14;
                    carveInfoList10.Add(carveInfo10);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Vidicon, 100, DialogType.ToolsAny, true, true, carveInfoList10);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "15-1":
                if (!Global.NewbinGuideMgr.CheckGuide(10, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList11 = new List<CarveInfo>();
                    CarveInfo carveInfo11 = new CarveInfo();
                    carveInfo11.id = 15;
                    carveInfoList11.Add(carveInfo11);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：触发型道具\n功能：一把钥匙开一把锁。", 100, DialogType.ToolsAny, true, true, carveInfoList11);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "20-1":
                if (!Global.NewbinGuideMgr.CheckGuide(11, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList16 = new List<CarveInfo>();
                    CarveInfo carveInfo16 = new CarveInfo();
                    carveInfo16.id = 16;
                    carveInfoList16.Add(carveInfo16);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：触发型道具\n功能：声东击西，全靠它了。", 100, DialogType.ToolsAny, true, true, carveInfoList16);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "22-1":
                if (!Global.NewbinGuideMgr.CheckGuide(12, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList20 = new List<CarveInfo>();
                    CarveInfo carveInfo20 = new CarveInfo();
                    carveInfo20.id = 17;
                    carveInfoList20.Add(carveInfo20);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Woman, 100, DialogType.ToolsAny, true, true, carveInfoList20);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "13-1":
                if (!Global.NewbinGuideMgr.CheckGuide(13, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList21 = new List<CarveInfo>();
                    CarveInfo carveInfo21 = new CarveInfo();
                    carveInfo21.id = 18;
                    carveInfoList21.Add(carveInfo21);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Scout, 100, DialogType.ToolsAny, true, true, carveInfoList21);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;
            case "28-1":
                if (!Global.NewbinGuideMgr.CheckGuide(14, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                }
                else
                {
                    List<CarveInfo> carveInfoList24 = new List<CarveInfo>();
                    CarveInfo carveInfo24 = new CarveInfo();
                    carveInfo24.id = 19;
                    carveInfoList24.Add(carveInfo24);
                    Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Robot, 100, DialogType.ToolsAny, true, true, carveInfoList24);
                    Global.EasyTouchFormMgr.OpenForm(true);
                }
                break;

            // Scenes without a listed guide open the touch form with false.
            default:
                Global.EasyTouchFormMgr.OpenForm(false);
                break;
        }
    }

    /// <summary>
    /// 展示引导纸盒用哪些文案。
    /// </summary>
    public void UseBoxForGuide(bool isTrue = true)
    {
        // With true, it fills the tool dialog with the money text, shows it numbered 10, reveals
        // GuideBox and starts the pulse 0.21 s later. With false, it closes the dialog, hides
        // GuideBox and the pulsing object, and unlocks tool colliders 1 to 3; collider 0 is left
        // as it was.
        if (isTrue)
        {
            Global.NewbinGuideMgr.dialog.ToolsName.text = "纸钱";
            Global.NewbinGuideMgr.dialog.ToolsSprite.name = "box";
            Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投掷型道具\n功能：" + CConstString.ItemInfo_Money, 10, DialogType.ToolsAny, true, true, null);
            GuideBox.SetActive(true);
            Invoke("change", 0.21f);
        }
        else
        {
            Global.NewbinGuideMgr.CloseDialog();
            GuideBox.SetActive(false);
            ts.gameObject.SetActive(false);
            toolsBoxCollider[1].enabled = true;
            toolsBoxCollider[2].enabled = true;
            toolsBoxCollider[3].enabled = true;
        }
    }
    /// <summary>
    /// Activates the pulsing object before the first tween, since Change01 tweens that same object.
    /// </summary>
    void change()
    {
        ts.gameObject.SetActive(true);
        Change01();
    }
    /// <summary>
    /// Pulse loop: it shrinks from 1 to 0.8 in 0.6 s, Change02 grows it back to 1 in 0.6 s, and
    /// HandOverRe waits 0.2 s and calls Change01 again, a 1.4 s cycle. No counter stops it.
    /// </summary>
    public void Change01()
    {
        // ts is replaced with the component UITweener.Begin returns on the same object, so later
        // steps keep working on that object.
        ts = UITweener.Begin<TweenScale>(ts.gameObject, 0.6f);
        ts.eventReceiver = this.gameObject;
        ts.callWhenFinished = "Change02";
        ts.method = UITweener.Method.EaseInOut;

        ts.from = new Vector3(1, 1, 1);
        ts.to = new Vector3(0.8f, 0.8f, 1);

        ts.Play();
    }
    void Change02()
    {
        ts = UITweener.Begin<TweenScale>(ts.gameObject, 0.6f);
        ts.eventReceiver = this.gameObject;
        ts.callWhenFinished = "HandOverRe";
        ts.method = UITweener.Method.EaseInOut;

        ts.from = new Vector3(0.8f, 0.8f, 1);
        ts.to = new Vector3(1f, 1f, 1);

        ts.Play();
    }
    void HandOverRe()
    {
        Invoke("Change01", 0.2f);
    }
    /// <summary>
    /// 介绍盒子的使用
    /// </summary>
    public void IntroduceBox()
    {
        // Starts the box tutorial. It removes the tool box, locks all tool colliders and the box
        // collider, closes the dialog and toggles the bag; after 0.21 s ShowTools points at tool
        // slot 1.
        Global.MainFormMgr.RemoveToolBox(true, false);
        toolsBoxCollider[0].enabled = false;
        toolsBoxCollider[1].enabled = false;
        toolsBoxCollider[2].enabled = false;
        toolsBoxCollider[3].enabled = false;
        boxCollider.enabled = false;
        Global.NewbinGuideMgr.CloseDialog();
        // OpenBag toggles, so the bag only opens here when open is false on entry.
        OpenBag();
        Invoke("ShowTools", 0.21f);

    }
    /// <summary>
    /// Circular highlight of radius 40 over tool collider 1 with carve id 5. The dialog passes 2,
    /// which OnClickDialogReturn handles as case 2.
    /// </summary>
    void ShowTools()
    {
        List<CarveInfo> carveInfoList = new List<CarveInfo>();
        CarveInfo carveInfo = new CarveInfo();
        carveInfo.carveType = CarveFigureType.Circle;
        carveInfo.widthOrRadius = 40;
        carveInfo.height = 40;
        carveInfo.position = toolsBoxCollider[1].transform.position;
        carveInfo.id = 5;
        carveInfoList.Add(carveInfo);
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "手指点击使用。", 2, DialogType.LeftUp, true, true, carveInfoList);
    }
    void ShowBoxInfo()
    {
        // Forcing open to true makes OpenBag take its closing branch: it reverses the tween and
        // restores clicks after 0.22 s.
        open = true;
        OpenBag();
        Global.RoleMgr.isBoxGuide = true;

        List<CarveInfo> carveInfoList = new List<CarveInfo>();
        CarveInfo carveInfo = new CarveInfo();
        carveInfo.id = 20;
        carveInfoList.Add(carveInfo);

        // Shows the box's info with a 15 s duration in the text. It passes 3, which
        // OnClickDialogReturn handles as case 3.
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即时型道具\n有效时间：" + 15 + "秒\n功能：" + CConstString.ItemInfo_Box, 3, DialogType.ToolsAny,true,true,carveInfoList);
    }

    /// <summary>
    /// 为玩家做标记
    /// </summary>
    /// <param name="position"></param>
    public void GiveASignForPlayer(Vector3 position)
    {
        // Vector3.zero stands for no target and hides the marker, so a real target at the world
        // origin would also hide it.
        if (position == Vector3.zero)
        {
            spSign.enabled = false;
        }
        else
        {
            // Viewport coordinates from the main camera run from 0 to 1 across the screen; the
            // marker is placed through the UI camera at the matching viewport point.
            Vector3 v = Camera.main.WorldToViewportPoint(position);
            spSign.enabled = true;

            //是在屏幕范围内，则关闭标签。
            if (v.x <= 1 && v.x >= 0 && v.y <= 1 && v.y >= 0)
            {
                // Target on screen, inclusive of the edges, so the marker is hidden.
                spSign.enabled = false;
            }
            //引导标志在屏幕左边
            else if (v.x < 0)
            {
                //正左方
                if (v.y < 1 && v.y > 0)
                {
                    // Left of the screen: a v.y strictly inside 0 to 1 puts the arrow on the left
                    // edge at that height, pointing 180 degrees. For example, v = (-0.3, 0.5)
                    // places it at viewport (0, 0.5).
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0, v.y, 0));
                }
                //左上方
                else if (v.y > 1)
                {
                    // Above and to the left: the arrow sits in the top-left corner at 145 degrees.
                    // Any v.y of 0 or below falls to the next branch, the bottom-left corner at
                    // -145.
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 145));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0, 1, 0));
                }
                //左下方
                else
                {
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -145));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
                }
            }
            //在屏幕右边
            else if (v.x > 1)
            {
                //正右方
                if (v.y < 1 && v.y > 0)
                {
                    // Right of the screen mirrors the left side: 0 degrees on the right edge at
                    // v.y, 45 in the top-right corner, and -45 in the bottom-right corner.
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(1, v.y, 0));
                }
                //右上方
                else if (v.y > 1)
                {
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));
                }
                //右下方
                else
                {
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(1, 0, 0));
                }
            }
            //指引距离在屏幕上下
            else
            {
                //上方
                if (v.y > 1)
                {
                    // Horizontally on screen but vertically off: the arrow sits on the top edge at
                    // v.x pointing 90, or on the bottom edge at -90. With v.x inside 0 to 1, one
                    // of these two always applies.
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(v.x, 1, 0));
                }
                // 下方
                else if (v.y < 0)
                {
                    spSign.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(v.x, 0, 0));
                }
            }
        }
    }

    void aStart()
    {
        // Replays the added-time animation immediately and then every 3 s through a.
        InvokeRepeating("a", 0, 3);
    }
    void a()
    {
        FailedAddTime();
    }

    #region 时间增加部分

    //增加时间播放动画部分
    public void FailedAddTime()
    {
        // Activates the animated object, resets the scaled object to the centre at scale 0.7, and
        // starts the chain. It fades in over 0.02 s, scales to 1.2 over 0.8 s, then over 0.9 s
        // shrinks to 0.2, moves to (240, 177) and fades to 0.4. About 1.72 s in, ParticleEffect
        // hides the object and updates the timer.
        addtimeTwpos.gameObject.SetActive(true);

        addtimeTwsca.transform.localPosition = Vector3.zero;
        addtimeTwsca.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        AddTimeToAlpha();
    }

    /// <summary>
    /// Starts from 0.7 to match the scale set in FailedAddTime, so the object does not jump when
    /// the tween begins.
    /// </summary>
    void AddTimeToScale()
    {
        addtimeTwsca = UITweener.Begin<TweenScale>(addtimeTwsca.gameObject, 0.8f);
        addtimeTwsca.from = new Vector3(0.7f, 0.7f, 1);
        addtimeTwsca.to = new Vector3(1.2f, 1.2f, 1);
        addtimeTwsca.eventReceiver = this.gameObject;
        addtimeTwsca.callWhenFinished = "AddTimeToScale2";
        addtimeTwsca.method = UITweener.Method.EaseOut;
        addtimeTwsca.Play();
    }
    /// <summary>
    /// Starts the shrink and calls AddTimeToPos at the same moment, so the shrink, move and fade
    /// run together over the same 0.9 s.
    /// </summary>
    void AddTimeToScale2()
    {
        addtimeTwsca = UITweener.Begin<TweenScale>(addtimeTwsca.gameObject, 0.9f);
        addtimeTwsca.from = new Vector3(1.2f, 1.2f, 1);
        addtimeTwsca.to = new Vector3(0.2f, 0.2f, 1);
        addtimeTwsca.method = UITweener.Method.EaseIn;
        addtimeTwsca.Play();

        //开启动画3
        AddTimeToPos();
    }
    /// <summary>
    /// Only the position tween names a finish callback, so ParticleEffect runs once, when the move
    /// ends.
    /// </summary>
    void AddTimeToPos()
    {
        addtimeTwpos = UITweener.Begin<TweenPosition>(addtimeTwpos.gameObject, 0.9f);
        addtimeTwpos.from = Vector3.zero;
        addtimeTwpos.to = new Vector3(240f, 177, 0);
        addtimeTwpos.eventReceiver = this.gameObject;
        addtimeTwpos.callWhenFinished = "ParticleEffect";
        addtimeTwpos.method = UITweener.Method.EaseIn;
        addtimeTwpos.Play();

        addtimeAlp = UITweener.Begin<TweenAlpha>(addtimeAlp.gameObject, 0.9f);
        addtimeAlp.from = 1;
        addtimeAlp.to = 0.4f;
        addtimeAlp.Play();
    }
    //开启动画1
    void AddTimeToAlpha()
    {
        addtimeAlp = UITweener.Begin<TweenAlpha>(addtimeAlp.gameObject, 0.02f);
        addtimeAlp.from = 0;
        addtimeAlp.to = 1;
        addtimeAlp.eventReceiver = this.gameObject;
        addtimeAlp.callWhenFinished = "AddTimeToScale";
        addtimeAlp.Play();
    }
    //播放特效
    void ParticleEffect()
    {
        // Hides the animated object before calling SetTime, so the next FailedAddTime call
        // activates it again from the start.
        addtimeTwpos.gameObject.SetActive(false);
        time.SetTime();
    }

    #endregion
}
