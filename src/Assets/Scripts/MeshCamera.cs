/*
 * Places up to 16 NPC model copies on a fixed 4x4 grid under this object and gives each caller the
 * copy, its animation and rotation tween, a slot id and the matching quarter-sized UV rectangle.
 * Slots are taken lowest first and freed by id or all at once.
 */
using UnityEngine;


public class NpcModelInfo{

    public GameObject NpcModel;
    public Animation NpcAnim;
    public TweenRotation NpcTotate;
    public int NpcId;
    /// <summary>
    /// Four UV corners in the order left-bottom, right-top, right-bottom, left-top.
    /// </summary>
    public Vector2[] meshArea;
}

/// <summary>
/// 渲染所有Npc信息的方法
/// </summary>
public class MeshCamera : MonoBehaviour {

    /// <summary>
    /// 场景中可以使用的NPC模型列表
    /// </summary>
    public Animation[] npcLibrary;
    public Material mater;
    private GameObject[] NpcObj = new GameObject[16];
    /// <summary>
    /// Local positions for slots 0 to 15, row by row from the top left; the index matches the
    /// NpcObj slot.
    /// </summary>
    private Vector3[] NpcPosition = new Vector3[]
    {
        new Vector3(-2.9f,1.8f,0),new Vector3(-0.94f,1.8f,0),new Vector3(0.96f,1.8f,0),new Vector3(2.9f,1.8f,0),
        new Vector3(-2.9f,-0.18f,0),new Vector3(-0.94f,-0.18f,0),new Vector3(0.96f,-0.18f,0),new Vector3(2.9f,-0.18f,0),
        new Vector3(-2.9f,-1.78f,0),new Vector3(-0.94f,-1.78f,0),new Vector3(0.96f,-1.78f,0),new Vector3(2.9f,-1.78f,0),
        new Vector3(-2.9f,-3.4f,0),new Vector3(-0.94f,-3.4f,0),new Vector3(0.96f,-3.4f,0),new Vector3(2.9f,-3.4f,0),
    };

	// Use this for initialization
	void Start () 
    {
        Global.NpcMgr.meshCamera = this;
    }

    private Vector2[] GetMeshById(int id)
    {
        // Column is (id - 1) % 4 and row is the integer part of id / 4.1, rows counted from the
        // top. id 1 gives u 0..0.25, v 0.75..1; id 4 gives 0.97, still row 0; id 5 gives row 1, v
        // 0.5..0.75; id 16 gives 3.9, row 3.
        return new Vector2[]
        {
            new Vector2(0.25f*((id-1)%4),0.75f-(int)(id / 4.1F)*0.25f),
            new Vector2(0.25f*((id-1)%4)+0.25f,1-(int)(id / 4.1F)*0.25f),new Vector2(0.25f*((id-1)%4)+0.25f,0.75f-(int)(id / 4.1F)*0.25f),
            new Vector2(0.25f*((id-1)%4),1-(int)(id / 4.1F)*0.25f),
        };
    }

	// Update is called once per frame
	void Update () 
    {
        
	}

    /// <summary>
    /// 根据Npc类型给出一个Npc模型实例
    /// </summary>
    public NpcModelInfo  GetNpcModelInfo(NpcType npcType)
    {
        // NpcType values map to npcLibrary from 1 upward, so type 1 copies element 0.
        GameObject newNpcModel = UnityEngine.Object.Instantiate(npcLibrary[(int)npcType - 1].gameObject) as GameObject;
        newNpcModel.transform.parent = this.transform;
        newNpcModel.transform.localScale = new  Vector3(1, 1, 1);
        newNpcModel.gameObject.SetActive(true);

        // NpcId is the slot plus one, the id DestroyNpcModel expects.
        for (int i = 0; i < 16;i++)
        {
            if(NpcObj[i]==null)
            {
                NpcObj[i] = newNpcModel;
                newNpcModel.transform.localPosition = NpcPosition[i];
                return new NpcModelInfo()
                     {
                        NpcModel = newNpcModel,
                        NpcAnim = newNpcModel.GetComponent<Animation>(),
                        NpcTotate = newNpcModel.GetComponent<TweenRotation>(),
                        NpcId = i + 1,
                        meshArea = GetMeshById(i + 1),
                    };
            }
        }
        // All 16 slots are taken: the new copy is destroyed and null returned, so callers must
        // check.
        Debug.LogError("Npc数量超限！");
        Destroy(newNpcModel);
        return null;
    }

    /// <summary>
    /// 删除一个Npc模型
    /// </summary>
    /// <param name="id"></param>
    public void DestroyNpcModel(int id, bool isAll = false)
    {
        // With isAll the id is ignored; otherwise id must be 1 to 16, and an empty slot is left
        // alone.
        if (isAll)
        {
            for (int i = 0; i < 16;i++ )
            {
                if(NpcObj[i]!=null)
                {
                    Destroy(NpcObj[i]);
                    NpcObj[i] = null;
                }
            }
        }
        else if (NpcObj[id - 1] != null)
        {
            Destroy(NpcObj[id - 1]);
            NpcObj[id - 1] = null;
        }
    }
}
