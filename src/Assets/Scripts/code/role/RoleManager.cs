/*
 * Keeps the player character's state for one level: it loads the role prefab through
 * Global.ResourceMgr, finishes setup in a callback, and caches the RoleControl that most methods
 * drive. Tools are gated by the isCanBoxNext, isCanThrowNext, isCanPowderNext and isCanDrugNext
 * flags. A use call clears its flag, and give-up, throw or reset calls set it again. Timer moves
 * the throw animation and the box duration on by one step per call. DestroyRoleModel and
 * DeleteNailWhenEnterOther both reset tool and helper state, but only the first destroys the
 * model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleManager
{
    /// <summary>
    /// Saved by LoadRoleModel so LoadRoleCallBack can place the model, so it is assigned before
    /// LoadResource is called.
    /// </summary>
    private Vector3 RoleFirstPosition = Vector3.zero;
    public GameObject RoleModel;
    public RoleControl roleControl;
    /// <summary>
    /// 主角使用道具时的剩余时间
    /// 若为0，则没有使用道具
    /// </summary>
    public int useBoxLastTime;
    public bool isDogFoundState;

    /// <summary>
    /// DeleteNailWhenEnterOther passes each entry to NpcMgr.DestroyShadow before clearing, while
    /// DestroyRoleModel only empties the list.
    /// </summary>
    public List<GameObject> npcHelpObj = new List<GameObject>();
    /// <summary>
    /// Each isCan…Next flag is cleared when its tool starts, and while it is false the matching use
    /// call returns without effect.
    /// </summary>
    public bool isCanBoxNext = true;
    public bool isCanThrowNext = true;
    public bool isCanPowderNext = true;
    public bool isCanDrugNext = true;
    public bool isThrowToolsReady;
    public int TreasureEvaluate;
    public int DiscoveredEvaluate;
    public int seconds;

    public int ShowStarLevel;
    public int StartNum;
    public bool ClockThrowTools;
    public bool isGetFinalTreasure;
    public bool isGetBaoxiang;
    public float speedForNail = 2.5f;
    /// <summary>
    /// Timer ticks left before the throw animation gives way to role_stand; ThrowMoney sets it to
    /// 2.
    /// </summary>
    private int throwMoneyAnim;

    public bool isBoxGuide;

    public List<Vector2> rolePath = new List<Vector2>();   //更新录像将参数改为public

    public bool isCanRoleStand = true;   //用于放除exit外第四种道具时令其为false    

    public void LoadRoleModel(Vector3 vector3)
    {
        this.RoleFirstPosition = vector3;
        Global.ResourceMgr.LoadResource(false, "Prefabs/Model/", "RoleModel", LoadRoleCallBack);

        Global.NpcMgr.NpcRealizeCount = 0;
    }
    void LoadRoleCallBack(GameObject obj)
    {
        RoleModel = obj;

        RoleModel.transform.localPosition = RoleFirstPosition;
        RoleModel.SetActive(true);

        if (RoleModel == null)
        {
            Debug.LogError("Load主角出错");
        }
        roleControl = RoleModel.GetComponent<RoleControl>();
        if (roleControl == null)
        {
            Debug.Log("RoleControl获取失败");
        }
        isGetBaoxiang = false;
        isGetFinalTreasure = false;
        DiscoveredEvaluate = 0;
        roleControl.Init();
    }

    public void DestroyRoleModel()
    {
        // Without a cached RoleControl no role was loaded, so the whole reset is skipped.
        if (roleControl == null)
        {
            return;
        }
        this.useBoxLastTime = 0;
        roleControl.CancelInvoke("BoxTimer");
        isCanBoxNext = true;
        isCanThrowNext = true;
        isBoxGuide = false;
        this.ClockThrowTools = false;
        if (npcHelpObj.Count > 0)
        {
            npcHelpObj.Clear();
        }  
        Global.SceneMgr.roleFirstPosition = Vector3.zero;
        isCanPowderNext = true;
        isCanDrugNext = true;
        DiscoveredEvaluate = 0;
        Global.NpcMgr.isViewChangeLong = false;
        Global.NpcMgr.isDogTemp = false;
        isDogFoundState = false;
        isGetBaoxiang = false;
        isThrowToolsReady = false;

        isGetFinalTreasure = false;
        if (rolePath != null)
            rolePath.Clear();

        // ReInit runs on the control before its GameObject is destroyed, and the RoleModel
        // reference is then cleared.
        roleControl.ReInit();
        UnityEngine.Object.Destroy(RoleModel);
        this.RoleModel = null;
    }

    /// <summary>
    /// Resets helpers, tool flags and NPC view state when the role moves elsewhere, stops its
    /// movement and plays role_stand, but keeps the model alive.
    /// </summary>
    public void DeleteNailWhenEnterOther()
    {
        for (int i = 0; i < npcHelpObj.Count; i++)
        {
            Global.NpcMgr.DestroyShadow(npcHelpObj[i]);
        }
        npcHelpObj.Clear();
        isCanBoxNext = true;
        isCanThrowNext = true;
        this.ClockThrowTools = false;
        isThrowToolsReady = false;
        isCanDrugNext = true;
        Global.NpcMgr.isViewChangeLong = false;
        Global.NpcMgr.isDogTemp = false;
        isDogFoundState = false;
        Global.NpcMgr.viewChangeLongTime = 0;

        Global.MainFormMgr.OpenForm(false, null);

        roleControl.rigidbody2D.velocity = Vector2.zero;
        roleControl.roleAnim.Play("role_stand");
        roleControl.m_roleMoving = false;
        AddSpeedToRole(false);
        if (useBoxLastTime != 0)     //终止使用纸箱
        {
            // Give-up path: zeroes the counter, stops the box and frees isCanBoxNext.
            UseToolsByBox(false, true, true);
        }
        if (roleControl != null)     //取消药水
        {
            roleControl.UseToolsByDrug(false);
        }
    }

    /// <summary>
    /// 使用道具公共部分
    /// </summary>
    public void UseToolsByKind(ThrowTools kind, bool isBought = false)
    {
        if (this.ClockThrowTools)
        {
            return;
        }
        switch (kind)
        {
            case ThrowTools.usePowderBox:
                // Powder and drug stay spent until their flag is set again; DestroyRoleModel
                // restores both, while DeleteNailWhenEnterOther restores only the drug flag.
                if (!isCanPowderNext)
                {
                    return;
                }
                if (isCanPowderNext)
                {
                    isCanPowderNext = false;
                }
                roleControl.UseToolsByPowderBox(true);
                // Bought uses increase CRole.ToolsThrowCount and are logged as paid items, and
                // free uses are logged separately, both tagged with the scene name plus 关.
                if (isBought)
                {
                    Global.CRole.ToolsThrowCount++;
                    TalkingDataManager.UseMoneyItme("化妆箱", Global.SceneMgr.SceneNameNow + "关");
                }
                else
                {
                    TalkingDataManager.UseFreeItme("化妆箱", Global.SceneMgr.SceneNameNow + "关");
                }
                break;
            case ThrowTools.useDrug:
                if (!isCanDrugNext)
                {
                    return;
                }
                isCanDrugNext = false;
                roleControl.UseToolsByDrug(true);
                if (isBought)
                {
                    Global.CRole.ToolsThrowCount++;
                    TalkingDataManager.UseMoneyItme("无敌药水", Global.SceneMgr.SceneNameNow + "关");
                }
                else
                {
                    TalkingDataManager.UseFreeItme("无敌药水", Global.SceneMgr.SceneNameNow + "关");
                }
                break;
            // Any other kind is a thrown tool: it is marked ready and handed to SceneMgr.useTools,
            // and the throw finishes later when Floor.FloorOnMouseDown calls ThrowLater.
            default:
                if (!isCanThrowNext)
                {
                    return;
                }
                isCanThrowNext = false;
                if (roleControl != null)
                {
                    this.isThrowToolsReady = true;
                    Global.SceneMgr.useTools(kind, isBought);
                }
                break;
        }
    }

    /// <summary>
    /// 放弃使用C道具
    /// </summary>
    public void GiveUpUsingTools()
    {
        if (roleControl != null)
        {
            isCanThrowNext = true;
            this.isThrowToolsReady = false;
            Global.SceneMgr.useTools(true);
        }
    }

    /// <summary>
    /// 放弃使用A道具
    /// </summary>
    public void GiveUpUsingPowder()
    {
        roleControl.UseToolsByPowderBox(false);
    }

    /// <summary>
    /// 抛钱
    /// </summary>
    public void ThrowMoney(Vector2 position)
    {
        if (roleControl != null)
        {
            // A powder box still in effect is cancelled before throwing, but its flag stays false.
            if (!isCanPowderNext)
            {
                roleControl.UseToolsByPowderBox(false);
            }
            // Heading from world up to the target, 0–360. Vector3.Angle only gives 0–180, so
            // targets on the left become 360 minus it. Straight right (x=1,y=0) gives 90, straight
            // left gives 270, straight below gives 360-180=180, and straight above gives 360, the
            // same turn as 0.
            float angle = 0;
            float x = position.x - roleControl.transform.position.x;
            float y = position.y - roleControl.transform.position.y;
            if (x > 0)
            {
                angle = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            else
            {
                angle = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            roleControl.RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
            roleControl.roleAnim["role_throw"].speed = 1.5f;
            roleControl.roleAnim.Play("role_throw");
            // After two Timer ticks the role returns to role_stand, if isCanRoleStand allows.
            throwMoneyAnim = 2;
            isCanThrowNext = true;
        }
    }

    /// <summary>
    /// D道具
    /// </summary>
    /// <param name="isBought">是否买的</param>
    /// <param name="isGiveUp">是否放弃</param>
    /// <param name="isGiveUpByHand">是否主动放弃</param>
    public void UseToolsByBox(bool isBought = false, bool isGiveUp = false, bool isGiveUpByHand = false)
    {
        // Give-up is checked before isCanBoxNext, so it runs whether or not a box is active.
        if (isGiveUp)
        {
            useBoxLastTime = 0;
            roleControl.usToolByBox(false, isGiveUpByHand);
            roleControl.isStopBox = true;
            roleControl.CancelInvoke("BoxTimer");
            isCanBoxNext = true;
            return;
        }
        if (!isCanBoxNext)
        {
            return;
        }
        isCanBoxNext = false;
        roleControl.usToolByBox(true, false);
        useBoxLastTime = ConstPreference.USE_BOX_LASTTIME;
        if (isBought)
        {
            Global.CRole.ToolsThrowCount++;
            TalkingDataManager.UseMoneyItme("纸箱", Global.SceneMgr.SceneNameNow + "关");
        }
        else
        {
            TalkingDataManager.UseFreeItme("纸箱", Global.SceneMgr.SceneNameNow + "关");
        }
    }

    public void Timer()
    {
        // During the box guide, neither the throw animation nor the box counter advances.
        if (this.isBoxGuide)
        {
            return;
        }
        if (throwMoneyAnim > 0)
        {
            throwMoneyAnim--;
            if (throwMoneyAnim == 0 && this.isCanRoleStand)
            {
                roleControl.roleAnim.Play("role_stand");
            }
        }
        if (useBoxLastTime > 0)     //纸箱的时间控制
        {
            useBoxLastTime--;
            // The box effect is switched off with three ticks still left, and
            // MainFormMgr.BoxBeUsed is notified at zero. isCanBoxNext is not restored here, only
            // by the give-up path and the two reset methods.
            if (useBoxLastTime == 3)   //纸箱快结束的时候停止震动
            {
                roleControl.usToolByBox(false, false);
                roleControl.CancelInvoke("BoxTimer");
            }
            if (useBoxLastTime == 0)
            {
                Global.MainFormMgr.BoxBeUsed();
            }
        }
    }

    /// <summary>
    /// 使用完C道具后重置isThrowToolsReady变量
    /// </summary>
    public void ThrowLater()
    {
        this.isThrowToolsReady = false;
        Global.MainFormMgr.BeUsed();       
    }
    
    /// <summary>
    /// 记录主角路径
    /// </summary>
    public void UpdateRolePath(Vector2 vector2)
    {
        // With a cap of 3 holding [a,b,c], adding d removes a and gives [b,c,d], so this method
        // never grows the list past the cap.
        if (rolePath.Count < ConstPreference.ROLE_PATH_COUNT)
        {
            rolePath.Add(vector2);
        }
        else
        {
            rolePath.RemoveAt(0);
            rolePath.Add(vector2);
        }
    }

    /// <summary>
    /// With isAdd the role's AddSpeed becomes ConstPreference.MAX_ROLE_ADD_SPEED, otherwise 1; the
    /// radial sprite and isAddSpeed follow the same flag.
    /// </summary>
    public void AddSpeedToRole(bool isAdd = true)
    {
        Global.EasyTouchFormMgr.setRadialSpriteActive(isAdd);
        if (isAdd)
        {
            roleControl.AddSpeed = ConstPreference.MAX_ROLE_ADD_SPEED;
        }
        else
        {
            roleControl.AddSpeed = 1f;
        }
        roleControl.isAddSpeed = isAdd;
    }
}
