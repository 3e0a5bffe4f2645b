/*
 * Holds the current map and drives scene changes on a diamond-shaped tile grid. SceneInit guards
 * on isCanNext, shows the loading form and stores its arguments. It then schedules SceneInitLater
 * and SceneInitLater2 by name on the Main component's MonoBehaviour, so the work runs on later
 * frames. SceneInitLater resets state, clears the old scene with DestroyScence, draws the new map
 * through SceneDraw and then sets currDate, which the size, bounds and grid helpers read. castItem
 * spawns a thrown item, while useTools and addHideItemEff forward to SceneDraw.
 */
using UnityEngine;

public class SceneManager
{
    private static float blockWidth = 70;// 地图每块宽度
    private static float blockHeight = 40;// 地图每块高度
    public SceneDraw scened = null; // 场景主对象
    public GameObject SignNextObj = null;
    public GameObject SignReturnObj = null;
    public LoadingForm loadingForm = null; // 场景加载器
    public string SceneNameNow = string.Empty;
    private MapData currDate = null; // 场景数据
    private static GameObject mainObject;
    public Vector3 roleFirstPosition = Vector3.zero;//角色传送初始位置
    public bool isCanNext = true;
    // 场景地图宽高
    public static float BlockWidth 
    {
        get
        {
            return blockWidth;
        }
    }
    public static float BlockHeight 
    {
        get
        {
            return blockHeight;
        }
    }
    
    public float mapWidth
    {
        get
        {
            if (currDate != null)
            {
                // Averages the two cell counts and multiplies by the block size. With Size 10 and
                // 20 this gives 30 / 2 * 70 = 1050. The result is -1 until a map has been set.
                return (currMapData.Size[0] + currDate.Size[1]) / 2 * blockWidth;
            }
            else { return -1; }
        }
    }
    public float mapHeight
    {
        get
        {
            if (currDate != null)
            {
                return (currMapData.Size[0] + currDate.Size[1]) / 2 * blockHeight;
            }
            else { return -1; }
        }
    }

    // 地图数据
    public MapData currMapData
    {
        get
        {
            return currDate;
        }
    }

    // 获得地图格子坐标(vector3)
    public Vector2 getVectorInMap(Vector3 v)
    {
        return this.getVectorInMap(v.x, v.y);
    }

    // 获得地图格子坐标(x,y)
    public Vector2 getVectorInMap(float x, float y)
    {
        y -= 0.55f;//物体已特效中心在地图格子的顶点，为计算出正确范围，进行偏移。
        // Maps a world point onto the two diagonal grid axes, scaled by 100: one axis runs along
        // (-x, y) and the other along (x, y). For x = 0.7 and y = 0.95, y becomes 0.4, both terms
        // are 0.01, and the result is (0, 0.02) * 100 = (0, 2).
        return new Vector2(-x / blockWidth + y / blockHeight, x / blockWidth + y / blockHeight) * 100;
    }

    // 获得地图格子坐标(vector2)
    public Vector2 getVectorInMap(Vector2 v)
    {
        // Same transform as the float overload, but without the 0.55 shift.
        return new Vector2(-v.x / blockWidth + v.y / blockHeight, v.x / blockWidth + v.y / blockHeight) * 100;
    }

    // true 在地图外 false 在地图中
    public bool isOutMap(Vector2 v)
    {
        // v is taken as cell indices. The valid range on each axis is 0 to Size - 1 inclusive,
        // read from currDate, so a map must already be loaded.
        if (v.x < 0 || v.y < 0) { return true; }
        if (v.x > currDate.Size[0] - 1) { return true; }
        if (v.y > currDate.Size[1] - 1) { return true; }
        return false;
    }
    
    // 获得地图Z坐标
    public float getMapZ(float x, float y)
    {
        
        y -= 0.55f;//物体已特效中心在地图格子的顶点，为计算出正确范围，进行偏移。
        // The x terms cancel, so this equals 200 * y / blockHeight after the shift: depth depends
        // only on the vertical position.
        return (-x / blockWidth + y / blockHeight + (x / blockWidth + y / blockHeight)) * 100;
    }
    
    /// <summary>
    /// 场景初始化方法
    /// </summary>
    /// <param name="pass">关卡</param>
    /// <param name="newscene">新场景 true 本场景 false</param>
    private string Pass = string.Empty;
    private Vector3 RolePosition = Vector3.zero;
    private bool NewScene = true;
    public void SceneInit(string pass, Vector3 rolePosition, bool newscene = true)
    {
        // While isCanNext is false, further calls are ignored. This method only ever clears it.
        if (!isCanNext) return;
        isCanNext = false;
        Pause.isPause = false;        //更换场景，取消暂停
        loadingForm.SetFormActive(true, string.Empty);//加载场景UI显示
        Pass = pass;
        RolePosition = rolePosition;
        NewScene = newscene;
        // Invoke by name looks the method up on mono, not on this class, so that component must
        // supply SceneInitLater and SceneInitLater2.
        if (mono == null)
        {
            mono = Camera.main.GetComponent<Main>().mono;
        }
        
        // The 0.03 s delay puts the teardown and redraw on a later frame, after the loading form
        // has been switched on.
        mono.Invoke("SceneInitLater", 0.03f);
        mono.Invoke("SceneInitLater2", 0.5f);
    }

