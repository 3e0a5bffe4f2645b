/*
 * Manages a TV that NPCs sit in front of, with one seat for each position in the parent TV
 * component. Start converts those grid positions into pixel coordinates. An OnPressAlready message
 * starts a timer animation; three seconds later OpenTV turns on the effect and the response area,
 * and schedules OnCloseTV after TV_LAST_TIME. While the TV is on, NPC trigger messages place each
 * arriving NPC in the first free seat and send it to watch. Closing the TV releases every seated
 * NPC back to patrol.
 */
using UnityEngine;

public class NpcTelevision : MonoBehaviour {

	/// <summary>
	/// 电视特效
	/// </summary>
	public SpriteRenderer TVeffect;
	/// <summary>
	/// 可点击区域
	/// </summary>
	public PolygonCollider2D clickArea;
	/// <summary>
	/// 响应区域
	/// </summary>
	public CircleCollider2D responArea;
	/// <summary>
	/// 时间流逝
	/// </summary>
	public SpriteRenderer spTime;
	/// <summary>
	/// Hidden while the timer runs and shown again when the TV closes.
	/// </summary>
	public SpriteRenderer spShengbo;
	/// <summary>
	/// 是否已经打开
	/// </summary>
	private bool isOpenTV = false;
	/// <summary>
	/// 坐在电视机前的Npc
	/// </summary>
	private GameObject[] Npc;
    /// <summary>
    /// 屏幕操作位置
    /// </summary>
    private Vector2[] position;
    /// <summary>
    /// 像素坐标
    /// </summary>
    private Vector2[] pos;
    private Animator mAnimTime;
	// Use this for initialization
	void Start ()
	{
        TV tv = gameObject.GetComponentInParent<TV>();
        if (tv == null)
        {
            Debug.LogError("TVpositon出错了！");
        }
        pos = new Vector2[tv.NpcPosition.Length];
		Npc = new GameObject[tv.NpcPosition.Length];
        //保存TV组件的屏幕操作位置数组
        position = tv.NpcPosition;
        //将屏幕操作位置变换为屏幕像素坐标，保存起来
        for (int i = 0; i < position.Length; i++)
        {
            pos[i] = Global.CNPCMgr.GridToCoordinateXY(position[i]);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCloseTV() {
		isOpenTV = false;
		TVeffect.enabled = false;
		responArea.enabled =false;
		spShengbo.enabled = true;
		Global.audioMgr.PlayAudio("tv",false,true);
		for (int i = 0; i < Npc.Length; i++) {
			if(Npc[i]!= null) {
				NPCControl con =Npc[i].GetComponent<NPCControl>();
				//执行恢复巡逻
				con.isSeeTV = false;
				con.SeeTVOver();
				Npc[i] = null;
			}
		}
	}
	/// <summary>
	/// Frees the seat held either by target itself or by the object referenced in its NPCControl's
	/// npcControl field.
	/// </summary>
	public void RemoveNpc(GameObject target)
	{
		for (int i = 0; i < Npc.Length; i++)
        {
            if (Npc[i] == target)
            {
                Npc[i] = null;
                return;
            }
        }
		NPCControl control =  target.GetComponent<NPCControl>();
		if(control == null) return;
     
		for (int i = 0; i < Npc.Length; i++)
        {
			if(Npc[i] == control.npcControl.gameObject) {
				Npc[i] = null;
				return;
			}
        }
		
	}
	/// <summary>
	/// 点击开始按钮
	/// </summary>
	void OnPressAlready() {
		if (spShengbo != null) {
            spShengbo.enabled = false;
		}
        // Plays the timer animation at speed 0.88 while OpenTV waits the fixed 3 seconds.
        mAnimTime = spTime.GetComponent<Animator>();
        spTime.enabled = true;
        mAnimTime.Play(0);
        mAnimTime.speed = 0.88f;
        Invoke("OpenTV",3);
	}
    /// <summary>
    /// 真正打开电视
    /// </summary>
    void OpenTV()
    {
        spTime.enabled = false;
        // On a repeated press, the timer is hidden but OpenTV returns early, so the close timer is
        // not scheduled a second time.
        if (isOpenTV) return;
        isOpenTV = true;
        TVeffect.enabled = true;
        responArea.enabled = true;
        Global.audioMgr.PlayAudio("tv", true, true);
        Invoke("OnCloseTV", ConstPreference.TV_LAST_TIME);
    }
	/// <summary>
	/// An NPC already heading to the TV and already seated is re-sent to its own seat. Otherwise,
	/// an NPC already seated, or whose linked npcControl object is seated, is ignored. A new NPC
	/// takes the first free seat. When all seats are full, it is ignored.
	/// </summary>
	void NpcOnTriggerEnter2D(Collider2D collider)
	{
		NPCRunUp runUp =  collider.GetComponent<NPCRunUp>();
		if(runUp.isSeeTV) {
			for (int i = 0; i < Npc.Length; i++)
			{
				if(Npc[i] == collider.gameObject) {

                    //使用pos像素坐标
					collider.GetComponent<NPCControl>().SeeTVLater(pos[i], new Vector2(transform.position.x, transform.position.y));
					return;
				}
			}
		}

		for (int i = 0; i < Npc.Length; i++) {
			if(Npc[i] == collider.gameObject) return;
		}
		
		NPCControl npcControl = collider.transform.GetComponent<NPCControl>().npcControl;
		if(npcControl != null) {
			for (int i = 0; i < Npc.Length; i++) {
				if(Npc[i] == npcControl.gameObject) return;
			}
		}

		for (int i = 0; i < Npc.Length; i++) {
			if(Npc[i] == null) {
				Npc[i] = collider.gameObject;
				if(runUp!= null) {
					runUp.shakeTime = 0;
                    runUp.viewshakeR.enabled = false;
					runUp.isSeeTV = true;
				}
				NPCControl con =Npc[i].GetComponent<NPCControl>();
				con.isSeeTV = true;

                //使用pos像素坐标
				con.SeeTVLater(pos[i],new Vector2(transform.position.x,transform.position.y));
				return;
			}
		}
	}
	/// <summary>
	/// Clears every seat held by the leaving object and resets its run-up isSeeTV flag.
	/// </summary>
	void NpcOnTriggerExit2D(Collider2D collider)
	{
		for (int i = 0; i < Npc.Length; i++) {
			if(collider.gameObject == Npc[i]) {
				collider.GetComponent<NPCRunUp>().isSeeTV = false;
				Npc[i] = null;
			}
		}
	}

	void TVOnTriggerEnter2D() {
		clickArea.enabled = true;
	}
	void TVOnTriggerExit2D() {
		clickArea.enabled = false;
	}
	/// <summary>
	/// Makes the same "tv" audio call as OnCloseTV when the TV object is destroyed.
	/// </summary>
	void OnDestroy() {
        Global.audioMgr.PlayAudio("tv", false, true);
	}
}
