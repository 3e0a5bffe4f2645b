/*
 * Builds a game scene from a map prefab and can audit it afterwards. draw stores the map data and
 * the new-scene flag, then asks the resource manager for the prefab. DrawSceneCallBack runs with
 * the loaded object and does the main work: it sizes the map grid, sets up entrances, cameras and
 * televisions from the player's progress, and starts one floor coroutine per grid cell. It then
 * turns each NpcMsg path into world points for NpcMgr, runs CheckSceneBug, and ends with NPCs and
 * Pause frozen, which CloseLoadingForm undoes. The useTools overloads pass tool use on to the
 * floor list, while addHideItemEff and AddHideCallBack share triggerObj to play a pickup effect
 * and grant the key or hidden item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CStructs;

/// <summary>
/// Public fields are Unity-serialized; mMapData, mNewScene and triggerObj carry state from a
/// request method to the load callback that later reads it.
/// </summary>
public class SceneDraw : MonoBehaviour
{

    public GameObject bg;
    public UIAtlas ua;
    public GameObject og;
    public GameObject[] mapObj;

    /// <summary>
    /// Parent for the loaded map prefab; DrawSceneCallBack has to reach it as this.obj because its
    /// own parameter is also named obj.
    /// </summary>
    public GameObject obj;
    public GameObject box;
    /// <summary>
    /// Container for pickup effects: addHideItemEff destroys all of its children before loading a
    /// new effect, and AddHideCallBack parents the new effect here.
    /// </summary>
    public GameObject movingObj;
    //存放地板
    public List<Floor> floor;
    public GameObject background;

    public GameObject loadingAnim;

    /// <summary>
    /// Map data passed to draw; DrawSceneCallBack writes Size and Map into it, and CheckSceneBug is
    /// given its MapId.
    /// </summary>
    private MapData mMapData;
    /// <summary>
    /// New-scene flag from draw: the callback places the role only when it is true, and
    /// CloseLoadingForm passes the same choice to OpenForm.
    /// </summary>
    private bool mNewScene;
    /// <summary>
    /// 界面和数据关联处理需要保存一下
    /// </summary>
    private TriggarObject triggerObj;
    void Start()
    {
        loadingAnim.SetActive(true);
    }

    void Update()
    {

    }

    //绘制场景
    public void draw(MapData md, bool newscene)
    {
        mMapData = md;
        mNewScene = newscene;
        // DrawSceneCallBack gets the prefab through this callback and reads mMapData and
        // mNewScene, so both are assigned before the request is made.
        Global.ResourceMgr.LoadResource(false, "GameScene/", md.MapId, DrawSceneCallBack, false);
        Global.SceneMgr.loadingForm.SetProgressBar(0.05f, 0);
    }
    /// <summary>
    /// Runs once the map prefab is loaded; the steps stay in this order because later ones depend
    /// on earlier ones. For example, CheckSceneBug reads the NpcTelevision fields set by the TV
    /// wiring, and it only sees entrances still active after the progress checks.
    /// </summary>
    private void DrawSceneCallBack(GameObject obj)
    {
        #region 加载地图
        Global.SceneMgr.loadingForm.SetProgressBar(0.1f, 0);
        // this.obj is the field and obj is the new map instance; setting transform.parent keeps
        // the map's world position.
        obj.transform.parent = this.obj.transform;
        SceneMsg smg = obj.GetComponent<SceneMsg>();

        // A fresh empty floor list replaces any list from an earlier scene; each LoadAFloor
        // coroutine is later handed this SceneDraw.
        floor = new List<Floor>();

        // SceneMsg.map supplies the grid size, cast to ushort; Map is allocated x by y, and x and
        // y are passed swapped to LoadSceneFloors below.
        ushort x = (ushort)smg.map.x;
        ushort y = (ushort)smg.map.y;
        mMapData.Size = new ushort[2] { x, y };
        mMapData.Map = new ushort[x, y];

        #region 加载传送门，宝箱之类的东西
        // Grid coordinates from every entrance's delete array are gathered here, whatever the
        // event type, for the floor loader; needDeleteCollider later unboxes each entry as a
        // Vector2.
        System.Collections.ArrayList deleteColliderList = new System.Collections.ArrayList();
        MapEnterance[] enterances = obj.GetComponentsInChildren<MapEnterance>();
        for (int i = 0; i < enterances.Length; i++)
        {
            // Every entrance gets a TriggarObject; each type block below tests the same eventType,
            // so at most one of them matches a given entrance.
            enterances[i].gameObject.AddComponent<TriggarObject>();
            // Entrances switched off by these progress checks stay inactive. CheckSceneBug uses
            // GetComponentsInChildren, which skips inactive objects, so it does not audit them.
            if (enterances[i].eventType == MapEnterance.type.钥匙)
            {
                //已经得到的钥匙不再展示
                if (Global.CRole.KeyExist(enterances[i].aim))
                {
                    enterances[i].gameObject.SetActive(false);
                }
            }
            if (enterances[i].eventType == MapEnterance.type.隐藏物品)
            {
                // The tag is set before the progress check, so even an item that is about to be
                // hidden gets it.
                enterances[i].tag = "HiddenTreasures";
                if (Global.CRole.HideItemExist(enterances[i].aim))
                {
                    enterances[i].gameObject.SetActive(false);
                }
            }
            if (enterances[i].eventType == MapEnterance.type.通过物品)
            {
                enterances[i].transform.tag = "Treasures";
                // Pass items are hidden by one role-wide flag, isGetFinalTreasure, not by their
                // aim.
                if (Global.RoleMgr.isGetFinalTreasure)
                {
                    enterances[i].gameObject.SetActive(false);
                }
            }
            if (enterances[i].eventType == MapEnterance.type.起点)
            {
                // The start point places the role only on a new scene; otherwise this entrance is
                // left untouched.
                if (mNewScene)
                {
                    // A grid position of (0,0) means the entrance's own world position is used.
                    // Any other value is converted with GridToCoordinateXY, and the same point is
                    // stored as roleFirstPosition and used to load the role model.
                    if (enterances[i].position == new Vector2(0, 0))
                    {
                        Global.SceneMgr.roleFirstPosition = enterances[i].transform.position;
                        Global.RoleMgr.LoadRoleModel(enterances[i].transform.position);
                    }
                    else
                    {
                        Global.SceneMgr.roleFirstPosition = Global.CNPCMgr.GridToCoordinateXY(enterances[i].position);
                        Global.RoleMgr.LoadRoleModel(Global.CNPCMgr.GridToCoordinateXY(enterances[i].position));
                    }
                }
            }
            if (enterances[i].eventType == MapEnterance.type.宝箱)
            {
                // Chests are retagged none and given SendMySelf; like pass items, they are hidden
                // by a single role flag, isGetBaoxiang, not per chest.
                enterances[i].transform.tag = "none";
                enterances[i].gameObject.AddComponent<SendMySelf>();
                //已经领取过的宝箱不再展示
                if (Global.RoleMgr.isGetBaoxiang)
                {
                    enterances[i].gameObject.SetActive(false);
                }
            }
            if (enterances[i].eventType == MapEnterance.type.出口)
            {
                enterances[i].transform.tag = "none";
            }
            // A locked door needs children named Enter, DoorArea and Area2. Each gets its own
            // component whose target is the door root, which holds AniDoor.
            if (enterances[i].eventType == MapEnterance.type.锁着的门)
            {

                GameObject mEnterTrig = enterances[i].gameObject;
                AniDoor aniDoor = mEnterTrig.AddComponent<AniDoor>();

                GameObject subOb1 = mEnterTrig.transform.FindChild("Enter").gameObject;
                EnterDoor enterDoor = subOb1.AddComponent<EnterDoor>();
                enterDoor.target = mEnterTrig;

                GameObject subOb2 = mEnterTrig.transform.FindChild("DoorArea").gameObject;
                TouchDoor touchDoor = subOb2.AddComponent<TouchDoor>();
                touchDoor.target = mEnterTrig;

                GameObject subOb3 = mEnterTrig.transform.FindChild("Area2").gameObject;
                ClickDoor clickDoor = subOb3.AddComponent<ClickDoor>();
                clickDoor.target = mEnterTrig;

                // For a door whose aim the role has already unlocked, the three components are
                // driven at once, in the order AniDoor.Init, TouchDoor.ClickDoor,
                // ClickDoor.OpenDoor.
                if (Global.CRole.DoorUnlocked(enterances[i].aim))
                {
                    aniDoor.Init();
                    touchDoor.ClickDoor();
                    clickDoor.OpenDoor();
                }
            }
            // A null delete array is skipped; otherwise every entry is appended, so a cell listed
            // by several entrances appears several times.
            if (enterances[i].delete != null)
            {
                for (int d = 0; d < enterances[i].delete.Length; d++)
                {
                    deleteColliderList.Add(enterances[i].delete[d]);
                }
            }
        }
        // Each CameraID is expected to have a child named NpcCamera, which receives an NpcCamera
        // component.
        CameraID[] CameraIDs = obj.GetComponentsInChildren<CameraID>();
        for (int i = 0; i < CameraIDs.Length; i++)
        {
            GameObject cameraOb = CameraIDs[i].transform.FindChild("NpcCamera").gameObject;
            if (cameraOb != null)
            {
                cameraOb.AddComponent<NpcCamera>();
            }
        }
        TV[] tVs = obj.GetComponentsInChildren<TV>();
        for (int i = 0; i < tVs.Length; i++)
        {
            // The Television child of each TV gets NpcTelevision, and the first CircleCollider2D
            // among its children gets RespomseAera, aimed back at the television.
            GameObject tvOb = tVs[i].transform.FindChild("Television").gameObject;
            if (tvOb != null)
            {
                tvOb.AddComponent<NpcTelevision>();

                GameObject backGround = tvOb.GetComponentInChildren<CircleCollider2D>().gameObject;
                if (backGround != null)
                {
                    backGround.AddComponent<RespomseAera>();
                    backGround.GetComponent<RespomseAera>().target = tvOb;
                }

                NpcTelevision npcTelevision = tvOb.GetComponent<NpcTelevision>();
                // The Effect sprite starts hidden; the countdown sprite TvTime_daojishi is
                // optional and hidden when present, while the optional Tvshengbo sprite is
                // switched on.
                npcTelevision.TVeffect = npcTelevision.transform.FindChild("Effect").GetComponent<SpriteRenderer>();
                npcTelevision.TVeffect.enabled = false;
                Transform tmpFind = npcTelevision.transform.FindChild("TvTime_daojishi");
                npcTelevision.spTime = tmpFind != null ? tmpFind.GetComponent<SpriteRenderer>() : null;
                if (tmpFind != null)
                {
                    npcTelevision.spTime = tmpFind.GetComponent<SpriteRenderer>();
                    npcTelevision.spTime.enabled = false;
                }
                Transform tmpShengbo = npcTelevision.transform.FindChild("Tvshengbo");
                if (tmpShengbo != null)
                {
                    npcTelevision.spShengbo = tmpShengbo.GetComponent<SpriteRenderer>();
                    npcTelevision.spShengbo.enabled = true;
                }
                // clickArea is the PolygonCollider2D on the TVPress child; responArea is the first
                // CircleCollider2D in the children, the same one RespomseAera was added to, and it
                // starts disabled.
                npcTelevision.clickArea = npcTelevision.GetComponentInChildren<TVPress>().
                    GetComponent<PolygonCollider2D>();
                npcTelevision.responArea = npcTelevision.GetComponentInChildren<CircleCollider2D>();
                npcTelevision.responArea.enabled = false;
            }
        }
        // Every DoorSign keeps its local x and y but gets local z 200.
        DoorSign[] doorSigns = obj.GetComponentsInChildren<DoorSign>();
        for (int i = 0; i < doorSigns.Length; i++)
        {
            doorSigns[i].transform.localPosition = new Vector3(doorSigns[i].transform.localPosition.x,
                doorSigns[i].transform.localPosition.y, 200);
        }

        //如果已经拿到最后的宝物，则关闭大门
        if (Global.RoleMgr.isGetFinalTreasure)
        {
            // GameObject.Find searches the whole scene, not just the new map; when ExitDoor
            // exists, its door1 child is hidden and door2 is shown.
            GameObject mExitDoor = GameObject.Find("ExitDoor");
            if (mExitDoor != null)
            {
                GameObject closeDoor = mExitDoor.transform.FindChild("door1").gameObject;
                GameObject openDoor = mExitDoor.transform.FindChild("door2").gameObject;
                if (closeDoor != null)
                {
                    closeDoor.SetActive(false);
                }
                if (openDoor != null)
                {
                    openDoor.SetActive(true);
                }
            }
        }
        #endregion

        #region 加载房屋地板
        // y goes in as the width and x as the height: a map with x=10 and y=6 gives w=6, h=10 and
        // 60 floor coroutines.
        LoadSceneFloors(y, x, deleteColliderList);
        #endregion

        #region 加载Npc
        // Each NpcMsg object must also carry an NpcBase, which supplies the type, speeds, wall
        // crossing, camera id and tool flags copied into a fresh NpcTypeDetailInfo.
        NpcMsg[] npcs = obj.GetComponentsInChildren<NpcMsg>();
        for (int i = 0, count = npcs.Length; i < count; i++)
        {
            CStructs.NpcTypeDetailInfo npcInfo;
            npcInfo = new CStructs.NpcTypeDetailInfo();
            NpcBase mNpcBase = npcs[i].gameObject.GetComponent<NpcBase>();
            npcInfo.isAcrossWall = mNpcBase.isAcrossWall;
            npcInfo.moveSpeed = mNpcBase.moveSpeed;
            npcInfo.npcType = mNpcBase.m_npcType;
            npcInfo.pursueSpeed = mNpcBase.pursueSpeed;
            npcInfo.CameraId = mNpcBase.CameraId;

            // The path needs at least one point, since its first and last entries are read
            // directly.
            Vector2[] temPath = npcs[i].path;
            int end = temPath.Length;
            List<Vector2> samples = new List<Vector2>();
            // The loop flag comes from the untrimmed path: first and last points within 0.01 of
            // each other make it a circle, even if the pause trimming below shortens the path.
            bool flag = false;
            //如果首尾两个点相同，则是圆环巡逻路线
            if (Vector3.Distance(temPath[0], temPath[end - 1]) < 0.01f)
            {
                flag = true;
            }
            // Repeated points at the end of the path encode a pause. Three equal last points set
            // isPause and drop two of them; four equal set isPause2 and drop three. For example,
            // [A,B,C,C,C] gives isPause and samples A,B,C, while [A,B,C,C,C,C] gives isPause2 and
            // also A,B,C. Fewer repeats, or fewer than four points, leave the path unchanged.
            npcInfo.isPause = false;
            if (end >= 4 && temPath[end - 1] == temPath[end - 2] &&
                temPath[end - 2] == temPath[end - 3])
            {
                if (temPath[end - 3] == temPath[end - 4])
                {
                    npcInfo.isPause2 = true;
                    end -= 3;
                }
                else
                {
                    npcInfo.isPause = true;
                    end -= 2;
                }
            }

            for (int j = 0; j < end; j++)
            {
                Vector2 temp = temPath[j];

                // Grid points become world points through an isometric mapping. x moves with gy -
                // gx and y with gx + gy, each step being half a block divided by 100, and y is
                // offset by 0.37. Grid (2,1) gives x = -(BlockWidth/2)/100 and y = 0.37 +
                // 3*(BlockHeight/2)/100.
                samples.Add(new Vector2(-SceneManager.BlockWidth / 2 * (temp.x - temp.y) / 100, (0.37f + SceneManager.BlockHeight / 2 * (temp.y + temp.x) / 100)));
            }

            npcInfo.pathGather = samples;
            npcInfo.isCircle = flag;
            npcInfo.npcToolsType.isBoneEffective = mNpcBase.isBoneEffective;
            npcInfo.npcToolsType.isBoxEffective = mNpcBase.isBoxEffective;
            npcInfo.npcToolsType.isFlowerEffective = mNpcBase.isFlowerEffective;
            npcInfo.npcToolsType.isMedicineEffective = mNpcBase.isMedicineEffective;
            npcInfo.npcToolsType.isMoneyEffective = mNpcBase.isMoneyEffective;
            npcInfo.npcToolsType.isNeedleEffective = mNpcBase.isNeedleEffective;
            npcInfo.npcToolsType.isPoisonEffective = mNpcBase.isPoisonEffective;
            npcInfo.npcToolsType.isPretendEffective = mNpcBase.isPretendEffective;
            // The completed info is handed to NpcMgr one NPC at a time, inside the loop.
            Global.NpcMgr.LoadNpcModel(npcInfo);
        }

        // Camera data is loaded only after every NPC on the map has been handed to NpcMgr.
        CameraData.LoadDataFormMap();
        #endregion

        //检查场景中的bug
        CheckSceneBug(mMapData.MapId, obj);
        #endregion

        // Loading ends with every NPC stopped and Pause.isStop set; CloseLoadingForm clears both.
        Global.SceneMgr.loadingForm.SetProgressBar(0.05f, 0);
        Global.NpcMgr.SetAllNpcStop(true);
        Pause.isStop = true;
    }

    /// <summary>
    /// Undoes the freeze set at the end of DrawSceneCallBack, opens the EasyTouch form with
    /// mNewScene's value and hides the loading form.
    /// </summary>
    private void CloseLoadingForm()
    {
        //加载完成，关闭占位的加载界面，并显示人物信息
        Global.NpcMgr.SetAllNpcStop(false);
        Pause.isStop = false;
        if (mNewScene)
        {
            Global.EasyTouchFormMgr.OpenForm(true);
        }
        else
        {
            Global.EasyTouchFormMgr.OpenForm(false);
        }
        Global.SceneMgr.loadingForm.SetFormActive(false, string.Empty);
    }
    /// <summary>
    /// 加载场景的地板
    /// </summary>
    /// <param name="w"></param>
    /// <param name="h"></param>
    private void LoadSceneFloors(int w, int h, ArrayList deleteColliderList)
    {
        // 0.8 is split evenly over the w*h cells and passed to each coroutine; 6 by 10 gives
        // 0.8/60, about 0.0133. The product is taken in float, so a zero size gives Infinity
        // instead of an exception, and the loops then run no iterations.
        float deltaTime = 0.8f / ((float)w * (float)h);
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                // Each cell gets its own new GameObject with a CreateFloor component, but the
                // coroutine is started on this SceneDraw, so it stops if this component's object
                // is deactivated or destroyed.
                GameObject mcomponent = new GameObject();
                mcomponent.AddComponent<CreateFloor>();
                CreateFloor mcr = mcomponent.GetComponent<CreateFloor>();
                if (mcr != null)
                {
                    StartCoroutine(mcr.LoadAFloor(x, y, w, h, deltaTime, deleteColliderList, this));
                }
            }
        }
    }
    /// <summary>
    /// Passes a thrown tool on to every floor, and each floor also receives the whole list. Nothing
    /// happens before the first map load, while floor is still null, and the count is read once
    /// before the loop.
    /// </summary>
    public void useTools(ThrowTools tt, bool isBought)
    {
        if (floor != null)
        {
            int count = floor.Count;
            for (int f = 0; f < count; f++)
            {
                floor[f].useTools(floor, tt, isBought);
            }
        }
    }

    /// <summary>
    /// Only a give-up clears useMoney on every floor; with false the loop runs but changes nothing.
    /// </summary>
    public void useTools(bool isGiveUp)
    {
        if (floor != null)
        {
            int count = floor.Count;
            for (int f = 0; f < count; f++)
            {
                if (isGiveUp)
                {
                    floor[f].useMoney = false;
                }
            }
        }
    }

    /// <summary>
    /// 增加拾取隐藏物品的效果
    /// </summary>
    public void addHideItemEff(TriggarObject to)
    {
        // Old effects are removed first, and Destroy takes effect at the end of the frame. The
        // trigger is kept in triggerObj for AddHideCallBack, so only one pickup can be pending: a
        // second call before the prefab arrives replaces it.
        foreach (Transform tt in movingObj.transform)
        {
            Destroy(tt.gameObject);
        }
        triggerObj = to;
        DownLoadCallback hanle;
        hanle = AddHideCallBack;
        Global.ResourceMgr.LoadResource(false, "Prefabs/Effect/", "8", hanle, false);

    }
    /// <summary>
    /// Receives the effect prefab, registers it in NpcMgr.AddObjectForScene, parents it under
    /// movingObj and starts an ObjectChaser. The chaser moves from the trigger's grid cell towards
    /// the role model and carries the trigger's aim as its message; the method then grants the item
    /// that aim names.
    /// </summary>
    private void AddHideCallBack(GameObject got)
    {
        Global.NpcMgr.AddObjectForScene.Add(got);
        got.transform.parent = movingObj.transform;
        ObjectChaser oc = got.GetComponent<ObjectChaser>();
        // Speed 0.05, threshold 0.1, startTime 1 and endTime 0.7 are the same for every pickup;
        // begin is called only after all fields and the position are set.
        oc.aimObj = Global.RoleMgr.RoleModel;
        oc.speed = 0.05f;
        oc.therhold = 0.1f;
        oc.message = triggerObj.aim;
        // The start point is the MapEnterance grid position converted to world space, with z
        // forced to 0.
        Vector2 v2 = triggerObj.gameObject.GetComponent<MapEnterance>().position;
        v2 = Global.CNPCMgr.GridToCoordinateXY(v2);
        got.transform.position = new Vector3(v2.x, v2.y, 0);
        oc.startTime = 1f;
        oc.endTime = 0.7f;
        oc.begin();

        #region 增加对应物品
        // An aim containing key loses its first three characters and the rest is parsed, so key5
        // gives AddKey(5). int.Parse throws on anything non-numeric, and only values above 0 are
        // granted.
        string tmpaim = triggerObj.aim;
        if (triggerObj.aim.Contains("key"))
        {
            tmpaim = tmpaim.Remove(0, 3);
            int hkey = int.Parse(tmpaim);
            if (hkey > 0)
            {
                Global.CRole.AddKey(hkey);
            }
        }
        // For hidden items, a tmpaim of 3 or 4 characters keeps only its last character (2 or 3
        // are removed); other lengths are parsed whole. tmpaim has already lost a key prefix
        // above, so key12 arrives here as 12 and, on a hidden item, is also passed to AddHideItem.
        if (triggerObj.gameObject.GetComponent<MapEnterance>().eventType == MapEnterance.type.隐藏物品)
        {
            if (tmpaim.Length == 3)
            {
                tmpaim = tmpaim.Remove(0, 2);
            }
            else if (tmpaim.Length == 4)
            {
                tmpaim = tmpaim.Remove(0, 3);
            }
            int hhideItem = int.Parse(tmpaim);

            if (hhideItem > 0)
            {
                Global.CRole.AddHideItem(hhideItem);
            }
        }
        #endregion

    }

    /// <summary>
    /// Linear search of the delete list. Each stored Vector2 is rounded with Convert.ToInt32, which
    /// rounds to the nearest integer with halves going to even, so (2.5, 3) matches cell (2,3). An
    /// empty list returns false.
    /// </summary>
    public bool needDeleteCollider(ArrayList list, int x, int y)
    {
        for (int a = 0; a < list.Count; a++)
        {
            Vector2 v2 = (Vector2)list[a];
            if (x == System.Convert.ToInt32(v2.x) && y == System.Convert.ToInt32(v2.y))
            {
                return true;
            }
        }
        return false;
    }

    #region 场景中的bug检测
    /// <summary>
    /// Audits the loaded map only when CheckBug is set on the main camera's Main component. Each
    /// problem is logged as an error numbered by bugCount and prefixed with the map id, followed by
    /// a pass line or the total.
    /// </summary>
    public void CheckSceneBug(string pass, GameObject obj)
    {
        int bugCount = 0;
        //增加自动检测的标志
        if (!Camera.main.GetComponent<Main>().CheckBug)
        {
            return;
        }

        // Each entrance type has its own collider rules; most require a trigger PolygonCollider2D
        // on the entrance itself.
        MapEnterance[] enterances = obj.GetComponentsInChildren<MapEnterance>();
        for (int i = 0, count = enterances.Length; i < count; i++)
        {
            if (enterances[i].eventType == MapEnterance.type.传送门)
            {
                PolygonCollider2D cs = enterances[i].GetComponent<PolygonCollider2D>();
                if (cs != null)
                {
                    if (!cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":传送门" + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":传送门" + enterances[i].name + "的碰撞盒没有或者获取失败");
                }
                // Portal aims are compared by character code: the last character of aim must be
                // one above or one below the last character of the map id. A map id ending in 3
                // accepts aims ending in 2 or 4.
                int temp1 = pass[pass.Length - 1];
                int temp2 = enterances[i].aim[enterances[i].aim.Length - 1];
                if (temp1 + 1 != temp2 && temp1 - 1 != temp2)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":传送门" + enterances[i].name + "填写的aim不对！");
                }
            }
            if (enterances[i].eventType == MapEnterance.type.宝箱)
            {
                PolygonCollider2D cs = enterances[i].GetComponent<PolygonCollider2D>();
                if (cs != null)
                {
                    if (!cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":宝箱 " + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":宝箱 " + enterances[i].name + "的碰撞盒没有或者获取失败");
                }
                SendMySelf sendMyself = enterances[i].GetComponent<SendMySelf>();
                if (sendMyself == null)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":宝箱 " + enterances[i].name + "的SendMySelf类获取失败！");
                }
            }
            if (enterances[i].eventType == MapEnterance.type.起点)
            {
                // The start point needs at least three delete cells, and its EdgeCollider2D, on
                // itself or a child, must be solid rather than a trigger.
                if (enterances[i].delete.Length < 3)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":起点" + enterances[i].name + "消除的地板格子太少或没有（delete），要大于2个！");
                }
                EdgeCollider2D cs = enterances[i].GetComponent<EdgeCollider2D>();
                if (cs == null)
                {
                    cs = enterances[i].GetComponentInChildren<EdgeCollider2D>();
                }
                if (cs == null)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":起点" + enterances[i].name + "找不到边缘碰撞盒！（EdgeCollider2D）");
                }
                else
                {
                    if (cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":起点 " + enterances[i].name + "的EdgeCollider的isTrigger应该为false！");
                    }
                }
            }
            if (enterances[i].eventType == MapEnterance.type.隐藏物品)
            {
                // A hidden item may use a PolygonCollider2D, which must be a trigger, or else a
                // CircleCollider2D, whose trigger flag is not checked; either may sit on a child.
                PolygonCollider2D polygon = enterances[i].GetComponent<PolygonCollider2D>();
                if (polygon == null)
                {
                    polygon = enterances[i].GetComponentInChildren<PolygonCollider2D>();
                }
                if (polygon != null)
                {
                    if (!polygon.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":隐藏物品 " + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else
                {
                    CircleCollider2D circle = enterances[i].GetComponent<CircleCollider2D>();
                    if (circle == null)
                    {
                        circle = enterances[i].GetComponentInChildren<CircleCollider2D>();
                    }
                    if (circle == null)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":隐藏物品 " + enterances[i].name + "的碰撞盒没有或者获取失败");
                    }
                }

                // A zero grid position counts as not filled in, since AddHideCallBack places the
                // pickup effect from this value.
                if (enterances[i].position == Vector2.zero)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":隐藏物品" + enterances[i].name + "的position没填写！");
                }
                if (!enterances[i].CompareTag("HiddenTreasures"))
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":隐藏物品" + enterances[i].name + "的Tag标签HiddenTreasures没改！");
                }
            }
            if (enterances[i].eventType == MapEnterance.type.钥匙)
            {
                PolygonCollider2D cs = enterances[i].GetComponent<PolygonCollider2D>();
                if (cs != null)
                {
                    if (!cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":钥匙" + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":钥匙 " + enterances[i].name + "的碰撞盒没有或者获取失败");
                }
            }
            if (enterances[i].eventType == MapEnterance.type.锁着的门)
            {
                // For locked doors, a child EdgeCollider2D and the Area2 polygon are flagged when
                // they are triggers, while the Enter and DoorArea polygons are flagged when they
                // are not.
                EdgeCollider2D cs = enterances[i].GetComponentInChildren<EdgeCollider2D>();
                if (cs != null)
                {
                    if (cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":锁着的门 " + enterances[i].name + "的EdgeCollider的isTrigger应该为false！");
                    }
                }
                GameObject area2 = enterances[i].transform.FindChild("Area2").gameObject;
                if (area2 != null)
                {
                    if (area2.GetComponent<PolygonCollider2D>().isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":锁着的门 " + enterances[i].name + "的Area2的PolygonCollider2D应该为false！");
                    }
                }
                GameObject enter = enterances[i].transform.FindChild("Enter").gameObject;
                if (enter != null)
                {
                    if (!enter.GetComponent<PolygonCollider2D>().isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":锁着的门 " + enterances[i].name + "的Enter的PolygonCollider2D应该为false！");
                    }
                }
                GameObject door = enterances[i].transform.FindChild("DoorArea").gameObject;
                if (door != null)
                {
                    if (!door.GetComponent<PolygonCollider2D>().isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":锁着的门 " + enterances[i].name + "的DoorArea的PolygonCollider2D应该为false！");
                    }
                }
            }
            if (enterances[i].eventType == MapEnterance.type.出口)
            {
                PolygonCollider2D cs = enterances[i].GetComponent<PolygonCollider2D>();
                if (cs != null)
                {
                    if (!cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":出口" + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":出口" + enterances[i].name + "的碰撞盒没有或者获取失败");
                }
            }
            // A pass item with no PolygonCollider2D is accepted if it has a CircleCollider2D,
            // whose trigger flag is not checked.
            if (enterances[i].eventType == MapEnterance.type.通过物品)
            {
                PolygonCollider2D cs = enterances[i].GetComponent<PolygonCollider2D>();
                CircleCollider2D cs2 = enterances[i].GetComponent<CircleCollider2D>();
                if (cs != null)
                {
                    if (!cs.isTrigger)
                    {
                        bugCount += 1;
                        Debug.LogError(bugCount + "." + pass + ":通过物品" + enterances[i].name + "的碰撞盒isTrigger应该为True！");
                    }
                }
                else if (cs2 == null)
                {
                    bugCount += 1;
                    Debug.LogError(bugCount + "." + pass + ":通过物品" + enterances[i].name + "的碰撞盒没有或者获取失败");
                }
            }
        }

        #region  先检查普通电视
        // A map with no televisions is logged as information and not counted. These checks read
        // TVeffect and responArea, which DrawSceneCallBack fills in, so they must run after that
        // wiring.
        TV[] tv = obj.GetComponentsInChildren<TV>();
        if (tv.Length == 0)
        {
            Debug.Log("自动化检测：场景" + pass + "没有电视机");
        }
        for (int nTv = 0; nTv < tv.Length; nTv++)
        {
            // Each TV root must be Untagged. The Effect and ResponseArea colliders must be
            // disabled triggers tagged TV, and TVOpen must be tagged TV with an enabled trigger
            // polygon.
            if (!tv[nTv].CompareTag("Untagged"))
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的Tag标签没改成Untagged！");
            }
            NpcTelevision npcTelevision = tv[nTv].GetComponentInChildren<NpcTelevision>();
            if (npcTelevision.TVeffect.enabled)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的Effect图片打钩了！（应该不打）");
            }
            if (npcTelevision.TVeffect.GetComponent<PolygonCollider2D>().enabled)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的Effect的碰撞盒PolygonCollider2D打钩了！（应该不打）");
            }
            if (!npcTelevision.TVeffect.GetComponent<PolygonCollider2D>().isTrigger)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的Effect的碰撞盒PolygonCollider2D的isTrigger没打钩！");
            }
            if (npcTelevision.TVeffect.tag != "TV")
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的Effect的Tag标签没改成TV！");
            }
            if (npcTelevision.responArea.enabled)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的ResponseArea的碰撞盒CircleCollider2D打钩了！（应该不打）");
            }
            if (!npcTelevision.responArea.isTrigger)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的ResponseArea的碰撞盒CircleCollider2D的isTrigger没打钩！");
            }
            if (npcTelevision.responArea.tag != "TV")
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的ResponseArea的Tag标签没改成TV！");
            }

            TVOpen tvOpen = npcTelevision.GetComponentInChildren<TVOpen>();
            if (tvOpen.tag != "TV")
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的TvOpen的Tag标签没改成TV！");
            }
            if (!tvOpen.GetComponent<PolygonCollider2D>().enabled)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的TvOpen的碰撞盒PolygonCollider2D没打钩！");
            }
            if (!tvOpen.GetComponent<PolygonCollider2D>().isTrigger)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":电视机" + tv[nTv].name + "的TvOpen的碰撞盒PolygonCollider2D的isTrigger没打钩！");
            }
        }
        #endregion

        #region  先检查摄像头
        CameraID[] cameraIds = obj.GetComponentsInChildren<CameraID>();
        if (cameraIds.Length == 0)
        {
            Debug.Log("自动化检测：场景" + pass + "没有摄像头");
        }

        for (int nCam = 0; nCam < cameraIds.Length; nCam++)
        {
            // A camera id of 0 counts as not filled in, and the NPCCameraBox child must carry a
            // tag other than Untagged.
            if (cameraIds[nCam].NpcCameraId == 0)
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":摄像头" + cameraIds[nCam].name + "的NpcCameraId没有填写！");
            }

            NPCCameraBox npcCameraBox = cameraIds[nCam].GetComponentInChildren<NPCCameraBox>();
            if (npcCameraBox.tag == "Untagged")
            {
                bugCount += 1;
                Debug.LogError(bugCount + "." + pass + ":摄像头" + cameraIds[nCam].name + "的NpcCamera的view的Tag不能为Untagged！");
            }
        }
        #endregion

        #region 先检查npc
        // NPCs are checked against fixed values for each type, and a type not listed in the switch
        // is not checked. Speeds are compared with exact float equality, so a value must be the
        // same float, such as 1.4f.
        NpcBase[] npcs = obj.GetComponentsInChildren<NpcBase>();
        if (npcs.Length == 0)
        {
            Debug.Log("自动化检测：场景" + pass + "没有NPC");
        }
        for (int npc = 0; npc < npcs.Length; npc++)
        {
            switch (npcs[npc].m_npcType)
            {
                // Dogs must cross walls, ignore money and box, respond to every other tool
                // including bone, and use move speed 1 and pursue speed 2.
                case NpcBase.npcType.dog:
                    {
                        if (!npcs[npc].isAcrossWall)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isAcrossWall应该是" + true + "！或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isMoneyEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isMoneyEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isBoxEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isBoxEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isNeedleEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isNeedleEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isFlowerEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isFlowerEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPoisonEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isPoisonEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPretendEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isPretendEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isMedicineEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isMedicineEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isBoneEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的isBoneEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].moveSpeed != 1)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的moveSpeed应该是" + 1 + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].pursueSpeed != 2)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "狗的pursueSpeed应该是" + 2 + "！（或者多了一个类NpcBase）");
                        }
                    }
                    break;
                // Normal enemies must not cross walls, must respond to every tool but bone, and
                // use move speed 1.4 and pursue speed 1.8.
                case NpcBase.npcType.normal:
                    {
                        if (npcs[npc].isAcrossWall)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isAcrossWall应该是" + false + "！");
                        }
                        if (!npcs[npc].isMoneyEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isMoneyEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isBoxEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isBoxEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isNeedleEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isNeedleEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isFlowerEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isFlowerEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPoisonEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isPoisonEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPretendEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isPretendEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isMedicineEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isMedicineEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isBoneEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的isBoneEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].moveSpeed != 1.4f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的moveSpeed应该是" + 1.4f + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].pursueSpeed != 1.8f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "普通敌人的pursueSpeed应该是" + 1.8f + "！（或者多了一个类NpcBase）");
                        }
                    }
                    break;
                // Robots must not cross walls, respond only to box, pretend and medicine, and use
                // move speed 1.8 and pursue speed 2.
                case NpcBase.npcType.robot:
                    {
                        if (npcs[npc].isAcrossWall)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isAcrossWall应该是" + false + "！");
                        }
                        if (npcs[npc].isMoneyEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isMoneyEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isBoxEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isBoxEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isNeedleEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isNeedleEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isFlowerEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isFlowerEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isPoisonEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isPoisonEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPretendEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isPretendEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isMedicineEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isMedicineEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isBoneEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的isBoneEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].moveSpeed != 1.8f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的moveSpeed应该是" + 1.8f + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].pursueSpeed != 2f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "机器人的pursueSpeed应该是" + 2 + "！（或者多了一个类NpcBase）");
                        }
                    }
                    break;
                // Scouts follow the normal enemy's tool rules but use move speed 1.4 and pursue
                // speed 2.3.
                case NpcBase.npcType.scout:
                    {
                        if (npcs[npc].isAcrossWall)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isAcrossWall应该是" + false + "！");
                        }
                        if (!npcs[npc].isMoneyEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isMoneyEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isBoxEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isBoxEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isNeedleEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isNeedleEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isFlowerEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isFlowerEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPoisonEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isPoisonEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPretendEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isPretendEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isMedicineEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isMedicineEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isBoneEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的isBoneEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].moveSpeed != 1.4f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的moveSpeed应该是" + 1.4f + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].pursueSpeed != 2.3f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "侦察兵的pursueSpeed应该是" + 2.3f + "！（或者多了一个类NpcBase）");
                        }
                    }
                    break;
                // Women follow the normal enemy's tool rules but use move speed 1 and pursue speed
                // 2.5.
                case NpcBase.npcType.woman:
                    {
                        if (npcs[npc].isAcrossWall)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isAcrossWall应该是" + false + "！");
                        }
                        if (!npcs[npc].isMoneyEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isMoneyEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isBoxEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isBoxEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isNeedleEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isNeedleEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isFlowerEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isFlowerEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPoisonEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isPoisonEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isPretendEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isPretendEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (!npcs[npc].isMedicineEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isMedicineEffective应该是" + true + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].isBoneEffective)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的isBoneEffective应该是" + false + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].moveSpeed != 1)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的moveSpeed应该是" + 1 + "！（或者多了一个类NpcBase）");
                        }
                        if (npcs[npc].pursueSpeed != 2.5f)
                        {
                            bugCount += 1;
                            Debug.LogError(bugCount + "." + pass + ":NPC数据" + npcs[npc].name + "女人的pursueSpeed应该是" + 2.5f + "！（或者多了一个类NpcBase）");
                        }
                    }
                    break;
            }
        }
        #endregion

        // A bugCount of zero logs a pass; otherwise the total is logged, which equals the number
        // of the last error logged.
        if (bugCount == 0)
        {
            Debug.Log("经自动化检测，场景" + pass + "检测过关！！！");
        }
        else
        {
            Debug.Log("经自动化检测，场景" + pass + "bug总数为:" + bugCount);
        }
    }
    #endregion
}
