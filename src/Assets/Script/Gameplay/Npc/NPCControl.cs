/*
 * Moves one NPC along a waypoint path and reacts to the player and to dropped items by swapping in
 * a short-lived copy of itself. Update keeps the height on the map surface. While the shared
 * moving flag is on, it alternates between a position tween for one leg of npcTypeInfo.pathGather
 * and a rotation tween toward the next leg. TweenPositionReturn and TweenRotateReturn unlock each
 * other through rotateLock and moveLock. Trigger handlers either open the failure form or clone
 * this object through Instantiate and getNewModel. The clone then plays the reaction (running up,
 * eyeing money, fainting, watching TV, the flower) while the original fades out. The two instances
 * find each other through npcControl, and the reaction ends with the original fading back in
 * (MakeNPCAppear(true)) and the clone fading out and being handed to DestroyShadow
 * (MakeNPCMiss(false)).
 */
using System;
using System.Linq;
using UnityEngine;

public class NPCControl : MonoBehaviour
{

    /// <summary>
    /// Turned around its local Y axis to face the travel direction, while npcView is turned around
    /// Z by the same angle.
    /// </summary>
    public GameObject model;
    /// <summary>
    /// Shown by RunToMoney and PickUpHappy when an item is consumed; FaintOver hides it again.
    /// </summary>
    public GameObject mAnimHappy;
    /// <summary>
    /// Activated at the start of MakeNPCMiss; npcMiss turns it off only when the fade ran with
    /// isOriginal set.
    /// </summary>
    public GameObject npcMissingAnim;
    /// <summary>
    /// Doubt marker toggled by PlayDoubtAnim and by the money sequence, which shows it while the
    /// NPC decides and when it gives up.
    /// </summary>
    public GameObject mAnimDoubt;
    /// <summary>
    /// Legacy Animation holding the named clips played here, such as "Take walk", "Take run", "Take
    /// stand", "Take faint" and "Take happy".
    /// </summary>
    public Animation mAnimNpc;

    /// <summary>
    /// Drives each patrol leg; it is replaced with the result of UITweener.Begin per leg, and its
    /// finish callback names a method on this object by string.
    /// </summary>
    public TweenPosition twePos;
    /// <summary>
    /// Turns the model around Y; its current Y Euler angle is read as the heading before each turn.
    /// </summary>
    public TweenRotation npcTweRot;
    /// <summary>
    /// Turns the view around Z alongside npcTweRot; only this tween's finish triggers
    /// TweenRotateReturn, so one turn gives one callback.
    /// </summary>
    public TweenRotation viewTweRot;
    /// <summary>
    /// Side-to-side sway that cycles moveShake1, moveShake2 and moveShake3 through their finish
    /// callbacks; it is disabled at the end of each leg and re-enabled once the turn is done.
    /// </summary>
    public TweenRotation moveShake;
    /// <summary>
    /// Duration of one quarter of a sway cycle. With an angle of 10 and a time of 0.2, Z goes from
    /// -90 to -80 in 0.2 s, from -80 to -100 in 0.4 s, and from -100 back to -90 in 0.2 s, so one
    /// cycle takes 0.8 s.
    /// </summary>
    float m_moveShakeTime;
    /// <summary>
    /// Sway amplitude in degrees; it stays 0 for types that Init does not list, so those NPCs do
    /// not sway.
    /// </summary>
    float m_moveShakeAngle = 0f;

    /// <summary>
    /// View area carrying the short and long view sprites; it is hidden while the NPC faints, is
    /// happy or watches TV.
    /// </summary>
    public GameObject npcView;

    /// <summary>
    /// These three sprites have their alpha zeroed whenever the NPC is hidden, and GradualChange
    /// sets it back to 1 only when a fade-in completes.
    /// </summary>
    public SpriteRenderer npcViewShort;
    public SpriteRenderer npcViewLong;
    public SpriteRenderer spShadow;
    public MeshRenderer meshRenderer;

    /// <summary>
    /// Item collider this instance is reacting to (money, bone or needle). When it is null, the
    /// money sequence gives up and ends with FaintOver.
    /// </summary>
    internal Collider2D moneyCollider;

    /// <summary>
    /// Link to the paired instance: a clone points at the original it replaced, and in the TV and
    /// money branches the original points back at its clone. FaintOver, NeedleLater and SeeTVOver
    /// use it to bring the other one back.
    /// </summary>
    [HideInInspector]
	public NPCControl npcControl;
	public NpcType npcType;
	[HideInInspector]
	public bool modelIsReally = true;			// 真实模型
	[HideInInspector]
    public bool m_isInit = true;
    [HideInInspector]
    public bool m_isRunningUp = false;          // 是否处于跑步状态
    /// <summary>
    /// When false, the next Update starts a turn toward the current leg and sets it back to true;
    /// TweenPositionReturn clears it.
    /// </summary>
    bool rotateLock = true;
	Vector3 targetPos = new Vector3(0,0,0);
	[HideInInspector]
	public bool moveLock = true;
	/// <summary>
	/// Index into pathGather: the current leg runs between points m_moveFlag-1 and m_moveFlag, and
	/// the direction depends on towards.
	/// </summary>
	byte m_moveFlag = 0;
	/// <summary>
	/// True while walking toward higher path indexes, false on the way back of a non-circular path.
	/// </summary>
	bool towards = true;
	bool movingLock = true;
    /// <summary>
    /// Set when a camera patrol reaches its last point; TweenPositionReturn then resets the patrol
    /// state and deactivates the object.
    /// </summary>
    bool isCameraNpcMoveOver= false;
    /// <summary>
    /// Consumed by TweenPositionReturn, which plays the stand clip and calls itself again after
    /// ConstPreference.NPC_MOVE_PAUSE_TIME.
    /// </summary>
    bool isMovePause=false;            //巡逻 停止4s
    /// <summary>
    /// Consumed by TweenRotateReturn, which plays the stand clip and calls itself again after 4
    /// seconds.
    /// </summary>
    bool isMovePause2 = false;            //巡逻 停止2s 摄像
    /// <summary>
    /// Makes the first arrival of a camera NPC undo the ×1.6 speed from Init exactly once.
    /// </summary>
    bool isCameraFirst = true;
    /// <summary>
    /// Direction of the alpha pulse in GradualChange: counting up toward 100 or down toward 0.
    /// </summary>
    bool isAdd = true; // 增加变淡

    /// <summary>
    /// Countdown for npcMiss; MakeNPCMiss sets it to 120 and the fade ends at 0.
    /// </summary>
    int missingc = 100;
    [HideInInspector]
    public bool isCanbeFound = true;      //false 不会被发现

    [HideInInspector]
    public GameObject TVObj;
    /// <summary>
    /// Assigned to each copy so the clone keeps this NPC's path, speed and tool flags.
    /// </summary>
    public CStructs.NpcTypeDetailInfo npcTypeInfo = new CStructs.NpcTypeDetailInfo();

    [HideInInspector]
    public bool isNpcStopMoving = false;

    /// <summary>
    /// Point the NPC turns to face once it reaches its TV spot.
    /// </summary>
    Vector2 TVPoisition = Vector2.zero;