    private MonoBehaviour mono = null;
    public void SceneInitLater()
    {
        // A new level closes the main UI, opens the goods form except for "0-1" and clears the
        // role data. A move within the same level removes nails first. A position of (100,100,100)
        // skips the spawn position and resets both treasure flags instead.
        if (NewScene)
        {
            Global.MainFormMgr.CloseForm();
            if (Pass != "0-1") { Global.GoodsFormMgr.OpenForm(Pass, false); }
            Global.CRole.CleanData();
        }
        else
        {
            Global.RoleMgr.DeleteNailWhenEnterOther();
            if (RolePosition != new Vector3(100, 100, 100))
            {
                roleFirstPosition = RolePosition;
            }
            else
            {
                Global.RoleMgr.isGetFinalTreasure = false;
                Global.RoleMgr.isGetBaoxiang = false;
            }
        }
        SceneNameNow = Pass;
        //检查地图缩放（当从其他场景切换回来时使用）
        MapScale mScale = Camera.main.GetComponent<MapScale>();
        if (mScale != null)
        {
            mScale.reset();
        }

        Pause.isPause = false;
        MapManager MapMgr = MapManager.getMapMgr;//地图管理
        MapData md = MapMgr.getMapDataByID(Pass);//地图数据
        // Unity's Destroy takes effect at the end of the frame, so the old children are still
        // present in the hierarchy while draw runs.
        DestroyScence(NewScene);

        if (mainObject == null)
            mainObject = GameObject.Find("MainObject");
        scened = mainObject.GetComponent<SceneDraw>();
        scened.background.SetActive(true);
        scened.loadingAnim.SetActive(false);
        
        scened.draw(md, NewScene);
        // currDate is assigned only after draw, so mapWidth, mapHeight and isOutMap still see the
        // previous map while drawing.
        currDate = md;
    }

    /// <summary>
    /// 销毁场景，可实现换场景时及时销毁
    /// </summary>
    /// <param name="newscene">是否显示加载动画</param>
    public void DestroyScence(bool newscene = true)
    {
        // The camera reset, loading animation, role model removal and touch form close happen only
        // for a new level. NPCs and the children of both layers are cleared in both cases.
        if(newscene&&scened!=null)
        {
            Camera.main.transform.position = Vector3.zero;    
            scened.background.SetActive(false);
            scened.loadingAnim.SetActive(true);
        }
        if (newscene)
        {
            Global.RoleMgr.DestroyRoleModel();
            Global.EasyTouchFormMgr.CloseForm();
        }
        Global.NpcMgr.DestroyNpcModel();
        if (mainObject != null)
        {
            Transform layer1 = mainObject.transform.FindChild("BG");
            foreach (Transform child in layer1)
                GameObject.Destroy(child.gameObject);
            Transform layer2 = mainObject.transform.FindChild("GameObject");
            foreach (Transform child in layer2)
                GameObject.Destroy(child.gameObject);
        }
    }
    private Vector3 Bq(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Cubic Bezier point for t in [0, 1]. t = 0 gives p0, t = 1 gives p3, and p1 and p2 pull
        // the curve between them.
        return (1 - t) * (1 - t) * (1 - t) * p0 + 3 * p1 * (1 - t) * (1 - t) * t + 3 * p2 * t * t * (1 - t) + p3 * t * t * t;
    }

    // 使用道具 isBought 物品是玩家购买的
    public void castItem(Vector3 aim, ThrowTools tt, bool isBought)
    {
        // The item flies from the player's position to aim. A ThrowTools value not listed leaves
        // model empty when the prefab is loaded.
        Vector3 pos = new Vector3(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY, 0);

        string model = string.Empty;
        switch (tt)
        {
            case ThrowTools.useMoney: model = "cash"; break;
            case ThrowTools.useNeedle: model = "needle"; break;
            case ThrowTools.useBone: model = "bone"; break;
            case ThrowTools.useDrug: model = "drug"; break;
            case ThrowTools.useVertigoNail: model = "vertigoNail"; break;
            case ThrowTools.useFlower: model = "flower"; break;
            case ThrowTools.usePowderBox: model = "powderBox"; break;
        }

        GameObject item = Global.ResourceMgr.LoadByResource("Prefabs/Item/", model);
        Global.NpcMgr.AddObjectForScene.Add(item);//添加至场景Npc列表，方便切换场景销毁
        PickUpItem pui = item.GetComponent<PickUpItem>();
        if (pui != null)
            pui.toolsIsBought = isBought;
        
        ItemObject io = item.AddComponent<ItemObject>();
        io.fly(pos, aim, tt, isBought);
        //音效
        Global.audioMgr.PlayAudio("Throw", true, false);
    }
    public void addHideItemEff(TriggarObject to)
    {
        // Falls back to the component on mainObject, which is set by an earlier SceneInitLater.
        if (scened == null)
            scened = mainObject.GetComponent<SceneDraw>();

        scened.addHideItemEff(to);
    }
    public void SceneChange()
    {

    }

    // 加载场景数据
    public void LoadingSceneData(int pass)
    {

    }

    public void useTools(ThrowTools tt, bool isBought)
    {
        // Calls made before any scene has been drawn are dropped.
        if (scened != null)
        {
            scened.useTools(tt, isBought);
        }
    }
    public void useTools(bool isGiveUp)
    {
        if (scened != null)
        {
            scened.useTools(isGiveUp);
        }
    }
}
