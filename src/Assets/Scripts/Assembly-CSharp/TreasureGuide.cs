/*
 * Drives a scripted tutorial through Global.NewbinGuideMgr. Start registers this component as
 * NewbinGuideMgr.TreauresGuide, and each public method shows a guide dialog, usually with circular
 * CarveInfo regions at world or NGUI positions. The number passed to ShowDialog lines up with a
 * case of OnClickDialogReturn, which is how the steps chain. For example, 1 leads to 3, which
 * leads to the road signs; 4 to 8 walk through the target, an NPC and the toolbox; 16 to 18 and
 * then 13 walk through the throw. Flags such as isOpenToolsBox and isPickUpBack record which step
 * has been reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureGuide : MonoBehaviour {

    public PolygonCollider2D HideTreasure2D;

    public GameObject RoadSignObj;
    public RoadSignItem[] SignItem;

    public GameObject RoadSignBackObj;
    public RoadSignItem[] SignBackItem;

    public TreasureItem[] treasureItem;

    public GameObject HidePosition;
    public GameObject HidePos;
    public GameObject TreasurePosition;
    public GameObject BaoxiangPosition;
    public GameObject BaowuPosition;

    [HideInInspector]
    public bool isFirstGuide;
    [HideInInspector]
    public bool isFirstHide;
    [HideInInspector]
    public bool isThrowMoney;
    [HideInInspector]
    public bool isThrowMoney2;
    [HideInInspector]
    public bool isPickUpBack;
    [HideInInspector]
    public bool isEasyTouch;
    [HideInInspector]
    public bool isToolBoxAnother;
    [HideInInspector]
    public bool isChooseAnother;
    [HideInInspector]
    public bool isOpenToolsBox;

    public GameObject ClickTreasureObj;

    /// <summary>
    /// Case 17 arms this flag and case 18 clears it once a floor is found, so the scripted throw
    /// runs at most once per arming.
    /// </summary>
    private bool isCanThrow;

    void Start () {
        // Marks the first guide and registers this instance with the guide manager.
        isFirstGuide = true;
        Global.NewbinGuideMgr.TreauresGuide = this;
	}
	
	void Update () {

	}

    public void OpenForm()
    {
        isFirstHide = true;

        HidePos.SetActive(false);

        // One circle of radius 50 centred on HidePosition. isNGUI is false for scene objects like
        // this, while UI targets further down set it to true.
        List<CarveInfo> carve = new List<CarveInfo>();
        CarveInfo carveinfo = new CarveInfo();
        carveinfo.carveType = CarveFigureType.Circle;
        carveinfo.widthOrRadius = 50;
        carveinfo.id = 4;
        carveinfo.position = HidePosition.transform.position;
        carveinfo.isNGUI = false;
        carve.Add(carveinfo);

        // The next id is 1, so case 1 in OnClickDialogReturn follows with the reminder about the
        // remaining treasures.
        Global.NewbinGuideMgr.ShowDialog(gameObject, "隐藏物品~好东西当然要拿走~", 1, DialogType.MiddleDown, true, false, carve);

        // The hidden item's 2D polygon collider is enabled only after the dialog is up.
        HideTreasure2D.enabled = true;

        Global.MainFormMgr.RemoveToolBox();
    }

    public void RemoveTreasureGuide()
    {
        Global.NewbinGuideMgr.dialog.handsClick.Close();

        // Invoke calls the method by name after 0.1 s, so renaming ShowDialogForHideOver breaks it
        // without a compile error. Dialog 4 then leads into case 4.
        Invoke("ShowDialogForHideOver", 0.1f);
    }

    void ShowDialogForHideOver()
    {
        Global.NewbinGuideMgr.ShowDialog(gameObject, "拿取了隐藏物品，还有最终目标哦!找找看!", 4, DialogType.MiddleDown, true, true, null);
    }

    void OpenRoadSign()
    {
        // Activates the root first, then runs Init on each RoadSignItem. OpenClickValuedBox later
        // removes their flash and hides the root again.
        RoadSignObj.SetActive(true);

        for (int i = 0; i < SignItem.Length; i++)
        {
            SignItem[i].Init();
        }
    }

    public void OpenClickValuedBox ()
    {
        // Zeroes the velocity and plays the stand animation, so the role is halted before the
        // joystick closes.
        Global.RoleMgr.RoleModel.rigidbody2D.velocity = Vector2.zero;
        Global.RoleMgr.roleControl.roleAnim.Play("role_stand");

        for (int i = 0; i < SignItem.Length; i++)
        {
            SignItem[i].RemoveFlash();
        }

        Global.EasyTouchFormMgr.CloseNewjoystick();

        Global.MainFormMgr.RemoveToolBox();

        RoadSignObj.SetActive(false);

        List<CarveInfo> carve = new List<CarveInfo>();
        CarveInfo carveinfo = new CarveInfo();
        carveinfo.carveType = CarveFigureType.Circle;
        carveinfo.widthOrRadius = 50;
        carveinfo.id = 4;
        carveinfo.position = TreasurePosition.transform.position;
        carveinfo.isNGUI = false;
        carve.Add(carveinfo);

        // No case in OnClickDialogReturn matches 155, so a return with that id does nothing there.
        Global.NewbinGuideMgr.ShowDialog(gameObject, "这就是最终目标了!打开它!", 155, DialogType.MiddleDown, true, false, carve);
    }

    public void RemoveClickValueBox()
    {
        List<CarveInfo> carve = new List<CarveInfo>();
        CarveInfo carveinfo = new CarveInfo();
        carveinfo.carveType = CarveFigureType.Circle;
        carveinfo.widthOrRadius = 35;
        // Two NGUI circles: a start point (radius 35, id 3) and an end point (radius 30, id left
        // at its default).
        carveinfo.position = Global.StealMgr.stealForm.GuideQishiPosition.transform.position;
        carveinfo.isNGUI = true;
        carveinfo.id = 3;
        carve.Add(carveinfo);
        carveinfo = new CarveInfo();
        carveinfo.carveType = CarveFigureType.Circle;
        carveinfo.widthOrRadius = 30;
        carveinfo.position = Global.StealMgr.stealForm.GuideZhongdianPosition.transform.position;
        carveinfo.isNGUI = true;
        carve.Add(carveinfo);

        // A fresh list is assigned before filling, so positions from an earlier call are not kept.
        // The hand follows the GuidePositionItem local positions in array order.
        Global.NewbinGuideMgr.dialog.handsto.position = new List<Vector3>();
        for (int i = 0; i < Global.StealMgr.stealForm.GuidePositionItem.Length; i++)
        {
            Global.NewbinGuideMgr.dialog.handsto.position.Add(Global.StealMgr.stealForm.GuidePositionItem[i].transform.localPosition);
        }

        // Dialog 15 leads to case 15, which closes the dialog and the hand path.
        Global.NewbinGuideMgr.ShowDialog(gameObject, "小心的移出来,别碰到边缘。", 15, DialogType.LeftUp, true, true, carve);
    }

    public void OpenTreasureFoBack ()
    {
        List<CarveInfo> carve = new List<CarveInfo>();
        CarveInfo carveinfo = new CarveInfo();
        carveinfo.carveType = CarveFigureType.Circle;
        carveinfo.widthOrRadius = 40;
        carveinfo.id = 4;
        carveinfo.position = BaowuPosition.transform.position;
        carveinfo.isNGUI = false;
        carve.Add(carveinfo);

        // This also uses 15, so it ends with the same step that closes the dialog and the hands.
        Global.NewbinGuideMgr.ShowDialog(gameObject, "点WOW!成功了!赶快收好~", 15, DialogType.LeftUp, true, false, carve);
    }

    public void OpenRoadSignBack ()
    {
        Global.NewbinGuideMgr.dialog.handsClick.Close();
        // Dialog 2 leads to case 2, which reopens touch input and shows the return road signs.
        Global.NewbinGuideMgr.ShowDialog(gameObject, "撤退吧,能拿的都拿走!", 2, DialogType.MiddleDown, true, true, null);
    }

    /// <summary>
    /// Handles returns from guide dialogs, which carry the id passed to ShowDialog. Cases 9 and 14
    /// are empty, and ids with no case, such as 122, 144 and 155, do nothing.
    /// </summary>
    public void OnClickDialogReturn(byte id)
    {
        switch (id)
        {
            case 1:
                Global.NewbinGuideMgr.ShowDialog(gameObject, "场景内还有3个宝物没拿到哦!", 3, DialogType.MiddleDown, true, true, null);
                break;
            case 2:
                Global.EasyTouchFormMgr.OpenForm(false);

                RoadSignBackObj.SetActive(true);

                for (int i = 0; i < SignBackItem.Length; i++)
                {
                    SignBackItem[i].Init();
                }
                break;
            case 3:
                // Restores the new joystick and part of the toolbox, then shows the road signs.
                Global.EasyTouchFormMgr.OpenNewjoystick();
                Global.MainFormMgr.RemoveToolBox(false, true);
                OpenRoadSign();
                break;
            case 4:
                List<CarveInfo> carve = new List<CarveInfo>();
                CarveInfo carveinfo = new CarveInfo();
                carveinfo.carveType = CarveFigureType.Circle;
                carveinfo.widthOrRadius = 50;
                carveinfo.position = TreasurePosition.transform.position;
                carveinfo.isNGUI = false;
                carveinfo.id = 1;
                carve.Add(carveinfo);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "没错，那彩色物品就是我们挑战的目标了，不过……", 5, DialogType.MiddleDown, true, true, carve);
                break;
            case 5:
                // Makes the first NPC in npcControl appear and circles its current world position.
                Global.NpcMgr.npcControl[0].MakeNPCAppear(true);

                List<CarveInfo> carve1 = new List<CarveInfo>();
                CarveInfo carveinfo1 = new CarveInfo();
                carveinfo1.carveType = CarveFigureType.Circle;
                carveinfo1.widthOrRadius = 50;
                carveinfo1.position = Global.NpcMgr.npcControl[0].transform.position;
                carveinfo1.isNGUI = false;
                carve1.Add(carveinfo1);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "在那等等,有人挡路了!", 6, DialogType.MiddleDown, true, true, carve1);
                break;
            case 6:
                Global.NewbinGuideMgr.ShowDialog(gameObject, "性别：男\n速度：一般\n视野范围：短\n能力：无\n方法：跑，或者使用道具来躲开他", 7, DialogType.NpcNormal, true, true, null);
                break;
            case 7:
                Global.MainFormMgr.RemoveToolBox(true, false);

                List<CarveInfo> carve2 = new List<CarveInfo>();
                CarveInfo carveinfo2 = new CarveInfo();
                carveinfo2.carveType = CarveFigureType.Circle;
                carveinfo2.widthOrRadius = 50;
                // GuideTools is a UI element, so isNGUI is set to true here.
                carveinfo2.position = Global.MainFormMgr.mainform.GuideTools.transform.position;
                carveinfo2.isNGUI = true;
                carve2.Add(carveinfo2);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "让我们干掉…呃,引开他!", 8, DialogType.RightUp, true, true, carve2);
                break;
            case 8:
                List<CarveInfo> carve3 = new List<CarveInfo>();
                CarveInfo carveinfo3 = new CarveInfo();
                carveinfo3.carveType = CarveFigureType.Circle;
                carveinfo3.widthOrRadius = 50;
                carveinfo3.position = Global.MainFormMgr.mainform.GuideTools.transform.position;
                carveinfo3.id = 4;
                carve3.Add(carveinfo3);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "打开工具箱,看看有什么", 9, DialogType.RightUp, true, false , carve3);

                // Moves the toolbox's box collider to local z -0.52. Case 12 sets the same
                // position again.
                Global.MainFormMgr.mainform.boxCollider.transform.localPosition = new Vector3(0, 0, -0.52f);

                // Records that the toolbox step has been reached.
                isOpenToolsBox = true;
                break;
            case 9:

                break;
            case 10:
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                List<CarveInfo> carve4 = new List<CarveInfo>();
                CarveInfo carveinfo4 = new CarveInfo();
                carveinfo4.carveType = CarveFigureType.Circle;
                carveinfo4.widthOrRadius = 40;
                // GridToCoordinateXY converts grid cell (8,7) to a world point, which is circled
                // with radius 40.
                carveinfo4.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(8,7));
                carveinfo4.isNGUI = false;
                carve4.Add(carveinfo4);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "不行,太远了,敌人看不到!", 11, DialogType.RightUp, true, true, carve4);

                Global.MainFormMgr.RemoveToolBox();
                break;
            case 11:
                Global.NewbinGuideMgr.CloseDialog();
                // The role walks to grid (7.8, 7). This gameObject and the method name
                // "PickUpReturn" are passed along, so that method must keep its name.
                Global.RoleMgr.roleControl.MoveToPosition(gameObject, new Vector2(7.8f, 7), "PickUpReturn");

                break;
            case 12:
                List<CarveInfo> carve5 = new List<CarveInfo>();
                CarveInfo carveinfo5 = new CarveInfo();
                carveinfo5.carveType = CarveFigureType.Circle;
                carveinfo5.widthOrRadius = 50;
                carveinfo5.id = 4;
                carveinfo5.position = Global.MainFormMgr.mainform.GuideTools.transform.position;
                carve5.Add(carveinfo5);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "再尝试一次好了!", 144, DialogType.LeftUp, true, false, carve5);

                // Marks the retry. The toolbox collider is re-enabled and repositioned, and touch
                // input is closed, so only the toolbox is available.
                isToolBoxAnother = true;

                Global.MainFormMgr.RemoveToolBox(true, false);
                Global.MainFormMgr.mainform.boxCollider.enabled = true;
                Global.MainFormMgr.mainform.boxCollider.transform.localPosition = new Vector3(0, 0, -0.52f);
                Global.EasyTouchFormMgr.CloseForm();
                break;
            case 13:
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                Global.MainFormMgr.mainform.boxCollider.enabled = true;
                // Only toolsBoxCollider indices 1 to 3 are changed, here and in case 16, so index
                // 0 keeps its state.
                Global.MainFormMgr.mainform.toolsBoxCollider[1].enabled = true;
                Global.MainFormMgr.mainform.toolsBoxCollider[2].enabled = true;
                Global.MainFormMgr.mainform.toolsBoxCollider[3].enabled = true;
                Global.EasyTouchFormMgr.OpenForm(false);
                OpenRoadSign();
                Global.NewbinGuideMgr.ShowDialog(gameObject, "干的漂亮!趁现在,快跑!", 144, DialogType.RightUp, false);
                // This dialog has no follow-up id, so MissDialog closes it after 2.3 s. Invoke
                // calls it by name.
                Invoke("MissDialog", 2.3f);
                Global.MainFormMgr.mainform.boxCollider.enabled = true;
                break;
            case 14:
                
                break;
            case 15:
                Global.NewbinGuideMgr.CloseDialog();
                Global.NewbinGuideMgr.dialog.handsto.CloseHands();
                break;
            case 16:
                Global.MainFormMgr.mainform.boxCollider.enabled = false;
                Global.MainFormMgr.mainform.toolsBoxCollider[1].enabled = false;
                Global.MainFormMgr.mainform.toolsBoxCollider[2].enabled = false;
                Global.MainFormMgr.mainform.toolsBoxCollider[3].enabled = false;
                Global.NewbinGuideMgr.CloseDialog();
                // The colliders are disabled first, then ChooseMoney runs 0.21 s later and shows
                // the money prompt with dialog 155.
                Invoke("ChooseMoney", 0.21f);
                break;
            case 17:
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                List<CarveInfo> carve6 = new List<CarveInfo>();
                CarveInfo carveinfo6 = new CarveInfo();
                carveinfo6.carveType = CarveFigureType.Circle;
                carveinfo6.widthOrRadius = 33;
                // Grid (9.2, 5.2) is the throw target, and case 18 checks the very same point.
                carveinfo6.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f, 5.2f));
                carveinfo6.isNGUI = false;
                carveinfo6.id = 2;
                carve6.Add(carveinfo6);

                Global.NewbinGuideMgr.ShowDialog(gameObject, "再试试,这次扔到视线里吧!", 18, DialogType.ThrowMoney, true, true, carve6);

                // Main.isGuide stays set for the throw step and is cleared in case 18.
                Camera.main.GetComponent<Main>().isGuide = true;
                isCanThrow = true;
                break;
            case 18:
                // A return of 18 is ignored unless case 17 armed the flag and no throw has been
                // made since.
                if (!isCanThrow) return;
                // OverlapPointAll finds every 2D collider under the target point, and the first
                // one tagged Floor is used.
                Collider2D [] colliders = Physics2D.OverlapPointAll(new Vector2(Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f, 5.2f)).x, Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f, 5.2f)).y));
                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i].transform.CompareTag("Floor"))
                    {
                        // FloorMessager points to a target whose Floor component holds the list
                        // fl.floor.
                        Floor fl = colliders[i].transform.GetComponent<FloorMessager>().target.GetComponent<Floor>();

                        int  cou = fl.floor.Count;

                        // Clears useMoney on every floor in the list, so only the chosen floor
                        // ends up true. With three floors, for example, all three are cleared and
                        // then only fl is set.
                        for (int j = 0; j < cou; j++ )
                        {
                            fl.floor[j].useMoney = false;
                        }

                        fl.useMoney = true;
                        fl.FloorOnMouseDown(Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f, 5.2f)));

                        // If no Floor collider is found, isCanThrow stays true, but the step still
                        // moves on to case 13 below.
                        isCanThrow = false;
                        break;
                    }
                }

                Camera.main.GetComponent<Main>().isGuide = false;
                // The recursive call into case 13 re-enables the toolbox colliders and input and
                // shows the run prompt.
                OnClickDialogReturn(13);
                break;
        }
    }

    void ChooseMoney()
    {
        Global.MainFormMgr.RemoveToolBox(true, false);
        List<CarveInfo> carve7 = new List<CarveInfo>();
        CarveInfo carveinfo7 = new CarveInfo();
        carveinfo7.carveType = CarveFigureType.Circle;
        carveinfo7.widthOrRadius = 42;
        carveinfo7.id = 4;
        carveinfo7.position = Global.MainFormMgr.mainform.guideMoney.transform.position;
        carve7.Add(carveinfo7);
        
        Global.NewbinGuideMgr.ShowDialog(gameObject, "再点击一次!", 155, DialogType.LeftUp, true, false, carve7);

        // Records that this money prompt was reached.
        isChooseAnother = true;
    }

    void MissDialog()
    {
        Global.NewbinGuideMgr.CloseDialog();
    }

    void PickUpReturn()
    {
        // Runs when the walk started in case 11 ends. It stops the walk animation, then shows
        // dialog 122, which has no case above.
        Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
        List<CarveInfo> carve6 = new List<CarveInfo>();
        CarveInfo carveinfo6 = new CarveInfo();
        carveinfo6.carveType = CarveFigureType.Circle;
        carveinfo6.widthOrRadius = 43;
        carveinfo6.position = Global.MainFormMgr.mainform.GuidePickUpHand.transform.position;
        carveinfo6.isNGUI = true;
        carve6.Add(carveinfo6);

        Global.NewbinGuideMgr.ShowDialog(gameObject, "别浪费!点击小手可以捡回。", 122, DialogType.LeftUp, true, false, carve6);
        isPickUpBack = true;
    }
}