    /// <summary>
    /// Set on a dog copy that is barking at a player it spotted through a wall; ViewOnTriggerExit2D
    /// uses it to undo the swap.
    /// </summary>
    [HideInInspector]
    public bool isDogSeeRoleAross = false;
    [HideInInspector]
    public bool isDogRunningUp = false;
    /// <summary>
    /// Only read by OnDestroy, which then clears the shared dog-found flag.
    /// </summary>
    [HideInInspector]
    public bool isDogFollowRole = false;
    /// <summary>
    /// Separate from isSeeTv: only MakeNPCAppear reads this one, to decide whether to resume
    /// patrolling.
    /// </summary>
    [HideInInspector]
    public bool isSeeTV = false;
    /// <summary>
    /// Item collider last handled by SeeNeedle or SeeMoneyBone; RemoveFormer passes toolsName to
    /// its CashForm.
    /// </summary>
    private Collider2D CollisionObject;
    /// <summary>
    /// Current alpha step of the fade-in pulse, from 0 to 100.
    /// </summary>
    private int gc;
    /// <summary>
    /// Total ticks of the fade-in; the fade stops at 700.
    /// </summary>
    private int gcAll;
    /// <summary>
    /// Copy of the MakeNPCMiss argument that npcMiss reads when the countdown ends.
    /// </summary>
    private bool isOriginal = false;
    /// <summary>
    /// Tag name of the item ("Money" or "Bone") passed on to CashForm.RemoveFormer.
    /// </summary>
    string toolsName = string.Empty;
    /// <summary>
    /// Marks an instance that was already a running copy and walked to a TV itself; SeeTVOver
    /// chooses its branch from it.
    /// </summary>
    bool isTVFenshen = false;
    [HideInInspector]
    public bool isSeeTv = false;
    [HideInInspector]
    public bool isSeeTvExit = false;
    [HideInInspector]
    public bool isSeeMoney = false;
    [HideInInspector]
    public bool isSeeMoneySeeOther = false;
    /// <summary>
    /// Set when a barking dog copy takes bait, so leaving the view no longer swaps back to the
    /// original.
    /// </summary>
    bool m_isDogSeeRoleArossSeeDone = false;
    /// <summary>
    /// Item position captured in SeeMoneyLater2, used as the target of the run in OneSecondLater.
    /// </summary>
    Vector3 moneyPosition = Vector3.zero;
    /// <summary>
    /// Set through RemoveMoneyState; RunToMoney then sends the copy back to chasing instead of
    /// picking the item up.
    /// </summary>
    bool isRemoveMoneyState = false;
    [HideInInspector]
    public bool seeMoneyTogether = false;
    [HideInInspector]
    public bool isRunningToMoney = false;

    /// <summary>
    /// Instance that is doing the flower reaction: a new clone, or this object when it was already
    /// a running copy.
    /// </summary>
    GameObject FlowerNpcOther;
    /// <summary>
    /// Set when this instance did the flower reaction itself; MakeOtherMiss then fades this one and
    /// brings back its original.
    /// </summary>
    bool isShadowSawFlawer = false;

    /// <summary>
    /// Needs npcType, npcTypeInfo and the tween references in place before it runs. Calling it
    /// again adds the view offset below once more.
    /// </summary>
    public void Init()
	{

        // NPCRunUp receives the base speed before the camera boost below, so a chase is not sped
        // up by ×1.6.
        NPCRunUp runup = gameObject.transform.GetComponent<NPCRunUp>();
        if (runup != null)
        {
            runup.RunSpeed = npcTypeInfo.moveSpeed;
        }
        switch (npcType)
        {
            case NpcType.npc_ZhenCha:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_ZHENCHA;
                m_moveShakeTime = ConstPreference.MOVE_SHAKE_SPEED_ZHENCHA;
                break;
            case NpcType.npc_Nor:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_NORMAL;
                m_moveShakeTime = ConstPreference.MOVE_SHAKE_SPEED_NORMAL;

                // Speeds up the walk clip for this type only; the value is stored on the clip
                // state.
                mAnimNpc["Take walk"].speed = 1.4f;
                break;
            case NpcType.npc_Woman:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_WOMAN;
                m_moveShakeTime = ConstPreference.MOVE_SHAKE_SPEED_WOMAN;

                break;
            case NpcType.npc_Dog:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_DOG;
                m_moveShakeTime = ConstPreference.MOVE_SHAKE_SPEED_DOG;

                break;
            case NpcType.npc_Robot:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_ROBOT;
                m_moveShakeTime = ConstPreference.MOVE_SHAKE_SPEED_ROBOT;
                mAnimNpc["Take walk"].speed = 1.2f;
                break;
            default:
                break;
        }

        // A camera patrol starts at ×1.6 speed and runs. For example, moveSpeed 5 becomes 8, and
        // the first TweenPositionReturn divides it back to 5 and switches to walking.
        if (npcTypeInfo.CameraId != 0)//摄像头巡逻速度×1.6
        {
            npcTypeInfo.moveSpeed = npcTypeInfo.moveSpeed * 1.6f;
            mAnimNpc.Play("Take run");
        }
        else
            mAnimNpc.Play("Take walk");
        //速度初始化
        moveShake1();
        // Shifts the sway object in local Z, +1000 for most types and -20 for dogs; the offset
        // adds to the current position on every call.
        if (npcType != NpcType.npc_Dog)//非狗
        {
            //发现范围初始化
            moveShake.transform.localPosition = moveShake.transform.localPosition + new Vector3(0f, 0f, 1000f);
        }
        else              //狗
        {
            moveShake.transform.localPosition = moveShake.transform.localPosition + new Vector3(0f, 0f, -20f);
        }
    }

    void sUpdate()
    {
        // Same height snap as the first step of Update: z comes from the map height at the current
        // x and y.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, Global.SceneMgr.getMapZ(this.transform.localPosition.x, this.transform.localPosition.y));
    }

    void Start()
    {


    }
    
	void Update()
	{
		if(Pause.isStop)
			return;

		// Runs before the stop check so stopped and cloned NPCs also follow the map height.
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, Global.SceneMgr.getMapZ(this.transform.localPosition.x, this.transform.localPosition.y));

        if (isNpcStopMoving)//Npc停止运动时(发现玩家运动)
        {
            return;
        }

        //主动移动
        if (Global.CNPCMgr.isMoving)
		{
			if (m_isInit)
			{
			    m_isInit = false;
			    // A path needs at least two points. The NPC starts on point 0, the first leg is
			    // 0→1, and both rotation tweens are turned off so they do not overwrite the
			    // starting heading.
			    if(npcTypeInfo.pathGather.Count > 1)
                {
                    transform.localPosition = new Vector3(npcTypeInfo.pathGather[0].x, npcTypeInfo.pathGather[0].y, transform.localPosition.z);
                    m_moveFlag = 1;
                    npcTweRot.enabled = false;
                    viewTweRot.enabled = false;

                    // 设置初始朝向
                    float angle = 0f;
                    // Heading is measured from +Y. For (1,0), Angle gives 90. For (-1,0), 360-90
                    // gives 270. For (0,-1), offx is 0, so 360-180 gives 180. Straight up gives
                    // 360, the same as 0.
                    float offx = npcTypeInfo.pathGather[1].x - npcTypeInfo.pathGather[0].x;
                    float offy = npcTypeInfo.pathGather[1].y - npcTypeInfo.pathGather[0].y;
                    if (offx > 0)
                    {
                        angle = Vector3.Angle(Vector3.up, new Vector3(offx, offy, 0f));
                    }

                    else
                    {
                        angle = 360f - Vector3.Angle(Vector3.up, new Vector3(offx, offy, 0f));
                    }

                    model.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
                    //承托先转(反向)
                    npcView.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));//承托模型

                    // Shares the first leg's direction with the NPC manager; each later turn
                    // updates it too.
                    Global.CNPCMgr.PlayerDirection = new Vector2(offx, offy);
                }
			    else
			    {
			        // Clears the shared flag, halting the patrol logic of every NPC, and logs the
			        // bad path.
			        Global.CNPCMgr.isMoving = false;
                    Debug.LogError("本敌人移动数据有错！已停止");
			    }

