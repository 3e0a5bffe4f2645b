/*
 * Controls a door that opens with an Animator only when the role is at it and holds the right key,
 * then moves the role to another scene. TouchDoor calls SetClick(true, entrance) when the role's
 * "roleWall" collider enters and SetClick(false, null) when it leaves. A click then reaches
 * OpenDoor, which checks in turn the state, that contact, the entrance and the key. On success
 * OpenDoor sets the OPENING state, which Telport requires before it moves the role. isOpenTips
 * keeps a second tip dialog from opening until the dialog calls OnClickYes or OnClickNo back by
 * name.
 */
using UnityEngine;

/**
 * 雪房子门
 * */
public class AniDoor : MonoBehaviour
{
    private int m_State = 0;        //门状态
    private bool m_CanClick = false;//人物是否碰撞到该门
    GameObject area = null;
    GameObject effect = null;
    private Animator m_Animator = null;//动画脚本
    private PolygonCollider2D m_Colli = null;//碰撞盒

    private MapEnterance ME = null;//场景入口

    private bool m_Init = false;//初始化锁

    private int m_RunningTime = 0;//门打开后出传送口锁

	private bool isOpenTips = false;
    // Use this for initialization
    void Awark()
    {
    }
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // The lock is set before the child lookups. If "Effect" or "Area2" is missing, m_Animator
        // and m_Colli stay null for good, and OpenDoor skips the animation and collider steps.
        if (m_Init) return;
        m_Init = true;
        Transform tempTransform = transform.FindChild("Effect");
        if (tempTransform == null) return;
        effect = tempTransform.gameObject;
        if (effect == null) return;
        Transform tempTransform2 = transform.FindChild("Area2");
        if (tempTransform2 == null) return;
        area = tempTransform2.gameObject;
        if (area == null) return;
        m_Animator = effect.GetComponent<Animator>();
        m_Colli = area.GetComponent<PolygonCollider2D>();
        if (m_Animator != null)
        {
            // Starting value of the "switch" parameter; OpenDoor sets it to 1 to play the opening.
            m_Animator.SetInteger("switch", 2);
            m_Animator.speed = 0.5f;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
	
	public void OpenDoor()
	{
		if (m_State != (int)State.CLOSED)
			return;

		if (!m_CanClick)
			return;
		
		if(ME == null)
		{
			if(!isOpenTips)
			{
				// The dialog calls OnClickYes or OnClickNo on this gameObject by method name, and
				// each of those clears isOpenTips.
				Global.TipsFormMgr.OpenForm(gameObject, "需要钥匙哦！", false, "确定", "OnClickYes", "取消", "OnClickNo");
				isOpenTips = true;
				Global.audioMgr.PlayAudio("open_errordoor"); 
			}
			return ;
		}
		
		if(!Global.CRole.KeyExist(ME.NeedID))
		{
			if(isOpenTips)
				return;
			// The message differs depending on whether the role holds some other key.
			if(Global.CRole.isHaveKey())
				Global.TipsFormMgr.OpenForm(gameObject, "打不开？换把钥匙再试试", false, "确定", "OnClickYes", "取消", "OnClickNo");
			else  
				Global.TipsFormMgr.OpenForm(gameObject, "需要钥匙哦！", false, "确定", "OnClickYes", "取消", "OnClickNo");
			isOpenTips = true;
			Global.audioMgr.PlayAudio("open_errordoor"); 
	        return ;
		}
		
        m_State = (int)State.OPENING;
        if (m_Animator != null)
        {
            m_Animator.enabled = true;
            m_Animator.SetInteger("switch", 1);
            Global.audioMgr.PlayAudio("open_door");    
        }
        if (m_Colli != null)
            m_Colli.enabled = false;
        // Records the target scene id so the door can be treated as unlocked later.
        Global.CRole.AddUnLockedDoor(ME.aim);
    }
	
	void OnClickYes()
	{
		isOpenTips = false;
	}

	void OnClickNo()
	{
		isOpenTips = false;
	}
	
    /**
	 * 传送
	 * */
    public void Telport()
    {
        if (m_State != (int)State.OPENING)
            return;
        if (ME != null)
        {
            // Converts the entrance's grid cell to local coordinates. For position (3,1), x uses
            // 3−1=2 and y uses 1+3=4, each scaled by half the block size and divided by 100.
            float tempX = -(SceneManager.BlockWidth / 2 * (ME.position.x - ME.position.y) / 100f);
            float tempY = (SceneManager.BlockHeight / 2 * (ME.position.y + ME.position.x) / 100f);
            Global.SceneMgr.SceneInit(ME.aim, new Vector3(tempX, tempY, 0), false);//跳转场景
            // Placed after SceneInit so that the new position applies in the loaded scene.
            Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(tempX, tempY, 0);
        }
    }
    /**
	 * 设置门状态
	 * */
    public void SetState(int st)
    {
        m_State = st;
    }
    public void SetClick(bool can, MapEnterance me)
    {
        ME = me;
        m_CanClick = can;
    }
}
