/*
 * Handles one map trigger, with methods for enter, leave and click events that take the trigger's
 * MapEnterance. Enter handlers set isRoleIn and copy aim, and leave handlers clear isRoleIn. The
 * click handlers GetHidder, GetTreasures and OnMouseDown act only when the game is not paused and
 * the role is inside. Teleports turn the entrance's grid position into world coordinates and call
 * SceneManager.SceneInit as a same-level move. Results go to Global managers as data records, role
 * flags, effects and forms.
 */
using UnityEngine;

// 触发对象
public class TriggarObject : MonoBehaviour
{
    public bool isRoleIn = false;
    public string aim;
    public string NeedID = string.Empty;
    private bool isPass = false;
	// Use this for initialization
	void Start () 
    {

	}
    
    // Update is called once per frame
    void Update()
    {

    }
    //触发事件 新手引导宝箱点击
    void treasureGuide()
    {
        //传送到0-1关点击宝箱引导界面
        Invoke("OpenDialog", 0.12f);
    }
    void OpenDialog()
    {
        // "(Clone)" is the suffix Unity adds to instantiated copies, so only the 0-1 level's
        // trigger opens the guide, 0.12 s after treasureGuide.
        if (transform.parent.name == "0-1(Clone)")
        {
            Global.NewbinGuideMgr.TreauresGuide.OpenClickValuedBox();
        }
    }
    void treasureGuideOff()
    {

    }
    //触发事件 2 碰撞 宝箱
    void chest(MapEnterance a)
    {
        isRoleIn = true;
        aim = a.aim;
    }
    void chestOff()
    {
        isRoleIn = false;
    }
    //触发事件 3 碰撞 场景传送
    void teleport(MapEnterance me)
    {
        // Converts grid position p to world space: x = -35 * (px - py) / 100 and y = 0.42 + 20 *
        // (px + py) / 100. For p = (200, 100) this gives (-35, 60.42).
        float x1 = -(SceneManager.BlockWidth / 2 * (me.position.x - me.position.y) / 100);
        float y1 = 0.42f + SceneManager.BlockHeight / 2 * (me.position.y + me.position.x) / 100;
        // The old layers are cleared before SceneInit runs. The role is placed at once, and
        // SceneInit also keeps the position for SceneInitLater to store as roleFirstPosition.
        Global.SceneMgr.DestroyScence(false);
        Global.SceneMgr.SceneInit(me.aim, new Vector3(x1, y1, 0), false);
        Global.SceneMgr.loadingForm.giveRolePosition = new Vector3(x1, y1, 0);
        Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(x1, y1, 0);
    }
    //触发事件 隐藏物品点击
    void hideItem(MapEnterance me)
    {
        isRoleIn = true;
        aim = me.aim;
    }
    //触发事件 通关点击
    void Export()
    {
        if (Global.RoleMgr.isGetFinalTreasure)
        {
            //打开通关界面
            Global.WinFormMgr.OpenForm();
            //暂停
            Pause.isPause = true;
            Global.MainFormMgr.CloseForm();
            Global.EasyTouchFormMgr.CloseForm();
        }
    }
    //触发事件 锁门 场景传送
    void lockeddoor(MapEnterance me)
    {
        //如果有钥匙
        if (Global.CRole.KeyExist(me.NeedID))
        {
            //如果门没有打开  拖拽
            LockedDoor ld = me.gameObject.GetComponentInChildren<LockedDoor>();
            if (ld == null)
            {
                return;
            }
            if (ld.State != (int)State.OPENED)
            {
                ld.SetClick(true, me);
            }
            //如果门打开 场景传送
            else
            {
                float x1 = -(SceneManager.BlockWidth / 2 * (me.position.x - me.position.y) / 100);
                // Same conversion as teleport, but without the 0.42 offset and without calling
                // DestroyScence first.
                float y1 = SceneManager.BlockHeight / 2 * (me.position.y + me.position.x) / 100;
                Global.SceneMgr.SceneInit(me.aim, new Vector3(x1, y1, 0), false);
                Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(x1, y1, 0);
            }
        }
        // Reached when the key is missing or after either door branch. It is skipped only when the
        // key exists and there is no LockedDoor.
        AniDoor ad = me.gameObject.GetComponentInChildren<AniDoor>();
        ad.OpenDoor();
    }
    void lockedoorexit(MapEnterance me)
    {
        LockedDoor ld = me.gameObject.GetComponentInChildren<LockedDoor>();
        if (ld == null)
        {
            return;
        }
        ld.SetClick(false, null);
    }
    //触发事件 钥匙点击
    void key(MapEnterance me)
    {
        isRoleIn = true;
        aim = me.aim;
    }
    //触发事件 碰撞离开
    void moveAway()
    {
        isRoleIn = false;
    }
    void keyAway()
    {
        isRoleIn = false;
    }
    //触发事件 点击 隐藏物品 store
    void GetHidder()
    {
        if (Pause.isPause)
        {
            return;
        }
        if (isRoleIn)
        {
            //隐藏物品音效
            Global.audioMgr.PlayAudio("HideItem", true);
            Global.RoleMgr.TreasureEvaluate++;
            Global.SceneMgr.addHideItemEff(this);
            // aim gives a 1-based level and item as digits. "2-3" records (1, 2) and "12-3"
            // records (11, 2). Other lengths record nothing.
            if (aim.Length == 3) { Global.DataMgr.ModefyHideItemData(int.Parse(aim.Substring(aim.Length - 3, 1)) - 1, int.Parse(aim.Substring(aim.Length - 1, 1)) - 1); }
            else if (aim.Length == 4) { Global.DataMgr.ModefyHideItemData(int.Parse(aim.Substring(0, 2)) - 1, int.Parse(aim.Substring(3, 1)) - 1); }
            // The tutorial's first-hidden-item guide is removed once, and the flag stops it from
            // being removed again.
            if (transform.parent.name == "0-1(Clone)" && Global.NewbinGuideMgr.TreauresGuide != null && Global.NewbinGuideMgr.TreauresGuide.isFirstHide)
            {
                Global.NewbinGuideMgr.TreauresGuide.isFirstHide = false;
                Global.NewbinGuideMgr.TreauresGuide.RemoveTreasureGuide();
            }
            gameObject.SetActive(false);
        }
    }
    //触发事件 点击  store 隐藏宝箱 exitdoor 关卡完成 timer 计时结束
    void GetTreasures()
    {
        if (Pause.isPause)
        {
            return;
        }
        if (isRoleIn)
        {
            //触发宝箱音效
            Global.audioMgr.PlayAudio("HideItem", true); 
            //判定是否隐藏该宝箱
            if (!Global.RoleMgr.isGetBaoxiang)
                return;
            // The level index comes from the leading digit or digits, so "12-3" marks level 11.
            if (aim.Length == 3) { Global.DataMgr.ModefySuccess(int.Parse(aim.Substring(0, 1)) - 1); }
            else if (aim.Length == 4) { Global.DataMgr.ModefySuccess(int.Parse(aim.Substring(0, 2)) - 1); }
            if (transform.parent.name == "0-1(Clone)") { Global.NewbinGuideMgr.TreauresGuide.OpenRoadSignBack(); }
            Global.SceneMgr.addHideItemEff(this);
            gameObject.SetActive(false);
            isPass = true;
            Global.RoleMgr.isGetFinalTreasure = true;
            // GameObject.Find returns only active objects. Hiding door1 and showing door2 displays
            // the exit as open, and Passed is set only when ExitDoor is found.
            GameObject fa = GameObject.Find("ExitDoor");
            if (fa != null)
            {
                
                Global.CRole.Passed = true;
                GameObject door1 = fa.transform.FindChild("door1").gameObject;
                GameObject door2 = fa.transform.FindChild("door2").gameObject;
                if (door1 != null)
                {
                    door1.SetActive(false);
                }
                if (door2 != null)
                {
                    door2.SetActive(true);
                }
            }
            else
            {
                Debug.LogError("ExitDoor获取失败");
            }
        }
    }


    void OnMouseDown()
    {
        if (Pause.isPause)
        {
            return;
        }
        if (isRoleIn)
        {
            // A key click hides the key, and a chest click opens the steal form. Hidden-item and
            // pass-item clicks do nothing here.
            switch (gameObject.GetComponent<MapEnterance>().eventType)
            {
                case MapEnterance.type.隐藏物品:
                    break;
                case MapEnterance.type.钥匙:
                    Global.SceneMgr.addHideItemEff(this);
                    gameObject.SetActive(false);
                    break;
                case MapEnterance.type.宝箱:
                    //宝箱音效
                    Global.audioMgr.PlayAudio("baoxiang", true);
                    Global.StealMgr.OpenForm(false);
                    break;
                case MapEnterance.type.通过物品:
                    break;
            }
        }
    }
}
