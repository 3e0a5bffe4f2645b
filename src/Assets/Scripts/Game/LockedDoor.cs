/*
 * A locked door that opens after a click by sliding its "door2" child up 0.01 each frame for 142
 * frames. When the slide finishes, it records the unlock and may disable its edge collider.
 * SetClick supplies the entrance and click permission, which OnMouseDown and Telport both require.
 * SetState(OPENED) restores an already opened door with the whole offset at once.
 */
using UnityEngine;

public class LockedDoor : MonoBehaviour
{
    int m_State = 0;            //  门状态  0:锁住的 1:开始开门 2:开门结束
    private int m_OpenTick = 0; //开门计数器
    private bool m_CanClick = false;
    private MapEnterance ME;
    private GameObject smalldoor;
    // Use this for initialization
    void Start()
    {
        // Throws if "door2" is missing, because .gameObject is read on null.
        smalldoor = this.transform.FindChild("door2").gameObject;

    }
    // Update is called once per frame
    void Update()
    {
        // global:: is needed because this class's own State property hides the State enum.
        if (m_State != (int)global::State.OPENING) return;
        m_OpenTick += 1;
        smalldoor.transform.localPosition = new Vector3(smalldoor.transform.localPosition.x, smalldoor.transform.localPosition.y + 0.01f, smalldoor.transform.localPosition.z);
        // 142 frames × 0.01 = 1.42, the same offset SetState applies. Because it counts frames,
        // the duration depends on frame rate.
        if (m_OpenTick >= 142)
        {
            m_State = (int)global::State.OPENED;
            // The unlock uses the MapEnterance on this object, not ME.
            MapEnterance temp = transform.GetComponent<MapEnterance>();
            if (temp != null)
            {
                Global.CRole.AddUnLockedDoor(temp.aim);
            }
            if (ME != null)
            {
                EdgeCollider2D col = transform.gameObject.GetComponent<EdgeCollider2D>();
                if (col != null)
                    col.enabled = false;
            }
        }
    }
    void OnGUI()
    {
        if (m_State != (int)global::State.OPENING) return;
    }

    public void Telport()
    {
        if (!m_CanClick)
            return;
        if (ME != null)
        {
            // Same grid-to-local conversion as AniDoor.Telport.
            float tempX = -(SceneManager.BlockWidth / 2 * (ME.position.x - ME.position.y) / 100f);
            float tempY = (SceneManager.BlockHeight / 2 * (ME.position.y + ME.position.x) / 100f);
            Global.SceneMgr.SceneInit(ME.aim, new Vector3(tempX, tempY, 0));
            Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(tempX, tempY, 0);
        }
    }

    public void OnMouseDown()
    {
        if (!m_CanClick || m_State != (int)global::State.CLOSED)
            return;
        m_State = (int)global::State.OPENING;
        m_OpenTick = 0;
    }
    public int State
    {
        get { return m_State; }
    }
    public void SetState(int s)
    {
        m_State = s;
        if (s == (int)global::State.OPENED)
        {
            // Moves the child the full slide distance so that a restored door matches a door that
            // finished animating.
            smalldoor.transform.localPosition = new Vector3(smalldoor.transform.localPosition.x, smalldoor.transform.localPosition.y + 1.42f, smalldoor.transform.localPosition.z);
        }
    }
    public void SetClick(bool can, MapEnterance me)
    {
        ME = me;
        m_CanClick = can;
    }
}