			    //暂停站立
			    if (npcTypeInfo.pathGather.Count >= 3)//若列表里只有2个数据则没有暂停一说
				{
                    // Equal points 1 and 2 mark a standing NPC: the sway is restarted and
                    // disabled, the stand clip plays, and moveLock stays set so no leg starts. In
                    // scene "0-1" such an NPC is also hidden.
                    if (npcTypeInfo.pathGather[1] == npcTypeInfo.pathGather[2])//相邻两个坐标是否相等
                    {
                        moveLock = true;
                        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);
                        moveShake.enabled = false;
                        mAnimNpc.Play("Take stand");
                        if (Global.SceneMgr.SceneNameNow == "0-1") //导弹界面停止巡逻Npc出现
                            MakeNPCAppear(false);
                    }
                }
            }
		    if (!moveLock)
		    {
                twePos.enabled = true;
                moveLock = true;

			    // Vector of the current leg in travel order: [m]-[m-1] going forward and [m-1]-[m]
			    // coming back.
			    float deltaX = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].x - npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].x;
			    float deltaY = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].y - npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].y;
			    float distance = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);

                // Seconds for the leg. For example, a distance of 6 at moveSpeed 5 gives 6 / (0.6
                // × 5) = 2 s.
                float duration = distance / (0.6f * npcTypeInfo.moveSpeed);

                twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, duration);
                // A circular path takes this forward branch even when towards is false.
                if (towards || npcTypeInfo.isCircle)
                {
                    twePos.from = new Vector3(npcTypeInfo.pathGather[m_moveFlag - 1].x, npcTypeInfo.pathGather[m_moveFlag - 1].y, this.transform.localPosition.z);
                    targetPos = new Vector3(npcTypeInfo.pathGather[m_moveFlag].x, npcTypeInfo.pathGather[m_moveFlag].y, this.transform.localPosition.z);
                    twePos.to = targetPos;
                    twePos.duration = duration;
                    twePos.Play();
                    // The finish callback leads to TweenPositionReturn, which unlocks the turn
                    // toward the next leg.
                    twePos.eventReceiver = this.gameObject;
                    twePos.callWhenFinished = "TweenPositionReturn";

                    // After this increment m_moveFlag already points at the next leg, which the
                    // turn below uses.
                    m_moveFlag++;
                    if (m_moveFlag == npcTypeInfo.pathGather.Count)
                    {
                        // A camera patrol ends at the last point without pausing;
                        // TweenPositionReturn disables it once this leg finishes.
                        if (npcTypeInfo.CameraId != 0)//摄像头巡逻
                        {
                            isCameraNpcMoveOver = true;
                            return;
                        }
                        else if (npcTypeInfo.isCircle)
                        {
                            // Loops back so the next leg is 0→1, and its tween starts from point 0
                            // wherever the NPC stands.
                            m_moveFlag = 1;
                        }
                        else
                        {
                            // Ping-pong: with 4 points, after leg 2→3 the flag becomes 4 and is
                            // set back to 3, so the next legs are 3→2, 2→1 and 1→0.
                            towards = false;
                            m_moveFlag--;
                        }

                        // The pause flags are set only at the path ends, not at every waypoint.
                        if (npcTypeInfo.isPause)
                            isMovePause = true;
                        if (npcTypeInfo.isPause2)
                            isMovePause2 = true;


                    }
                }
                else
                {
                    twePos.from = new Vector3(npcTypeInfo.pathGather[m_moveFlag].x, npcTypeInfo.pathGather[m_moveFlag].y, this.transform.localPosition.z);
                    targetPos = new Vector3(npcTypeInfo.pathGather[m_moveFlag - 1].x, npcTypeInfo.pathGather[m_moveFlag - 1].y, this.transform.localPosition.z);
                    twePos.to = targetPos;
                    twePos.duration = duration;
                    twePos.eventReceiver = this.gameObject;
                    twePos.callWhenFinished = "TweenPositionReturn";
                    twePos.Play();

                    // Coming back, the leg runs from m to m-1. When it reaches 0 after leg 1→0,
                    // the direction flips and the flag is set back to 1, so the next leg is 0→1.
                    m_moveFlag--;
                    if (m_moveFlag == 0)
                    {
                        towards = true;
                        m_moveFlag++;

                        if (npcTypeInfo.isPause)
                            isMovePause = true;
                        if (npcTypeInfo.isPause2)
                            isMovePause2 = true;
                    }
                }
            }
        }

		// Runs after TweenPositionReturn clears rotateLock and uses the leg that m_moveFlag points
		// at now, so the NPC turns toward where it goes next.
		if (!rotateLock)
		{
			rotateLock = true;

			float angle = 0f;
			
			float deltaX = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].x - npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].x;
			float deltaY = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].y - npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].y;


            // Same heading rule as the initial facing: measured from +Y, and mirrored to 360 minus
            // the angle when x is not positive.
            if (deltaX > 0)
            {
				angle = Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

            else
            {
				angle = 360f - Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

		    const float dur = ConstPreference.MAX_NPC_MOVE_ROTATE_TIME;
            npcTweRot = UITweener.Begin<TweenRotation>(npcTweRot.gameObject, dur);
            viewTweRot = UITweener.Begin<TweenRotation>(viewTweRot.gameObject, dur);


            // Current yaw of the model is the starting point of the turn.
            float mAngle = npcTweRot.transform.localRotation.eulerAngles.y;

			float viewAngle = viewTweRot.transform.localRotation.eulerAngles.z;
			// 旋转角度不能超过360度
			if (mAngle > 360f)
				mAngle %= 360f;
			if (viewAngle > 360f)
				viewAngle %= 360f;

			// npc转动方向
			if (angle - mAngle > 180f)
				angle -= 360f;
			else if (mAngle - angle > 180f)
				angle += 360f;

			npcTweRot.from = new Vector3(0f, mAngle, 0f);
			npcTweRot.to = new Vector3(0f, angle, 0f);
			npcTweRot.duration = dur;

            // The view starts from its own angle but ends at the same target that was adjusted
            // against the model's yaw.
            viewTweRot.from = new Vector3(0f, 0f, viewAngle);
            viewTweRot.to = new Vector3(0f, 0f, angle);
			viewTweRot.duration = dur;

			// Both turns follow the game time scale.
			npcTweRot.ignoreTimeScale = false;
			viewTweRot.ignoreTimeScale = false;

			npcTweRot.Play();
            viewTweRot.Play();

			viewTweRot.eventReceiver = gameObject;
			viewTweRot.callWhenFinished = "TweenRotateReturn";
            // Tells the NPC manager the direction of the next leg.
            Global.CNPCMgr.PlayerDirection = new Vector2(deltaX, deltaY);
        }
	}

	// 移动结束后执行
	void TweenPositionReturn()
	{
        // The flag is cleared before the delayed call, so the second run skips the pause and
        // continues.
        if (isMovePause)
        {
            mAnimNpc.Play("Take stand");
            isMovePause = false;
            Invoke("TweenPositionReturn", ConstPreference.NPC_MOVE_PAUSE_TIME);

            return;
        }

        // Undoes the ×1.6 camera speed from Init once, on the first arrival.
        if (npcTypeInfo.CameraId != 0 && isCameraFirst)//摄像头巡逻速度×0.625
        {
            isCameraFirst = false;

            npcTypeInfo.moveSpeed = npcTypeInfo.moveSpeed / 1.6f;
            mAnimNpc.Play("Take walk");
        }

        // Resets the patrol fields so a reactivated object initializes again from point 0.
        // moveLock is left false, so the first leg starts right after initialization.
        if (isCameraNpcMoveOver && npcTypeInfo.CameraId != 0)//摄像头巡逻走完删除
        {
            moveLock = false;
            rotateLock = true;
            targetPos = new Vector3(0, 0, 0);
            m_isInit = true;
            towards = true;
            m_moveFlag = 0;
            movingLock = true;
            isCameraFirst = true;
            isCameraNpcMoveOver = false;
            gameObject.SetActive(false);

            return;
        }

        // Stops the sway at the waypoint and lets the next Update start the turn.
        moveShake.enabled = false;
		rotateLock = false;
	}

	// 转动朝向结束后执行
	void TweenRotateReturn()
	{
        // The flag is cleared before the 4 s delayed call, so the second run continues the patrol.
        if (isMovePause2)
        {
            mAnimNpc.Play("Take stand");
            isMovePause2 = false;
            Invoke("TweenRotateReturn", 4);

            return;
        }

        // Avoids restarting the walk clip from its first frame when it is already playing.
        if (!mAnimNpc.IsPlaying("Take walk"))
        {
            mAnimNpc.Play("Take walk");
        }

        // Unlocking moveLock here makes each turn finish before the next leg starts.
        moveShake.enabled = true; // 转动朝向完毕后再移动
        moveLock = false;
        
	}

    // 触碰
    void OnTriggerEnter2D(Collider2D other)
    {
        // A hidden or cloned instance ignores contact unless it is chasing.
        if (!modelIsReally && !m_isRunningUp)
            return;

        switch (other.tag)
        {
            // Touching the player fails only for an NPC that is patrolling and can be found, and
            // not while the powder or drug tool is in effect for NPCs it works on. Dogs and robots
            // never fail the player by touch.
            case "Role":
                if (m_isRunningUp || !isCanbeFound) return;

                if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective) return;

                if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) return;

                if (npcType == NpcType.npc_Dog || npcType == NpcType.npc_Robot) return;
                Global.FailedTipsMgr.OpenForm();
                break;
            // A box fails the player only when boxes work on this NPC type; the box timer is reset
            // first.
            case "Box":
                if (m_isRunningUp || !isCanbeFound) return;

                if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) return;

                if (!npcTypeInfo.npcToolsType.isBoxEffective) return;
                Global.RoleMgr.useBoxLastTime = 0;
                Global.FailedTipsMgr.OpenForm();

                break;
            case "Bone":
                if (m_isRunningUp)
                    return;
                break;
            case "Needle":
                if (!npcTypeInfo.npcToolsType.isNeedleEffective)
                    return;
                SeeNeedle(other);
                break;
            // The nail makes this NPC change sides; SeeRoleLater handles the "VertigoNail" order.
            case "VertigoNail":
                if (!npcTypeInfo.npcToolsType.isPoisonEffective)
                    return;
                SeeRoleLater(other, "VertigoNail");
                break;
            // Only remembers the TV object for later RemoveNpc calls.
            case "TV":
                TVObj = other.gameObject;
                break;
            default:
                break;
        }
    }
    //适用于视线区域内的粘贴物
    void ViewOnTriggerEnter2D(Collider2D other)
    {
        if (!modelIsReally && !m_isRunningUp && !isDogRunningUp)
            return;

        switch (other.tag)
        {
            // An NPC already going for an item ignores new ones.
            case "Money":
                if (isSeeMoney) return;


                if (!npcTypeInfo.npcToolsType.isMoneyEffective)
                    return;

                //NPC视线逻辑
                if (!npcTypeInfo.isAcrossWall)
                {
                    // Line of sight up to 3 units toward the money. Hits come ordered by distance:
                    // an untagged collider before the money blocks the sighting, and reaching the
                    // money first ends the check.
                    RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector2(transform.position.x,
                        transform.position.y), new Vector2(other.transform.position.x - transform.position.x, other.transform.position.y - transform.position.y), 3);

                    if (hits != null)
                    {
                        int length = hits.Length;
                        for (int i = 0; i < length; i++)
                        {
                            if (hits[i].transform.CompareTag("Untagged"))
                            {
                                return;
                            }
                            if (hits[i].transform.CompareTag("Money"))
                            {
                                break;
                            }
                        }
                    }
                }

                SeeMoneyBone(other, "Money");
                break;
            // Bones need no line of sight, only that bones work on this type.
            case "Bone":
                if (isSeeMoney) return;
                if (!npcTypeInfo.npcToolsType.isBoneEffective)
                    return;
                SeeMoneyBone(other, "Bone");
                break;
            case "VertigoNail":
                if (m_isRunningUp)
                    return;
                break;
        }
    }

    /// <summary>
    /// Runs for each contact step while the player or a box stays in view, so the sighting is
    /// checked again until one gets through.
    /// </summary>
    void ViewOnTriggerStay2D(Collider2D other)
    {
        if (!modelIsReally && !m_isRunningUp && !isDogRunningUp)
            return;

        if (other.CompareTag("Role"))
        {
            if (m_isRunningUp)
                return;
            if (isSeeMoney)
                return;
            if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective) return;

            if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) return;

            SeeRoleLater(other);
        }
        else if (other.CompareTag("Box"))
        {
            if (m_isRunningUp)
                return;
            if(npcTypeInfo.npcToolsType.isBoxEffective)
                return;
            if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective) return;

            if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) return;

            SeeRoleLater(other);
        }
    }
    void ViewOnTriggerExit2D(Collider2D other)
    {
        // Undoes the barking swap of a dog copy when the player leaves its view.
        if (!modelIsReally && !isDogSeeRoleAross)
            return;

        switch (other.tag)
        {
            case "Role":
                if (isDogSeeRoleAross)
                {
                    // Stops the repeating bark even when the dog has already taken bait.
                    CancelInvoke("DogAudio");
                }
                if (m_isDogSeeRoleArossSeeDone)
                    return;
                if (isDogSeeRoleAross)
                {
                    DogSeeRoleArossMiss();
                }
                break;
            case "Money":
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// True starts a 700-tick alpha pulse ending fully visible. False hides the mesh, view and
    /// shadow at once and disables the polygon collider. Neither branch stops a fade already
    /// running.
    /// </summary>
    public void MakeNPCAppear(bool isAppear)
	{
		if (isAppear)
		{
			// 渐变开始
			gc = 0;
			gcAll = 0;
            isAdd = true;
			// GradualChange runs repeatedly until it cancels itself at tick 700.
			InvokeRepeating("GradualChange", 0f, 0.004f);
			// Restarts the patrol turn only for an idle NPC marked isSeeTV whose path is not a
			// standing one (points 1 and 2 differ).
			if (moveLock && rotateLock && isSeeTV && !viewTweRot.enabled && !twePos.enabled)
			{				
				if (npcTypeInfo.pathGather.Count >= 3) // 若列表里只有2个数据（但路线保持不动）则没有暂停一说
				{
                    if (npcTypeInfo.pathGather[1] != npcTypeInfo.pathGather[2])
                    {
                        // 重新执行
                        rotateLock = false;
                    }
                }
			}

		}
		else
		{
			// 渐变开始
			MeshFilter m = GetComponent<MeshFilter>();

			// Alpha lives in the mesh vertex colours, so the shader must use vertex alpha for this
			// to show.
			Color[] c = m.mesh.colors;

			for (int i = c.Length - 1; i >= 0; --i)
            {
				c[i].a = 0f;
            }

			m.mesh.colors = c;			

			Color v = npcViewShort.color;
			v.a = 0f;
			npcViewShort.color = v;

            Color v2 = npcViewLong.color;
            v2.a = 0f;
            npcViewLong.color = v2;

            Color b = spShadow.color;
            b.a = 0f;
            spShadow.color = b;

            modelIsReally = false;
            ((PolygonCollider2D)transform.GetComponent("PolygonCollider2D")).enabled = false;
		}
	}

	/// <summary>
	/// Ramps gc up and down by one each tick and uses 0.01 × gc as the mesh alpha. It reaches 100,
	/// 0, 100, 0, 100, 0 and 100 at ticks 100 to 700, so the NPC blinks three times and ends
	/// opaque. Paused ticks are not counted.
	/// </summary>
	void GradualChange()
	{
		if(Pause.isStop)
			return;

		gcAll += 1;

		if (isAdd)
			gc += 1;
		else
			gc -= 1;

		MeshFilter m = GetComponent<MeshFilter>();
		
		Color[] c = m.mesh.colors;

		for (int i = c.Length - 1; i >= 0; --i)
			c[i].a = 0.01f * gc;
		
		m.mesh.colors = c;

		if (gc == 100f)
			isAdd = false;
		if (gc == 0f)
			isAdd = true;

		// At the end the view and shadow sprites come back, and the NPC counts as real and
		// collidable again.
		if(gcAll == 700)
		{
			CancelInvoke("GradualChange");

			Color v = npcViewShort.color;
            v.a = 1;
            npcViewShort.color = v;


            Color v2 = npcViewLong.color;
            v2.a = 1;
            npcViewLong.color = v2;

            Color b = spShadow.color;
            b.a = 1;
            spShadow.color = b;

            modelIsReally = true;
			((PolygonCollider2D)transform.GetComponent("PolygonCollider2D")).enabled = true;
		}
	}

    /// <summary>
    /// Fades this instance out over 120 ticks. With isOriginal true the object is only hidden and
    /// kept, with its collider disabled. Otherwise the view is hidden and npcMiss gives the object
    /// to DestroyShadow at the end.
    /// </summary>
    public void MakeNPCMiss(bool isOriginal=false)
    {
        // The parameter has the same name as the field, so the field is set explicitly for npcMiss
        // to read.
        this.isOriginal = isOriginal;
        npcMissingAnim.SetActive(true);
        missingc = 120;
        Color v = spShadow.color;
        v.a = 0f;
        spShadow.color = v;

        Color v2 = npcViewShort.color;
        v2.a = 0.0f;
        npcViewShort.color = v2;

        Color v3 = npcViewLong.color;
        v3.a = 0f;
        npcViewLong.color = v3;

        InvokeRepeating("npcMiss", 0, 0.0031f);
        
        if (isOriginal)
        {
            modelIsReally = false;
            ((PolygonCollider2D)transform.GetComponent("PolygonCollider2D")).enabled = false;
        }
        else
        {
            npcView.SetActive(false);
        }
    }

    /// <summary>
    /// Alpha is 0.01 × (max(missingc, 20) − 20). At 119 it is 0.99, at 70 it is 0.5, and from 20
    /// down to 0 it stays 0, which keeps the model invisible for the last 20 ticks.
    /// </summary>
    void npcMiss()
    {
        if (Pause.isStop)
            return;

        missingc -= 1;

        MeshFilter m = GetComponent<MeshFilter>();

        Color[] c = m.mesh.colors;

        for (int i = c.Length - 1; i >= 0; --i)
            c[i].a = 0.01f * ((missingc >= 20 ? missingc : 20) - 20);

        m.mesh.colors = c;

        // When the countdown ends, a kept original gets every alpha zeroed again and its missing
        // animation turned off; any other instance is handed to DestroyShadow.
        if (missingc == 0f)
        {
            CancelInvoke("npcMiss");
            if (isOriginal)
            {
                MeshFilter m1 = GetComponent<MeshFilter>();

                Color[] c1 = m.mesh.colors;

                for (int i = c1.Length - 1; i >= 0; --i)
                    c1[i].a = 0f;

                m1.mesh.colors = c1;

                Color v = npcViewShort.color;
                v.a = 0f;
                npcViewShort.color = v;

                Color v2 = npcViewLong.color;
                v2.a = 0f;
                npcViewLong.color = v2;

                Color v3 = spShadow.color;
                v3.a = 0f;
                spShadow.color = v3;


                isOriginal = false;
                npcMissingAnim.SetActive(false);
            }
            else
            {
                    Global.NpcMgr.DestroyShadow(gameObject);
            }
        }
    }

    /// <summary>
    /// Reacts to a sighting of the player or a box, or to the nail when order is "VertigoNail". For
    /// a sighting it checks line of sight, then spawns a chasing copy and hides this instance. A
    /// nail turns the NPC into a helper.
    /// </summary>
    void SeeRoleLater(Collider2D other, string order = "")
    {
        // A TV watcher is taken off the TV's list first.
        if (isSeeTv)
        {
            NpcTelevision tv = TVObj.GetComponent<NpcTelevision>();
            if (tv != null)
            {
                isSeeTvExit = true;
                tv.RemoveNpc(gameObject);
            }
        }

        if (order != "VertigoNail")
        {
            // Counted before the line-of-sight check, so blocked sightings are counted too.
            Global.NpcMgr.NpcRealizeCount++;
            //NPC视线逻辑
            RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector2(transform.position.x,
                        transform.position.y - 0.3f), new Vector2(Global.CRole.PlayerPosX - transform.position.x, Global.CRole.PlayerPosY - transform.position.y), 3, 1);

            if (hits != null)
            {
                int length = hits.Length;
                for (int i = 0; i < length; i++)
                {
                    // An "Enter" collider before the player or roleWall cancels the sighting.
                    if (hits[i].transform.CompareTag("Enter"))
                    {
                        return;
                    }
                    if (hits[i].transform.CompareTag("RolePosition"))
                    {
                        break;
                    }
                    if (hits[i].transform.CompareTag("roleWall"))
                    {
                        break;
                    }
                }

                // Second pass: an untagged collider before the player blocks the view, and a dog
                // whose view is blocked this way starts barking instead. An "Enemy" collider
                // blocks only from the fourth hit on.
                for (int i = 0; i < length; i++)
                {
                    if (hits[i].transform.CompareTag("Untagged"))
                    {
                        if (npcType == NpcType.npc_Dog)
                        {
                            DogSeeRoleAcross();
                        }
                        return;
                    }
                    if (hits[i].transform.CompareTag("Enemy") && i > 2)
                    {
                        return;
                    }
                    if (hits[i].transform.CompareTag("RolePosition"))
                    {
                        break;
                    }
                    if (hits[i].transform.CompareTag("roleWall"))
                    {
                        break;
                    }
                }
            }

        }

        // 裏切り //
        if (order == "VertigoNail")
        {
            if (m_isRunningUp || isNpcStopMoving)
            {
                twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
                twePos.enabled = false;

                // Drops a pending money target and clears the item's viewer information.
                if (isSeeMoney && modelIsReally)
                {
                    isSeeMoney = false;
                    modelIsReally = false;
                    isSeeMoneySeeOther = true;
                    if (moneyCollider != null)
                    {
                        CashForm m = moneyCollider.gameObject.GetComponent<CashForm>();
                        if (m != null)
                            m.ClearThisInfo();
                    }
                }
                int c = 100;
                NPCRunUp r = GetComponent<NPCRunUp>();
                r.enabled = true;

                // Consumes the nail item, adds this NPC to the helper list and ranks it by the
                // list size. Count 0 marks the run as helping rather than chasing. Without a nail
                // collider nothing more happens.
                if (order == "VertigoNail")
                {
                    if (other != null)
                    {
                        Global.NpcMgr.DestroyShadow(other.gameObject);
						Global.MainFormMgr.HidePickUp();

						Global.RoleMgr.npcHelpObj.Add(this.gameObject);

						r.RankForNail = Global.RoleMgr.npcHelpObj.Count;
                        c = 0;
                    }
                    else
                    {
                        return;
                    }
                }

                modelIsReally = false;
                moveShake.enabled = false;
                m_isRunningUp = false;
                // Resets the sway object to its neutral rotation, the start of the sway cycle.
                moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
                GetComponent<TweenPosition>().enabled = false;
                isNpcStopMoving = true;
                npcTweRot.enabled = false;
                viewTweRot.enabled = false;


                if (r.npcControl == null)
                {
                    r.npcControl = npcControl;
                }

                // Hides this instance but keeps it (isOriginal), then starts the run with rank 0.
                this.MakeNPCMiss(true);
                r.RunUp(c);
                return;
            }
        }

        int count = 100;
        // A copy of the patrolling NPC does the chase: it starts hidden as a non-real model,
        // marked running, and without sway, position or rotation tweens.
        GameObject newModel = Instantiate(gameObject) as GameObject;
        NPCControl f = newModel.GetComponent<NPCControl>();
        f.modelIsReally = false;
        f.moveShake.enabled = false;
        f.m_isRunningUp = true;
        f.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
        newModel.GetComponent<TweenPosition>().enabled = false;
        f.isNpcStopMoving = true;
        f.npcTweRot.enabled = false;
        f.viewTweRot.enabled = false;

        f.npcTypeInfo = npcTypeInfo;

        // getNewModel may return a different object than the one passed in, so every later access
        // uses its result.
        newModel = Global.CNPCMgr.getNewModel(newModel);

        newModel.transform.position = transform.position;
        newModel.transform.localRotation = transform.localRotation;

        NPCRunUp r2 = newModel.GetComponent<NPCRunUp>();
        if (r2 == null)
        {
            Debug.Log("复制模型后调用脚本失败");
        }
        r2.enabled = true;
        f.npcControl = this;
        r2.npcControl = this;


        r2.npcTypeInfo = npcTypeInfo;

        // For a normal sighting, the first helper not yet going to fight is sent, and count
        // becomes its 1-based position. For example, with helpers A (busy) and B (free), B is sent
        // and count is 2. With no free helper, count stays 100.
        if (Global.RoleMgr.npcHelpObj.Count > 0 && order != "VertigoNail")
        {
            for (int i = 0; i < Global.RoleMgr.npcHelpObj.Count; i++)
            {
                if (!Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().isGoToFight)
                {
                    Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().isGoToFight = true;
                    count = i + 1;
                    break;
                }
            }
        }


        // A nail on a patrolling NPC makes the new copy the helper, ranked by the list size.
        // Without a nail collider the copy is destroyed again.
        if (order == "VertigoNail")
        {
            if (other != null)
            {
				Global.NpcMgr.DestroyShadow(other.gameObject);
				Global.MainFormMgr.HidePickUp();

				Global.RoleMgr.npcHelpObj.Add(newModel);

				NPCRunUp runUp = newModel.GetComponent<NPCRunUp>();
				if (runUp != null)
					runUp.RankForNail = Global.RoleMgr.npcHelpObj.Count;

                count = 0;
                f.m_isRunningUp = false;
            }
            else
            {
                Destroy(newModel);
                return;
            }
        }
        

        // A chase hides the original at once; a helper run instead fades the original out while
        // keeping the object.
        if (count != 0)
            MakeNPCAppear(false);
        else
            MakeNPCMiss(true);
        r2.RunUp(count);
    }

    /// <summary>
    /// The dog's view is blocked but it heard or saw the player: a copy stands and barks with its
    /// view sprites off, the original hides, and the copy repeats DogAudio every 0.6 s until
    /// ViewOnTriggerExit2D cancels it.
    /// </summary>
    void DogSeeRoleAcross()
    {
        Global.RoleMgr.isDogFoundState = true;
        GameObject newModel = Instantiate(gameObject) as GameObject;
        newModel = Global.CNPCMgr.getNewModel(newModel);
        newModel.GetComponent<TweenPosition>().enabled = false;

        NPCControl other = newModel.GetComponent<NPCControl>();
        other.moveShake.enabled = false;
        newModel.transform.localPosition = transform.localPosition;
        newModel.transform.localRotation = transform.localRotation;
        other.isNpcStopMoving = true;
        other.isDogSeeRoleAross = true;
        other.npcControl = this;
        other.npcTypeInfo = npcTypeInfo;
        other.m_isRunningUp = true;
        other.mAnimNpc.Play("stand shout");
        //关闭npc承托
        SpriteRenderer[] spSeeRole;
        spSeeRole = other.npcView.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < spSeeRole.Length; i++)
        {
            spSeeRole[i].enabled = false;
        }

        MakeNPCAppear(false);
        other.InvokeRepeating("DogAudio",0,0.6f);
    }

    /// <summary>
    /// Runs on the barking copy: it keeps the shared dog-found flag set and starts the bark sound
    /// only when it is not already playing.
    /// </summary>
    void DogAudio()
    {
        Global.RoleMgr.isDogFoundState = true;
        if (!Global.audioMgr.checkEOMIsPlaying("askdog"))
        {
            Global.audioMgr.PlayAudio("askdog", true, false);
        }
    }


    /// <summary>
    /// Runs on the dog copy: it clears the found flag, brings the original back and fades this copy
    /// out for destruction.
    /// </summary>
    void DogSeeRoleArossMiss()
    {
        Global.RoleMgr.isDogFoundState = false;
        npcControl.MakeNPCAppear(true);
        MakeNPCMiss(false);
    }

    public void MakeAllNpcLongViews()
    {
    }

    // 替身
    public void SeeTVLater(Vector2 position, Vector2 TVposition)
    {
        if (!m_isRunningUp && !isNpcStopMoving)
        {
            GameObject newModel = Instantiate(gameObject) as GameObject;
            newModel = Global.CNPCMgr.getNewModel(newModel);
            newModel.GetComponent<TweenPosition>().enabled = false;

            NPCControl other = newModel.GetComponent<NPCControl>();
            other.moveShake.enabled = false;
            other.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
            newModel.transform.localPosition = transform.localPosition;
            newModel.transform.localRotation = transform.localRotation;
            other.isNpcStopMoving = true;

            other.npcTypeInfo = npcTypeInfo;
            other.TVObj = TVObj;
            npcControl = other;
            other.npcControl = this;
            other.isSeeTv = true;
            other.isCanbeFound = false;
            MakeNPCAppear(false);
            other.FenshenToTV(position, TVposition);
        }
        else
        {
            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;

            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm m2 = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (m2 != null)
                        m2.ClearThisInfo();
                }
            }

            m_isRunningUp = false;
            NPCRunUp runUp = gameObject.GetComponent<NPCRunUp>();
            npcTypeInfo = runUp.npcTypeInfo;
            isCanbeFound = false;
            runUp.enabled = false;
            isTVFenshen = true;

            modelIsReally = true;
            isSeeTv = true;
            FenshenToTV(position, TVposition);
        }
    }

    /// <summary>
    /// Faces the TV spot, then walks there at half patrol speed; GetToVTLater runs on arrival.
    /// </summary>
    public void FenshenToTV(Vector2 position, Vector2 TVpoisition)
    {
        TVPoisition = TVpoisition;

        twePos.enabled = true;
        npcTweRot.enabled = false;
        viewTweRot.enabled = false;
        

            float deltaX = position.x - transform.localPosition.x;
            float deltaY = position.y - transform.localPosition.y;
            float angle = 0f;

            if (deltaX > 0)
            {
                angle = Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

            else
            {
                angle = 360f - Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

            model.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
            //承托先转(反向)
            npcView.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));//承托模型
                        
                        
                        
            float distance = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
            // For example, 6 units at moveSpeed 5 gives 2 s, doubled to 4 s.
            float duration = distance / (0.6f * npcTypeInfo.moveSpeed);
            duration = duration * 2;
            twePos = UITweener.Begin<TweenPosition>(gameObject, duration);
            twePos.from = transform.localPosition;
            twePos.to = new Vector3(position.x, position.y, transform.localPosition.z);
            twePos.duration = duration;
            twePos.Play();
            twePos.eventReceiver = gameObject;
            twePos.callWhenFinished = "GetToVTLater";
            mAnimNpc.Play("Take walk");

    }
    
	/// <summary>
	/// On arrival: the view is hidden, the NPC stands and stops counting as real, and it turns to
	/// face the TV itself.
	/// </summary>
	void GetToVTLater()
	{
        npcView.SetActive(false);

		mAnimNpc.Play("Take stand");
		modelIsReally = false;

        float angle = 0f;
        float deltaX = TVPoisition.x - transform.localPosition.x;
        float deltaY = TVPoisition.y - transform.localPosition.y;

        if (deltaX > 0)
        {
            angle = Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
        }

        else
        {
            angle = 360f - Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
        }

        model.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
	}
	
	/// <summary>
	/// An instance that walked over in place brings back the original stored in its NPCRunUp and
	/// fades out itself. Otherwise this instance fades back in and the one in npcControl fades out
	/// and is handed to DestroyShadow.
	/// </summary>
	public void SeeTVOver()// 电视里的人物观看结束后
    {
        if (isTVFenshen)// 有替身情况
        {
            gameObject.GetComponent<NPCRunUp>().npcControl.MakeNPCAppear(true);
            MakeNPCMiss(false);
        }
        else// 原来的人物
        {
            MakeNPCAppear(true);
            npcControl.MakeNPCMiss(false);
        }
    }

    /// <summary>
    /// A patrolling NPC hands the faint to a fresh copy that keeps the needle as its item. A
    /// chasing or stopped instance faints in place: it leaves any TV, stops following and running,
    /// and drops a money target; when there is no money target it takes its original from NPCRunUp.
    /// </summary>
    private void SeeNeedle(Collider2D box)
    {

        if (!m_isRunningUp && !isNpcStopMoving)
        {
            GameObject newModel = Instantiate(gameObject) as GameObject;
            newModel = Global.CNPCMgr.getNewModel(newModel);
            newModel.GetComponent<TweenPosition>().enabled = false;

            NPCControl npc = newModel.GetComponent<NPCControl>();
            npc.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
            npc.moveShake.enabled = false;
            npc.npcControl = this;
            npc.moneyCollider = box;
            npc.modelIsReally = false;
            npc.npcTypeInfo = npcTypeInfo;
            npc.isNpcStopMoving = true;
            newModel.transform.localPosition = transform.localPosition;
            newModel.transform.localRotation = transform.localRotation;
			MakeNPCAppear(false);
            npc.NeedleEvent();
        }
        else
        {
            if (isSeeTv)
            {
                NpcTelevision tv = TVObj.GetComponent<NpcTelevision>();
                if (tv != null)
                {
                    isSeeTvExit = true;
                    tv.RemoveNpc(gameObject);
                }

            }

            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;

            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm m = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (m != null)
                        m.ClearThisInfo();
                }
            }
            else
            {
                npcControl = gameObject.GetComponent<NPCRunUp>().npcControl;
            }
            gameObject.GetComponent<NPCRunUp>().isCanFollow = false;
            moneyCollider = box;
            m_isRunningUp = false;
            GetComponent<TweenPosition>().enabled = false;
            gameObject.GetComponent<NPCRunUp>().enabled = false;

            NeedleEvent();
        }
        CollisionObject = box;
    }
    /// <summary>
    /// Plays the faint with a pain sound for its type, consumes the needle item, and swaps back
    /// after ConstPreference.TOOL_MAX_NEEDLE_FAINT_TIME.
    /// </summary>
    public void NeedleEvent()
    {
        if (moneyCollider == null)
        {
            NeedleLater();
        }
        npcView.gameObject.SetActive(false);
        mAnimNpc.Play("Take faint");
        if (npcType == NpcType.npc_Dog)
        {
            Global.audioMgr.PlayAudio("dog_pain", true, false);
        }
        else if (npcType == NpcType.npc_Woman)
        {
            Global.audioMgr.PlayAudio("woman_pain", true, false);
        }
        else
        {
            Global.audioMgr.PlayAudio("man_pain", true, false);
        }
        Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
		Global.MainFormMgr.HidePickUp();
        Invoke("NeedleLater", ConstPreference.TOOL_MAX_NEEDLE_FAINT_TIME);
    }

    /// <summary>
    /// Swap back: the original fades in and this instance fades out, then it is given to
    /// DestroyShadow.
    /// </summary>
    void NeedleLater()
    {
        npcControl.MakeNPCAppear(true);
        MakeNPCMiss(false);
    }

    /// <summary>
    /// Robots and the other types get the marker without a sound.
    /// </summary>
    public void PlayDoubtAnim(bool isPlay)
    {
        mAnimDoubt.SetActive(isPlay);
        if(isPlay == true)
        {

            if (npcType == NpcType.npc_Woman)
            {
                Global.audioMgr.PlayAudio("askwoman", true, false);
            }
            if (npcType == NpcType.npc_Nor)
            {
                Global.audioMgr.PlayAudio("askman", true, false);
            }
            if (npcType == NpcType.npc_Dog)
            {
                Global.audioMgr.PlayAudio("askdog", true, false);
            }

        }
    }

    /// <summary>
    /// A patrolling NPC sends a copy after the money or bone, and the two are linked both ways. A
    /// chasing instance goes itself: it leaves any TV and stops running, and a dog stops following.
    /// Either way, RemoveFormer then tells the item which tool was taken.
    /// </summary>
    private void SeeMoneyBone(Collider2D box, string str)
    {
        toolsName = str;

        if (!m_isRunningUp)
        {
            GameObject newModel = Instantiate(gameObject) as GameObject;
            newModel = Global.CNPCMgr.getNewModel(newModel);
            newModel.GetComponent<TweenPosition>().enabled = false;

            NPCControl other = newModel.GetComponent<NPCControl>();

            other.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
            other.moveShake.enabled = false;
            other.isNpcStopMoving = true;
            other.isSeeMoney = true;
            other.npcTypeInfo = npcTypeInfo;
            other.npcControl = this;
            npcControl = other;
            other.moneyCollider = box;
            newModel.transform.localPosition = transform.localPosition;
            newModel.transform.localRotation = transform.localRotation;

            // The copy starts its sequence before the original hides.
            other.SeeMoneyLater(str);
            MakeNPCAppear(false);
        }
        else
        {
            if (isSeeTv)
            {
                NpcTelevision tv = TVObj.GetComponent<NpcTelevision>();
                if (tv != null)
                {
                    isSeeTvExit = true;
                    tv.RemoveNpc(gameObject);
                }
            }

            if (npcType == NpcType.npc_Dog)
            {
                gameObject.GetComponent<NPCRunUp>().isCanFollow = false;
            }
            moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, -90f));
            moneyCollider = box;
            m_isRunningUp = false;
            gameObject.GetComponent<NPCRunUp>().enabled = false;
            if (npcTypeInfo.npcType == NpcBase.npcType.woman)
            {
                twePos = UITweener.Begin<TweenPosition>(gameObject, 2f);
                twePos.enabled = false;
            }
            // A barking dog copy keeps its link and is marked as having taken bait, so leaving its
            // view no longer swaps it back.
            if (!isDogSeeRoleAross)
            {
                npcControl = gameObject.GetComponent<NPCRunUp>().npcControl;
            }
            else
            {
                m_isDogSeeRoleArossSeeDone = true;
            }
            Global.RoleMgr.isDogFoundState = false;
            SeeMoneyLater(str);
        }
        CollisionObject = box;
        RemoveFormer();
    }

    /// <summary>
    /// Makes RunToMoney send this copy back to chasing instead of picking the item up.
    /// </summary>
    public void RemoveMoneyState()
    {
        isRemoveMoneyState = true;
    }

    /// <summary>
    /// Start of the money sequence: stand with the doubt marker, then SeeMoneyLater2 after 0.7 s.
    /// The str argument is not used here.
    /// </summary>
    public void SeeMoneyLater(string str)
    {
        mAnimNpc.Play("Take stand");
        Invoke("SeeMoneyLater2", 0.7f);
        mAnimDoubt.SetActive(true);
    }

    /// <summary>
    /// Only acts when a collider was recorded, and expects a CashForm on it.
    /// </summary>
    void RemoveFormer()
    {
        if (CollisionObject != null)
        {
            CollisionObject.gameObject.GetComponent<CashForm>().RemoveFormer(toolsName);
        }
    }

    /// <summary>
    /// Gives up if the item is gone (FaintOver after 8 s) or inactive (after 20 s). Otherwise it
    /// either shares the item when several NPCs view it (viewCount above 1 and not 10), claims it
    /// when nobody found it yet, or drops the target when it is already claimed.
    /// </summary>
    void SeeMoneyLater2()
    {
        if (moneyCollider == null)
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            Invoke("FaintOver", 8);
            return;
        }
        else if (!moneyCollider.gameObject.activeSelf)
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            Invoke("FaintOver", 20);
            return;
        }
        moneyPosition = moneyCollider.transform.position;
        CashForm c = moneyCollider.gameObject.GetComponent<CashForm>();
        if (c.viewCount > 1 && c.viewCount != 10)
        {
            seeMoneyTogether = true;
        }
        else if (!c.isBeFound)
        {
            c.IsBeFound();
        }
        else
        {
            moneyCollider = null;
        }
        Invoke("OneSecondLater", 0.5f);// 稍等确定一下
    }

    /// <summary>
    /// After the short wait, an NPC whose target was dropped or vanished gives up (FaintOver after
    /// 3 s). Otherwise dogs walk and the others run to the stored position in 1 s, unaffected by
    /// the time scale.
    /// </summary>
    void OneSecondLater()
    {
        mAnimDoubt.SetActive(false);
        if (moneyCollider == null)
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            modelIsReally = false;
            Invoke("FaintOver", 3);
            return;
        }
        else if (!moneyCollider.gameObject.activeSelf && !seeMoneyTogether)
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            Invoke("FaintOver", 3);
            return;
        }
        if (npcTypeInfo.npcType == NpcBase.npcType.dog)
        {
            mAnimNpc.Play("Take walk");
        }
        else
        {
            mAnimNpc.Play("Take run");
        }

        isRunningToMoney = true;
        TweenPositionByPublic(gameObject, transform.position, moneyPosition, 1f, "RunToMoney", twePos, true);
    }

    /// <summary>
    /// On reaching the item a shared item only gets its NpcCount raised, with no end scheduled
    /// here. An active item is consumed with the happy clip and sound and an end after 6 s. A
    /// missing item leads to doubt and an end after 3 s.
    /// </summary>
    void RunToMoney()
    {
        modelIsReally = false;
        // Sends the copy back to chasing: NPCRunUp takes over with the same link and data and a
        // shakeTime of 9, and this component is disabled.
        if (isRemoveMoneyState)
        {
            twePos.enabled = false;
            m_isRunningUp = true;
            NPCRunUp runup = GetComponent<NPCRunUp>();
            runup.enabled = true;
            runup.npcControl = npcControl;
            runup.npcTypeInfo = npcTypeInfo;
            runup.ViewShake(npcView.gameObject, false);
            runup.shakeTime = 9;
            this.enabled = false;
            return;
        }
        isRunningToMoney = false;
        if (seeMoneyTogether)
        {
            CashForm c = moneyCollider.gameObject.GetComponent<CashForm>();
            c.NpcCount++;
        }
        else if (moneyCollider != null && moneyCollider.gameObject.activeSelf)
        {
            Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
			Global.MainFormMgr.HidePickUp();

            mAnimNpc.Play("Take happy");
            npcView.gameObject.SetActive(false);
            mAnimHappy.SetActive(true);
            if (npcType == NpcType.npc_Dog)
            {
                Global.audioMgr.PlayAudio("dog_small", true, false);
            }
            else if (npcType == NpcType.npc_Woman)
            {

                Global.audioMgr.PlayAudio("woman_small", true, false);
            }
            else
            {
                Global.audioMgr.PlayAudio("man_small", true, false);
            }


            Invoke("FaintOver", 6);
        }
        else
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            Invoke("FaintOver", 3);
            return;
        }
    }

    /// <summary>
    /// Consumes the tracked item, or obj when none is tracked, and plays the same happy reaction as
    /// RunToMoney, ending after 6 s.
    /// </summary>
    public void PickUpHappy(GameObject obj)
    {
        if (moneyCollider == null)
        {
			Global.NpcMgr.DestroyShadow(obj);
        }
        else
        {
			Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
        }
		Global.MainFormMgr.HidePickUp();


        mAnimNpc.Play("Take happy");
        npcView.gameObject.SetActive(false);
        mAnimHappy.SetActive(true);
        if (npcType == NpcType.npc_Dog)
        {
            Global.audioMgr.PlayAudio("dog_small", true, false);
        }
        else if (npcType == NpcType.npc_Woman)
        {

            Global.audioMgr.PlayAudio("woman_small", true, false);
        }
        else
        {
            Global.audioMgr.PlayAudio("man_small", true, false);
        }


        Invoke("FaintOver", 6);
    }

    /// <summary>
    /// Only makes the NPC invisible. Unlike MakeNPCAppear(false), it leaves modelIsReally and the
    /// collider as they are.
    /// </summary>
    public void HideThis()
    {
        MeshFilter m = GetComponent<MeshFilter>();

        Color[] c = m.mesh.colors;

        for (int i = c.Length - 1; i >= 0; --i)
            c[i].a = 0f;

        m.mesh.colors = c;

        Color v = npcViewShort.color;
        v.a = 0.0f;
        npcViewShort.color = v;

        Color v2 = npcViewLong.color;
        v2.a = 0f;
        npcViewLong.color = v2;

        Color v3 = spShadow.color;
        v3.a = 0f;
        spShadow.color = v3;
    }

    /// <summary>
    /// Common end of the reactions: the linked instance fades back in, both markers are hidden, and
    /// this instance fades out and goes to DestroyShadow.
    /// </summary>
    public void FaintOver()
    {
        npcControl.MakeNPCAppear(true);
        mAnimDoubt.SetActive(false);
        mAnimHappy.SetActive(false);
        MakeNPCMiss(false);
    }

    /// <summary>
    /// The optional twePos parameter hides the field of the same name, so the tween that Begin
    /// returns on this object is stored only in the parameter. The target object receives the
    /// finish callback when a method name is given.
    /// </summary>
    public void TweenPositionByPublic(GameObject target, Vector3 form, Vector3 to, float t, string method = "", TweenPosition twePos = null, bool forward = false)
    {
        // With forward set, the model and view face the move direction using the same heading rule
        // as the patrol.
        if (forward)
        {
            float angle = 0f;
            float deltaX = to.x - form.x;
            float deltaY = to.y - form.y;
            if (deltaX > 0)
            {
                angle = Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

            else
            {
                angle = 360f - Vector3.Angle(Vector3.up, new Vector3(deltaX, deltaY, 0f));
            }

            model.transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
            //承托先转(反向)
            npcView.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));//承托模型
        }

        if (twePos == null)
        {
            twePos = new TweenPosition();
        }
        if (!twePos.enabled)
        {
            twePos.enabled = true;
        }

        twePos = UITweener.Begin<TweenPosition>(gameObject, t);
        twePos.from = form;
        twePos.to = to;
        twePos.duration = t;
        twePos.IgnoreZ = true;
        twePos.ignoreTimeScale = true;
        twePos.Play();
        if (method != string.Empty)
        {
            twePos.eventReceiver = target;
            twePos.callWhenFinished = method;
        }
    }

    /// <summary>
    /// A patrolling NPC leaves a non-real, stopped copy playing "Take mifeng" and hides itself. A
    /// chasing or stopped instance stops in place: it leaves any TV, drops a money target, ends its
    /// NPCRunUp shaking and following, and plays "mifeng". MakeOtherMiss undoes either case.
    /// </summary>
    public void SeeFlowerLater()
    {
        if (!m_isRunningUp && !isNpcStopMoving)
        {
            FlowerNpcOther = Instantiate(gameObject) as GameObject;
            FlowerNpcOther = Global.CNPCMgr.getNewModel(FlowerNpcOther);
            FlowerNpcOther.GetComponent<TweenPosition>().enabled = false;

            NPCControl other = FlowerNpcOther.GetComponent<NPCControl>();
            other.npcView.gameObject.SetActive(false);
            FlowerNpcOther.transform.localPosition = transform.localPosition;
            FlowerNpcOther.transform.localRotation = transform.localRotation;
            other.modelIsReally = false;
            other.isNpcStopMoving = true;
            other.mAnimNpc.Play("Take mifeng");

            MakeNPCAppear(false);
        }
        else
        {
            if (isSeeTv)
            {
                NpcTelevision tv = TVObj.GetComponent<NpcTelevision>();
                if (tv != null)
                {
                    isSeeTvExit = true;
                    tv.RemoveNpc(gameObject);
                }

            }

            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;

            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm m2 = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (m2 != null)
                        m2.ClearThisInfo();
                }
            }
            m_isRunningUp = false;
            // Without an NPCRunUp the reaction ends here, after the NPC has already stopped
            // running.
            FlowerNpcOther = this.gameObject;
            NPCRunUp npcU = gameObject.GetComponent<NPCRunUp>();
            if (npcU == null)
                return;

            if (npcU.viewshakeR != null)
            {
                npcU.viewshakeR.enabled = false;
            }
            if (npcU.shakeTime != 0)//是否停止发呆
            {
                npcU.shakeTime = 0;
            }
            if (npcU.isCanFollow)
            {
                npcU.isCanFollow = false;
            }
            npcU.enabled = false;
            npcView.gameObject.SetActive(false);
            mAnimNpc.Play("mifeng");
            isShadowSawFlawer = true;
        }
    }

    /// <summary>
    /// The in-place case fades this instance out and brings back the original from NPCRunUp, or
    /// from npcControl when that is null. Otherwise the flower copy fades out and this original
    /// fades back in.
    /// </summary>
    public void MakeOtherMiss()
    {
        if (isShadowSawFlawer)//自己给自己的撤销
        {
            MakeNPCMiss(false);
            if (GetComponent<NPCRunUp>().npcControl != null)
            {
                GetComponent<NPCRunUp>().npcControl.MakeNPCAppear(true);
            }
            else
            {
                npcControl.MakeNPCAppear(true);
            }
        }
        else
        {
            NPCControl other = FlowerNpcOther.GetComponent<NPCControl>();
            if (other == null)
            {
                Debug.LogError("Failed to make the other NPC miss when using tools by flower...");
                return;
            }
            other.MakeNPCMiss(false);
            MakeNPCAppear(true);
        }
    }

    /// <summary>
    /// The three methods chain through their finish callbacks into a loop, 0 → +angle → −angle → 0
    /// around Z = -90, lasting 1, 2 and 1 times m_moveShakeTime.
    /// </summary>
    void moveShake1()
    {
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);
        moveShake.from = new Vector3(0f, -180f, -90f);
        moveShake.to = new Vector3(0f, -180f, -90f + m_moveShakeAngle);
        moveShake.duration = m_moveShakeTime;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake2";
    }

    void moveShake2()
    {
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime * 2f);
        moveShake.from = new Vector3(0f, -180f, -90f + m_moveShakeAngle);
        moveShake.to = new Vector3(0f, -180f, -90f - m_moveShakeAngle);
        moveShake.duration = m_moveShakeTime * 2f;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake3";
    }

    void moveShake3()
    {
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);
        moveShake.from = new Vector3(0f, -180f, -90f - m_moveShakeAngle);
        moveShake.to = new Vector3(0f, -180f, -90f);
        moveShake.duration = m_moveShakeTime;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake1";
    }

    /// <summary>
    /// A dog that was following the player clears the shared found flag when it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (isDogFollowRole)
            Global.RoleMgr.isDogFoundState = false;
    }
}
