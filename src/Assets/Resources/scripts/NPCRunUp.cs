/*
 * Drives an NPC once it has been set off. RunUp picks the behaviour: a helper that trails the
 * role, a meeting with a helper for a shield fight, a dog or woman tracking along the role's path,
 * a robot shooting, or a direct chase. Most behaviours are chains of TweenPosition moves whose
 * finish callbacks, named by string, start the next step. Shared Global.RoleMgr state (rolePath,
 * npcHelpObj and the tool flags) decides where the NPC heads and when a pursuit ends. Ending a
 * pursuit sets shakeTime, which Timer counts down before restoring the NPC through NPCControl.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One instance per NPC. Most methods are entered through Unity messages, Invoke/InvokeRepeating
/// timers and tween callbacks looked up by name, so renaming a method also means changing its
/// caller string.
/// </summary>
public class NPCRunUp : MonoBehaviour
{
    /// <summary>
    /// Object whose local position is read as the NPC's current spot and which receives the chase,
    /// follow and shield tween callbacks; Update pins its z to the map height every frame.
    /// </summary>
    public GameObject TheRunNpc;
    /// <summary>
    /// Turned about its Y axis to face the direction of travel, while npcView is turned about Z by
    /// the same angle.
    /// </summary>
    public GameObject model;
    public GameObject npcView;
    public SpriteRenderer npcViewShort;
    public SpriteRenderer npcViewLong;
    public SpriteRenderer shootArea;
    public Animation mAnim;
    [HideInInspector]
    public NPCControl npcControl;

    public TweenPosition tweenPosition;
    /// <summary>
    /// Number of points behind the newest rolePath entry that this helper follows; Shield lowers it
    /// by one for each helper still in the queue.
    /// </summary>
    [HideInInspector]
    public int RankForNail;
    [HideInInspector]
    public bool isGoToFight;
    private bool isRobot;

    [HideInInspector]
    public bool isSeeTV;
    [HideInInspector]
    public bool isEffectively;
    private bool isShieldHelp;
    /// <summary>
    /// Countdown in Timer ticks of 0.5 s: 0 means idle, and reaching 1 ends the pursuit and
    /// restores the NPC.
    /// </summary>
    [HideInInspector]
    public int shakeTime;
    /// <summary>
    /// True once the role has left the view area, so the chase targets roleExitVertor instead of
    /// the live player position.
    /// </summary>
    private bool isViewOut;
    /// <summary>
    /// One-shot request that Update reads to start a new chase tween; Update clears it before
    /// starting.
    /// </summary>
    private bool isMoveOver;
    public TweenRotation viewshakeR;
    /// <summary>
    /// Z angle of the view when a shake starts; all three shake legs swing around it.
    /// </summary>
    float original;
    /// <summary>
    /// t1, t2 and t3 are the durations of the three shake legs: out, across and back.
    /// </summary>
    float t1;
    float t2;
    float t3;
    public CStructs.NpcTypeDetailInfo npcTypeInfo = new CStructs.NpcTypeDetailInfo();
    /// <summary>
    /// Easing for the shake tweens; it keeps the enum default unless ViewShake picks EaseIn.
    /// </summary>
    UITweener.Method methor;
    public float RunSpeed = 1f;
    /// <summary>
    /// rolePath point that the dog or woman is currently running toward.
    /// </summary>
    Vector2 dogNextPosition = Vector2.zero;
    /// <summary>
    /// Player position captured when the role left the view or entered box state.
    /// </summary>
    Vector2 roleExitVertor = Vector2.zero;
    /// <summary>
    /// Spot reached by the last completed follow tween; Update compares it with nextPosition to
    /// decide whether to move.
    /// </summary>
    Vector2 lastPosition = Vector2.zero;
    Vector2 nextPosition = Vector2.zero;
    /// <summary>
    /// Role X seen at the previous NailCheckAnim tick.
    /// </summary>
    float NailRoleX;
    /// <summary>
    /// Keeps one follow tween running at a time: cleared when a tween starts and set again by
    /// FollowNext.
    /// </summary>
    bool isCanFollowNext = true;
    [HideInInspector]
    public bool isCanFollow = true;
    /// <summary>
    /// gc is the current fade step (alpha = 0.1 * gc) and gcAll is the count of ticks GradualChange
    /// has run.
    /// </summary>
    int gc, gcAll;
    /// <summary>
    /// Direction of the first shake swing: +70 degrees when true, -70 when false. Once set to false
    /// it stays false.
    /// </summary>
    bool isAdd70 = true;
    bool NailIsFollow = true;
    bool isfirstAppear = true;
    bool isAdd = true;
    GameObject shieldObj;
    GameObject shieldFightObj;
    /// <summary>
    /// Set when the role comes back into the robot's range, so that the pending stop check is
    /// skipped.
    /// </summary>
    bool isShootStop;
    /// <summary>
    /// Inactive template that is cloned for each shot.
    /// </summary>
    GameObject shootDart;
    bool r_isAdd = true;
    /// <summary>
    /// Current alpha step of the shoot-area pulse, from 0 to 7.
    /// </summary>
    int r_c;

    /// <summary>
    /// Entry point. order 0 makes this NPC a helper that trails the role. An order above 0, other
    /// than 100, sends it to meet helper number order (list index order - 1) for a shield fight.
    /// 100, the default, or a negative value runs the discovered behaviour chosen by
    /// npcControl.npcType. Timer is started in every case, so a later shakeTime can end the
    /// pursuit.
    /// </summary>
    public void RunUp(int order = 100)
    {
        InvokeRepeating("Timer", 0.1f, 0.5f);
        if (order == 0)
        {
            isShieldHelp = true;
            isEffectively = true;
            // Helpers show no view cone.
            npcView.gameObject.SetActive(false);
            InvokeRepeating("NailCheckAnim", 0f, 0.3f);
            // The first FollowRole call only places the helper on the path and fades it in; Update
            // drives every move after that.
            FollowRole();
        }
        else if (order > 0 && order != 100)
        {
            Global.RoleMgr.DiscoveredEvaluate++;
            NPCRunUp theRun = Global.RoleMgr.npcHelpObj[order - 1].GetComponent<NPCRunUp>();

            isEffectively = true;
            // Both NPCs head for the midpoint. Example: this NPC at (0,0) and the helper at (4,0)
            // give midpoint (2,0) and distance 2, so with RunSpeed 1 the run takes 2 / 2.2 ≈ 0.91
            // s. Shield uses the same 2.2 factor with the helper's own RunSpeed, so equal speeds
            // mean both arrive together.
            Vector3 midpoint = (transform.localPosition + theRun.transform.localPosition) / 2f;

            float andT = Vector2.Distance(new Vector2(transform.localPosition.x, transform.localPosition.y), new Vector2(midpoint.x, midpoint.y)) / (RunSpeed * 2.2f);
            MoveToPosition(transform.localPosition, midpoint, andT);

            theRun.Shield(gameObject, midpoint);
        }
        else
        {
            Global.RoleMgr.DiscoveredEvaluate++;
            if (npcControl.npcType == NpcType.npc_Dog || npcControl.npcType == NpcType.npc_Woman)
            {
                if (npcControl.npcType == NpcType.npc_Dog)
                {
                    GetComponent<NPCControl>().isDogRunningUp = true;
                    mAnim.Play("run shout");
                }
                else
                {
                    mAnim.Play("Take run");
                }
                // Starts from the newest path point; DogPosReturn then walks forward along the
                // path as the role adds new points.
                dogNextPosition = Global.RoleMgr.rolePath[Global.RoleMgr.rolePath.Count - 1];
                // Hides every sprite in the view hierarchy while this NPC runs the path.
                SpriteRenderer[] spriteR = npcView.transform.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < spriteR.Length; i++)
                {
                    spriteR[i].enabled = false;
                }
                GetComponent<NPCControl>().isDogFollowRole = true;
                if (npcControl.npcType != NpcType.npc_Dog)
                {
                    mAnim.Play("Take run");
                }

                DogRunToPlace();
            }
            else if (npcControl.npcType == NpcType.npc_Robot)
            {
                // With isRobot set, Update only turns the model toward the role and never moves
                // it.
                isRobot = true;
                SpriteRenderer[] spriteR = npcView.transform.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < spriteR.Length; i++)
                {
                    spriteR[i].enabled = false;
                }
                shootArea.gameObject.SetActive(true);
                ShootAreaHint();
                Shoot();
            }
            else
            {
                // Update sees this on the next frame and starts chasing the player.
                isMoveOver = true;
                mAnim.Play("Take run");
            }
        }
    }
    /// <summary>
    /// Runs every 0.5 s once RunUp has started it. With shakeTime set to 9 the count goes 8, 7, …
    /// 1, so the NPC is restored on the eighth unpaused tick, about 4 s later. Timer then cancels
    /// itself, and within this class only RunUp starts it again.
    /// </summary>
    void Timer()
    {
        if (Pause.isStop) return;

        if (shakeTime != 0)
        {
            shakeTime--;
            if (shakeTime == 1)
            {
                shakeTime = 0;
                // Clears the dog-found state that DogPosReturn sets.
                if (npcControl.npcType == NpcType.npc_Dog)
                {
                    Global.RoleMgr.isDogFoundState = false;
                }
                npcControl.MakeNPCAppear(true);
                gameObject.GetComponent<NPCControl>().MakeNPCMiss(false);
                CancelInvoke("Timer");
            }
        }
    }

    /// <summary>
    /// Does nothing while paused. Otherwise it keeps TheRunNpc on the map surface, then handles
    /// robot aiming (which returns early), helper path following and the isMoveOver chase request.
    /// </summary>
    void Update()
    {
        if (Pause.isStop) return;
        TheRunNpc.transform.localPosition = new Vector3(TheRunNpc.transform.localPosition.x, TheRunNpc.transform.localPosition.y, Global.SceneMgr.getMapZ(TheRunNpc.transform.localPosition.x, TheRunNpc.transform.localPosition.y));
        if (isRobot)
        {
            float ang = 0;
            float x = 0;
            float y = 0;
            x = (Global.RoleMgr.RoleModel.transform.localPosition.x - gameObject.transform.localPosition.x);
            y = (Global.RoleMgr.RoleModel.transform.localPosition.y - gameObject.transform.localPosition.y);

            // Vector3.Angle is unsigned (0–180 from straight up), so the sign of x picks the side
            // and gives a clockwise heading of 0–360. A target to the right (1,0) gives 90, one to
            // the left (-1,0) gives 270, and one straight down (0,-1) falls into the else branch
            // as 360 - 180 = 180.
            if (x > 0)
            {
                ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            else
            {
                ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));
            return;
        }
        if (isShieldHelp)
        {
            // Targets the point RankForNail entries behind the newest one, so queued helpers space
            // out along the trail: with 10 points and RankForNail 2 the target is rolePath[7]. A
            // shorter path falls back to the newest point, which needs at least one point.
            if (Global.RoleMgr.rolePath.Count >= 1 + RankForNail)
            {
                nextPosition = Global.RoleMgr.rolePath[Global.RoleMgr.rolePath.Count - 1 - RankForNail];
            }
            else
            {
                nextPosition = Global.RoleMgr.rolePath[Global.RoleMgr.rolePath.Count - 1];
            }
            // A new tween starts only when the target has moved and the previous follow tween has
            // finished.
            if (nextPosition != lastPosition && isCanFollowNext == true)
            {
                isCanFollowNext = false;
                FollowRole();
            }
        }
        if (isMoveOver)
        {
            isMoveOver = false;
            float ang = 0;
            float x = 0;
            float y = 0;
            float dis = 0;
            // After the role has left the view, the chase heads for where it was last seen rather
            // than its live position.
            if (isViewOut)
            {
                x = (roleExitVertor.x - TheRunNpc.transform.localPosition.x);
                y = (roleExitVertor.y - TheRunNpc.transform.localPosition.y);
                dis = Vector2.Distance(new Vector2(roleExitVertor.x, roleExitVertor.y), new Vector2(TheRunNpc.transform.localPosition.x, TheRunNpc.transform.localPosition.y));
            }
            else
            {
                x = (Global.CRole.PlayerPosX - TheRunNpc.transform.localPosition.x);
                y = (Global.CRole.PlayerPosY - TheRunNpc.transform.localPosition.y);
                dis = Vector2.Distance(new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY), new Vector2(TheRunNpc.transform.localPosition.x, TheRunNpc.transform.localPosition.y));
            }

            if (x > 0)
            {
                ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            else
            {
                ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
            }
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));
            npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ang));

            // Travel time is distance / (RunSpeed * pursueSpeed), which keeps the speed the same
            // whatever the distance: 3 units at RunSpeed 1 and pursueSpeed 1.5 take 2 s.
            float andT = dis / (RunSpeed * npcTypeInfo.pursueSpeed);
            if (tweenPosition == null)
            {
                tweenPosition = gameObject.GetComponent<TweenPosition>();
            }
            // Begin returns the tween on gameObject, which is then configured here; the finish
            // callback is sent by name to TheRunNpc.
            tweenPosition = UITweener.Begin<TweenPosition>(gameObject, andT);
            tweenPosition.from = TheRunNpc.transform.localPosition;
            tweenPosition.to = isViewOut ? new Vector3(roleExitVertor.x, roleExitVertor.y, TheRunNpc.transform.localPosition.z) : new Vector3(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY, TheRunNpc.transform.localPosition.z);
            tweenPosition.duration = andT;
            tweenPosition.IgnoreZ = true;
            tweenPosition.ignoreTimeScale = false;
            tweenPosition.Play();
            tweenPosition.eventReceiver = TheRunNpc;
            tweenPosition.callWhenFinished = "TweenPosReturn";
        }
    }
    /// <summary>
    /// Runs when a chase leg reaches its target. If any helper is queued, this NPC meets the first
    /// one. Otherwise, while the role is in view, another leg follows (isMoveOver); box state moves
    /// the target to the role's current spot. A false isCanPowderNext or isCanDrugNext starts the
    /// shake and sets shakeTime to 9 while the chase goes on, and each later leg sets it back to 9.
    /// After reaching the exit point, the NPC shakes there and waits.
    /// </summary>
    void TweenPosReturn()
    {
        if (Global.RoleMgr.npcHelpObj.Count > 0)
        {
            NPCRunUp theRun = Global.RoleMgr.npcHelpObj[0].GetComponent<NPCRunUp>();
            isEffectively = true;
            Vector3 midpoint = (transform.localPosition + theRun.transform.localPosition) / 2f;

            float andT = Vector2.Distance(new Vector2(transform.localPosition.x, transform.localPosition.y), new Vector2(midpoint.x, midpoint.y)) / (RunSpeed * 2.2f);
            MoveToPosition(transform.localPosition, midpoint, andT);

            theRun.Shield(gameObject, midpoint);
        }
        else
        {
            if (!isViewOut)
            {
                if (Global.RoleMgr.roleControl != null)
                {
                    if (Global.RoleMgr.roleControl.isBoxState)
                    {
                        roleExitVertor = new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY);
                        isViewOut = true;
                    }
                }
                if (!Global.RoleMgr.isCanPowderNext)
                {
                    ViewShake(npcView.gameObject, false);
                    shakeTime = 9;
                }


                if (!Global.RoleMgr.isCanDrugNext)
                {
                    ViewShake(npcView.gameObject, false);
                    shakeTime = 9;
                }
                isMoveOver = true;
            }
            else
            {
                ViewShake(npcView.gameObject, false);
                shakeTime = 9;
            }
        }
    }
    /// <summary>
    /// One leg of the dog or woman run: turns toward dogNextPosition and tweens there at RunSpeed *
    /// pursueSpeed, then DogPosReturn decides the next leg. The dog sound starts only when it is
    /// not already playing, so repeated legs do not restart it.
    /// </summary>
    void DogRunToPlace()
    {
        if (npcControl.npcType == NpcType.npc_Dog)
        {
            if (!Global.audioMgr.checkEOMIsPlaying("askdog"))
                Global.audioMgr.PlayAudio("askdog", true, false);
        }

        float ang = 0;
        float x = 0;
        float y = 0;
        float dis = 0;

        x = (dogNextPosition.x - gameObject.transform.localPosition.x);
        y = (dogNextPosition.y - gameObject.transform.localPosition.y);

        dis = Vector2.Distance(new Vector2(dogNextPosition.x, dogNextPosition.y), new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y));

        if (x > 0)
        {
            ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        else
        {
            ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));
        npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ang));

        float andT = dis / (RunSpeed * npcTypeInfo.pursueSpeed);
        if (tweenPosition == null)
        {
            tweenPosition = gameObject.GetComponent<TweenPosition>();
        }
        tweenPosition = UITweener.Begin<TweenPosition>(gameObject, andT);
        tweenPosition.from = gameObject.transform.localPosition;
        tweenPosition.to = new Vector3(dogNextPosition.x, dogNextPosition.y, gameObject.transform.localPosition.z);
        tweenPosition.duration = andT;
        tweenPosition.IgnoreZ = true;
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.Play();
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.callWhenFinished = "DogPosReturn";
    }
    /// <summary>
    /// Marks the dog as found, then stops if following has been switched off. With a helper queued
    /// it starts a shield meeting; otherwise it looks for dogNextPosition in rolePath, scanning
    /// back from the newest point.
    /// </summary>
    void DogPosReturn()
    {

        Global.RoleMgr.isDogFoundState = true;
        if (isCanFollow == false)
        {
            return;
        }
        if (Global.RoleMgr.npcHelpObj.Count > 0)
        {
            NPCRunUp theRun = Global.RoleMgr.npcHelpObj[0].GetComponent<NPCRunUp>();
            isEffectively = true;
            Vector3 midpoint = (transform.localPosition + theRun.transform.localPosition) / 2f;

            float andT = Vector2.Distance(new Vector2(transform.localPosition.x, transform.localPosition.y), new Vector2(midpoint.x, midpoint.y)) / (RunSpeed * 2.2f);
            MoveToPosition(transform.localPosition, midpoint, andT);

            theRun.Shield(gameObject, midpoint);
        }
        else
        {
            // Example: with 5 points and dogNextPosition equal to rolePath[2], i = 4 and i = 3
            // miss (c = 2), then i = 2 matches and is not the newest, so the next leg goes to
            // rolePath[3]. A match at index 4 means the NPC has caught up and waits.
            int rankIndex = Global.RoleMgr.rolePath.Count;
            int c = 0;
            for (int i = rankIndex - 1; i >= 0; i--)
            {
                if (dogNextPosition == Global.RoleMgr.rolePath[i])
                {
                    if (i == rankIndex - 1)
                    {
                        // Caught up: the dog barks in place and checks again in 0.5 s through
                        // DogPosLater, which calls back here. This loop repeats until the role
                        // adds a new path point.
                        if (npcControl.npcType == NpcType.npc_Dog)
                        {
                            mAnim.Play("stand shout");
                            if (!Global.audioMgr.checkEOMIsPlaying("askdog"))
                                Global.audioMgr.PlayAudio("askdog", true, false);
                            Invoke("DogPosLater", 0.5f);
                        }
                        else if (npcControl.npcType == NpcType.npc_Woman)
                        {
                            // The woman checks the three tool flags in turn; the first false one
                            // starts the shake and countdown and ends the loop.
                            if (!Global.RoleMgr.isCanBoxNext)
                            {
                                ViewShake(npcView.gameObject, false);
                                shakeTime = 9;
                                return;
                            }


                            if (!Global.RoleMgr.isCanPowderNext)
                            {
                                ViewShake(npcView.gameObject, false);
                                shakeTime = 9;
                                return;
                            }


                            if (!Global.RoleMgr.isCanDrugNext)
                            {
                                ViewShake(npcView.gameObject, false);
                                shakeTime = 9;
                                return;
                            }
                            Invoke("DogPosLater", 1f);
                        }
                    }
                    else
                    {
                        dogNextPosition = Global.RoleMgr.rolePath[i + 1];
                        DogRunToPlace();
                        if (npcControl.npcType == NpcType.npc_Dog)
                        {
                            if (!mAnim.IsPlaying("run shout"))
                            {
                                mAnim.Play("run shout");
                            }
                        }
                        return;
                    }
                }
                else
                {
                    c++;
                }
            }
            // Runs when dogNextPosition matched no rolePath entry. Only the woman reacts, by
            // shaking and starting the countdown; the dog stays where it is.
            if (c == rankIndex)
            {
                if (npcControl.npcType == NpcType.npc_Woman)
                {
                    ViewShake(npcView.gameObject, false);
                    shakeTime = 9;
                }
            }
        }
    }
    /// <summary>
    /// Delayed check after catching up. A false isCanPowderNext or isCanDrugNext starts the
    /// countdown without a shake; otherwise the position check runs again.
    /// </summary>
    void DogPosLater()
    {

        if (!Global.RoleMgr.isCanPowderNext)
        {
            shakeTime = 9;
            return;
        }


        if (!Global.RoleMgr.isCanDrugNext)
        {
            shakeTime = 9;
            return;
        }
        DogPosReturn();
    }
    /// <summary>
    /// Body contact. Helpers and NPCs flagged isEffectively never open the failure form. Contact
    /// with the role opens it unless the NPC is a dog or robot, or a tool it responds to applies: a
    /// false isCanPowderNext with isPretendEffective, a false isCanDrugNext with
    /// isMedicineEffective, or useBoxLastTime above 0 with isBoxEffective. These flags are read
    /// from this component's npcTypeInfo.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (isShieldHelp || isEffectively)
        {
            return;
        }
        if (other.CompareTag("Role"))
        {
            if (!enabled)
            {
                return;
            }
            if (npcControl.npcType == NpcType.npc_Dog || npcControl.npcType == NpcType.npc_Robot)
            {
                return;
            }
            if (!Global.RoleMgr.isCanPowderNext)
            {
                if (npcTypeInfo.npcToolsType.isPretendEffective)
                    return;
            }
            if (!Global.RoleMgr.isCanDrugNext)
            {
                if (npcTypeInfo.npcToolsType.isMedicineEffective)
                    return;
            }
            if (Global.RoleMgr.useBoxLastTime > 0)
            {
                if (npcTypeInfo.npcToolsType.isBoxEffective)
                    return;
            }
            Global.FailedTipsMgr.OpenForm();
        }
        else if (other.CompareTag("Box"))
        {
            // Box contact opens the form only for box-sensitive NPCs, and sets useBoxLastTime to 0
            // first.
            if (!enabled)
            {
                return;
            }
            if (!npcTypeInfo.npcToolsType.isBoxEffective)
                return;
            Global.RoleMgr.useBoxLastTime = 0;
            Global.FailedTipsMgr.OpenForm();
        }
    }
    /// <summary>
    /// Handles the role coming back into view, only for NPC types other than dog, woman and robot.
    /// While isViewOut is set, the NPC goes back to chasing the live player: it clears a pending
    /// countdown by setting shakeTime to 0, restarts the run animation and stops the shake. The
    /// tool exemptions match body contact but are read from npcControl.npcTypeInfo.
    /// </summary>
    void ViewOnTriggerEnter2D(Collider2D other)
    {
        if (isShieldHelp || isEffectively)
        {
            return;
        }
        if (!enabled)
        {
            return;
        }
        if (npcControl.npcType == NpcType.npc_Dog || npcControl.npcType == NpcType.npc_Woman || npcControl.npcType == NpcType.npc_Robot)
        {
            return;
        }
        if (other.CompareTag("Role"))
        {
            if (!Global.RoleMgr.isCanPowderNext)
            {
                if (npcControl.npcTypeInfo.npcToolsType.isPretendEffective)
                    return;
            }
            if (!Global.RoleMgr.isCanDrugNext)
            {
                if (npcControl.npcTypeInfo.npcToolsType.isMedicineEffective)
                    return;
            }
            if (isViewOut)
            {
                isViewOut = false;
                isMoveOver = true;
                shakeTime = 0;
                mAnim.Play("Take run");
                ViewShake(npcView.gameObject, true);
            }
        }
    }
    /// <summary>
    /// Handles the role leaving the view: records its current position as the chase target. The new
    /// target takes effect when the next chase tween starts, not on the one already running. Unlike
    /// the enter handler, it does not check helper state or NPC type.
    /// </summary>
    void ViewOnTriggerExit2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }
        if (!Global.RoleMgr.isCanPowderNext)
        {
            if (npcControl.npcTypeInfo.npcToolsType.isPretendEffective)
                return;
        }
        if (!Global.RoleMgr.isCanDrugNext)
        {
            if (npcControl.npcTypeInfo.npcToolsType.isMedicineEffective)
                return;
        }
        if (other.CompareTag("Role"))
        {
            roleExitVertor = new Vector2(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY);
            isViewOut = true;
        }
    }
    /// <summary>
    /// With stop = true it only disables the current rotation tween. Otherwise it picks leg timings
    /// by the spawned object's name and swings the view around its current Z angle, looping through
    /// ViewShake1–3. Example with original 30 and isAdd70 true: 30→100 in t1, 100→-40 in t2, -40→30
    /// in t3, then repeat, a 2 s cycle with the default timings. viewshakeR must already be
    /// assigned on this path.
    /// </summary>
    public void ViewShake(GameObject view, bool stop = false)
    {
        if (stop)
        {
            if (viewshakeR != null)
                viewshakeR.enabled = false;
            return;
        }
        switch (TheRunNpc.transform.name)
        {
            case "NPCModel(Clone)(Clone)":
                t1 = 0.5f;
                t2 = 1f;
                t3 = 0.5f;
                break;
            case "NPC_Nor(Clone)(Clone)":
                t1 = 0.35f;
                t2 = 0.7f;
                t3 = 0.35f;
                // This prefab alone swings the other way first, uses EaseIn and runs a 1.4 s
                // cycle.
                isAdd70 = false;
                methor = UITweener.Method.EaseIn;
                break;
            case "NPC_Woman(Clone)(Clone)":
                t1 = 0.5f;
                t2 = 1f;
                t3 = 0.5f;
                break;
            case "NPC_Dog(Clone)(Clone)":
                t1 = 0.5f;
                t2 = 1f;
                t3 = 0.5f;
                break;
            default:
                t1 = 0.5f;
                t2 = 1f;
                t3 = 0.5f;
                break;
        }

        original = view.transform.localRotation.eulerAngles.z;
        viewshakeR.enabled = true;
        viewshakeR = UITweener.Begin<TweenRotation>(view, t1);
        viewshakeR.from = new Vector3(0, 0, original);
        viewshakeR.to = isAdd70 ? new Vector3(0, 0, original + 70) : new Vector3(0, 0, original - 70);
        viewshakeR.duration = t1;
        viewshakeR.method = methor;
        viewshakeR.Play();
        // The dog keeps its current animation during the first swing.
        if (npcTypeInfo.npcType != NpcBase.npcType.dog)
        {
            mAnim.Play("Take shake");
        }
        viewshakeR.eventReceiver = gameObject;
        viewshakeR.callWhenFinished = "ViewShake1";
    }
    /// <summary>
    /// Middle leg: crosses from one extreme to the opposite one, a 140-degree sweep in t2.
    /// </summary>
    void ViewShake1()
    {
        viewshakeR = UITweener.Begin<TweenRotation>(viewshakeR.gameObject, t2);
        viewshakeR.from = isAdd70 ? new Vector3(0, 0, original + 70) : new Vector3(0, 0, original - 70);
        viewshakeR.to = !isAdd70 ? new Vector3(0, 0, original + 70) : new Vector3(0, 0, original - 70);
        viewshakeR.duration = t2;
        viewshakeR.method = methor;
        viewshakeR.Play();
        viewshakeR.ignoreTimeScale = false;
        viewshakeR.eventReceiver = gameObject;
        viewshakeR.callWhenFinished = "ViewShake2";
    }
    /// <summary>
    /// Brings the view from the far extreme back to the start angle.
    /// </summary>
    void ViewShake2()
    {
        viewshakeR = UITweener.Begin<TweenRotation>(viewshakeR.gameObject, t3);
        viewshakeR.from = !isAdd70 ? new Vector3(0, 0, original + 70) : new Vector3(0, 0, original - 70);
        viewshakeR.to = new Vector3(0, 0, original);
        viewshakeR.duration = t3;
        viewshakeR.method = methor;
        viewshakeR.Play();
        viewshakeR.ignoreTimeScale = false;
        viewshakeR.eventReceiver = gameObject;
        viewshakeR.callWhenFinished = "ViewShake3";
    }
    /// <summary>
    /// Restarts the shake animation and the first leg, which leads back to ViewShake1. The loop
    /// ends when ViewShake is called with stop = true, which disables the tween.
    /// </summary>
    void ViewShake3()
    {
        mAnim.Stop();
        mAnim.Play("Take shake");
        viewshakeR = UITweener.Begin<TweenRotation>(viewshakeR.gameObject, t1);
        viewshakeR.from = new Vector3(0, 0, original);
        viewshakeR.to = isAdd70 ? new Vector3(0, 0, original + 70) : new Vector3(0, 0, original - 70);
        viewshakeR.duration = t1;
        viewshakeR.method = methor;
        viewshakeR.Play();
        viewshakeR.ignoreTimeScale = false;
        viewshakeR.eventReceiver = gameObject;
        viewshakeR.callWhenFinished = "ViewShake1";
    }
    /// <summary>
    /// Helper animation, every 0.3 s while NailIsFollow is set. If the role's X has changed since
    /// the last tick it plays the move clip; otherwise it plays stand. Only X is compared, so a
    /// role moving straight up or down counts as standing.
    /// </summary>
    void NailCheckAnim()
    {
        if (Pause.isStop)
            return;

        if (NailIsFollow)
        {
            if (NailRoleX != Global.RoleMgr.RoleModel.transform.localPosition.x)
            {
                if (!mAnim.IsPlaying("Take run"))
                {
                    if (npcTypeInfo.npcType == NpcBase.npcType.dog)
                    {
                        mAnim.Play("Take walk");
                    }
                    else
                    {
                        mAnim.Play("Take run");
                    }
                }
                NailRoleX = Global.RoleMgr.RoleModel.transform.localPosition.x;
            }
            else
            {
                if (!mAnim.IsPlaying("Take stand"))
                {
                    mAnim.Play("Take stand");
                }
            }
        }
    }
    /// <summary>
    /// Moves the helper. The first call places it on the second-newest path point, or on the role's
    /// world position when the path has fewer than two points. It then fades the helper in and
    /// returns without a tween. Later calls tween to nextPosition at Global.RoleMgr.speedForNail,
    /// so 2 units at speed 4 take 0.5 s, and FollowNext re-arms Update.
    /// </summary>
    void FollowRole()
    {
        if (isShieldHelp == false)
        {
            return;
        }
        if (isfirstAppear)
        {
            isfirstAppear = false;
            if (Global.RoleMgr.rolePath.Count >= 2)
            {
                nextPosition = Global.RoleMgr.rolePath[Global.RoleMgr.rolePath.Count - 2];
            }
            else
            {
                nextPosition = new Vector2(Global.RoleMgr.RoleModel.transform.position.x, Global.RoleMgr.RoleModel.transform.position.y);
            }
            lastPosition = nextPosition;
            gameObject.transform.localPosition = new Vector3(nextPosition.x, nextPosition.y, gameObject.transform.localPosition.z);
            makeAppear();
            return;
        }
        float ang = 0;
        float x = 0;
        float y = 0;
        float dis = 0;

        x = (nextPosition.x - TheRunNpc.transform.localPosition.x);
        y = (nextPosition.y - TheRunNpc.transform.localPosition.y);

        dis = Vector2.Distance(nextPosition, new Vector2(TheRunNpc.transform.localPosition.x, TheRunNpc.transform.localPosition.y));


        if (x > 0)
        {
            ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        else
        {
            ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));
        // For helpers the view is also turned 180° about Y, which the other movement paths do not
        // do.
        npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, ang));

        float andT = dis / (Global.RoleMgr.speedForNail * 1f);
        if (tweenPosition == null)
        {
            tweenPosition = gameObject.GetComponent<TweenPosition>();
        }
        tweenPosition = UITweener.Begin<TweenPosition>(gameObject, andT);
        tweenPosition.from = TheRunNpc.transform.localPosition;
        tweenPosition.to = new Vector3(nextPosition.x, nextPosition.y, TheRunNpc.transform.localPosition.z);
        tweenPosition.duration = andT;
        tweenPosition.IgnoreZ = true;
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.Play();
        tweenPosition.eventReceiver = TheRunNpc;
        tweenPosition.callWhenFinished = "FollowNext";
    }
    /// <summary>
    /// Records the spot reached, so Update waits until the trail target moves again.
    /// </summary>
    void FollowNext()
    {
        lastPosition = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
        isCanFollowNext = true;
    }

    /// <summary>
    /// Resets the fade counters and pulses alpha every 0.05 s through GradualChange.
    /// </summary>
    void makeAppear()
    {
        gc = 0;
        gcAll = 0;
        isAdd = true;
        InvokeRepeating("GradualChange", 0, 0.05f);
    }
    /// <summary>
    /// gc climbs to 10, falls to 0 and repeats, stopping after 70 counted ticks (3.5 s unpaused).
    /// Ticks 61–70 climb, so the fade ends at gc 10, full alpha. Ticks while paused are skipped and
    /// not counted.
    /// </summary>
    void GradualChange()
    {
        if (Pause.isStop)
            return;
        gcAll++;
        if (isAdd)
        {
            gc++;
        }
        else
        {
            gc--;
        }
        // Uses mesh rather than sharedMesh, so only this object's mesh instance changes colour;
        // every vertex gets the same alpha.
        MeshFilter m3 = gameObject.GetComponent<MeshFilter>();
        Color[] meshColor = m3.mesh.colors;
        for (int i = meshColor.Length - 1; i >= 0; i--)
        {
            meshColor[i].a = 0.1f * gc;
        }
        m3.mesh.colors = meshColor;
        if (gc == 10)
        {
            isAdd = false;
        }
        if (gc == 0)
        {
            isAdd = true;
        }
        if (gcAll == 70)
        {
            CancelInvoke("GradualChange");
        }
    }
    /// <summary>
    /// Called on a helper by the NPC it will meet. Every helper not flagged isGoToFight moves up
    /// one rank in the trail. This helper stops following and stops its path animation, stores
    /// npcObj for the fight and runs to midPos at RunSpeed * 2.2; ShieldReturn fires when it
    /// arrives.
    /// </summary>
    public void Shield(GameObject npcObj, Vector3 midPos)
    {
        for (int i = 0; i < Global.RoleMgr.npcHelpObj.Count; i++)
        {
            if (Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().isGoToFight == false)
            {
                Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().RankForNail--;
            }
        }
        NailIsFollow = false;
        isShieldHelp = false;
        shieldObj = npcObj;
        mAnim.Play("Take run");
        float ang = 0;
        float x = 0;
        float y = 0;
        float dis = 0;
        x = (midPos.x - TheRunNpc.transform.localPosition.x);
        y = (midPos.y - TheRunNpc.transform.localPosition.y);
        dis = Vector2.Distance(new Vector2(midPos.x, midPos.y), new Vector2(transform.localPosition.x, transform.localPosition.y));

        if (x > 0)
        {
            ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        else
        {
            ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));

        float andT = dis / (RunSpeed * 2.2f);
        if (tweenPosition == null)
        {
            tweenPosition = gameObject.GetComponent<TweenPosition>();
        }
        tweenPosition = UITweener.Begin<TweenPosition>(gameObject, andT);
        tweenPosition.from = TheRunNpc.transform.localPosition;
        tweenPosition.to = midPos;
        tweenPosition.duration = andT;
        tweenPosition.IgnoreZ = true;
        tweenPosition.ignoreTimeScale = false;
        tweenPosition.Play();
        tweenPosition.eventReceiver = TheRunNpc;
        tweenPosition.callWhenFinished = "ShieldReturn";
    }
    /// <summary>
    /// On arrival both NPCs are hidden, this helper's mesh here and the partner through
    /// ShieldMissed, and the fight prefab is requested with FightCallBack as the receiver.
    /// </summary>
    void ShieldReturn()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        shieldObj.GetComponent<NPCRunUp>().ShieldMissed();
        Global.ResourceMgr.LoadResource(false, "Prefabs/GUI/", "NpcFight", FightCallBack, false);
    }
    /// <summary>
    /// Places the fight object on the helper, registers it in AddObjectForScene and schedules the
    /// cleanup after SHIELD_LAST_TIME seconds.
    /// </summary>
    void FightCallBack(GameObject obj)
    {
        shieldFightObj = obj;
        Global.NpcMgr.AddObjectForScene.Add(shieldFightObj);
        shieldFightObj.transform.position = transform.position;
        Invoke("ShieldFightLater", ConstPreference.SHIELD_LAST_TIME);
    }
    /// <summary>
    /// End of the fight: both NPCControls are told to appear again. The fight object, the partner
    /// and this helper then go through DestroyShadow. This helper is removed from npcHelpObj first,
    /// so no later chaser can pick it as npcHelpObj[0].
    /// </summary>
    void ShieldFightLater()
    {
        if (npcControl != null)
            npcControl.MakeNPCAppear(true);
        NPCControl npcC = shieldObj.GetComponent<NPCRunUp>().npcControl;
        if (npcC != null)
        {
            npcC.MakeNPCAppear(true);
        }
        if (shieldFightObj != null)
        {
            Global.NpcMgr.DestroyShadow(shieldFightObj);
        }
        if (shieldObj != null)
        {
            Global.NpcMgr.DestroyShadow(shieldObj);
        }
        Global.RoleMgr.npcHelpObj.Remove(gameObject);
        Global.NpcMgr.DestroyShadow(gameObject);
    }
    /// <summary>
    /// Hides the chasing NPC's view and mesh during the fight; ShieldFightLater later restores it
    /// and then destroys it.
    /// </summary>
    public void ShieldMissed()
    {
        npcView.gameObject.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
    /// <summary>
    /// The loaded dart is kept inactive as a template. Shootting clones it once straight away and
    /// then every ROBOT_SHOOT_SPEED seconds.
    /// </summary>
    void Shoot()
    {
        shootDart = Global.ResourceMgr.LoadByResource("Prefabs/Model/", "Dart");
        shootDart.SetActive(false);
        InvokeRepeating("Shootting", 0f, ConstPreference.ROBOT_SHOOT_SPEED);
    }
    /// <summary>
    /// Each shot spawns a clone 0.35 units below the robot and registers it for scene cleanup. It
    /// links the clone to this NPC before Init, then returns to the stand pose 1 s later.
    /// </summary>
    void Shootting()
    {
        Global.audioMgr.PlayAudio("shoot", true, false);
        mAnim.Play("Take shoot");
        GameObject s = (GameObject)GameObject.Instantiate(shootDart);
        Global.NpcMgr.AddObjectForScene.Add(s);
        s.SetActive(true);
        s.transform.position = new Vector3(transform.position.x, transform.position.y - 0.35f, transform.position.z);
        RobotDart robotDart = s.GetComponent<RobotDart>();
        robotDart.ThisNpc = gameObject;
        robotDart.Init();
        Invoke("ShootAnim", 1f);
    }
    void ShootAnim()
    {
        mAnim.Play("Take stand");
    }
    /// <summary>
    /// The role has left the shooting range: firing stops, and RobotOnTriggerStop runs after 3 s.
    /// </summary>
    void RobotOnTriggerExit()
    {
        CancelInvoke("Shootting");
        mAnim.Play("Take stand");
        Invoke("RobotOnTriggerStop", 3f);
    }
    /// <summary>
    /// If the role came back within those 3 s, the flag is used up and nothing else happens.
    /// Otherwise the dart template is destroyed and the NPC restored.
    /// </summary>
    void RobotOnTriggerStop()
    {
        if (isShootStop == true)
        {
            isShootStop = false;
            return;
        }
        Destroy(shootDart);

        npcControl.MakeNPCAppear(true);
        gameObject.GetComponent<NPCControl>().MakeNPCMiss(false);
    }
    /// <summary>
    /// Marks the pending stop check to be skipped and starts firing again at once.
    /// </summary>
    void RobotOnTriggerEnter()
    {
        isShootStop = true;
        InvokeRepeating("Shootting", 0f, ConstPreference.ROBOT_SHOOT_SPEED);
    }
    /// <summary>
    /// Starts a red alpha pulse on the shooting area; if shootArea is not set, nothing starts.
    /// </summary>
    void ShootAreaHint()
    {
        r_c = 0;
        r_isAdd = true;
        if (shootArea == null)
        {
            return;
        }
        shootArea.color = Color.red;
        InvokeRepeating("ShootAreaHintChange", 0, 0.05f);
    }
    /// <summary>
    /// r_c climbs to 7, falls back to 0 and repeats: 14 ticks of 0.05 s make a 0.7 s pulse that
    /// peaks at alpha 0.7. While paused the value holds.
    /// </summary>
    void ShootAreaHintChange()
    {
        if (Pause.isStop)
            return;
        if (r_isAdd)
        {
            r_c++;
        }
        else
        {
            r_c--;
        }
        Color armorCol = shootArea.color;
        armorCol.a = 0.1f * r_c;
        shootArea.color = armorCol;
        if (r_c == 7)
        {
            r_isAdd = false;
        }
        if (r_c == 0)
        {
            r_isAdd = true;
        }
    }

    /// <summary>
    /// Turns model and view toward to and tweens from form to to over t seconds. ignoreTimeScale is
    /// true here, unlike the other movement tweens, so this run follows real time rather than
    /// Time.timeScale. This method sets no finish callback.
    /// </summary>
    private void MoveToPosition(Vector3 form, Vector3 to, float t)
    {
        float ang = 0;
        float x = 0;
        float y = 0;

        x = (to.x - form.x);
        y = (to.y - form.y);


        if (x > 0)
        {
            ang = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        else
        {
            ang = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, ang, 0));
        npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ang));

        if (tweenPosition == null)
        {
            tweenPosition = gameObject.GetComponent<TweenPosition>();
        }
        tweenPosition = UITweener.Begin<TweenPosition>(gameObject, t);
        tweenPosition.from = form;
        tweenPosition.to = to;
        tweenPosition.duration = t;
        tweenPosition.IgnoreZ = true;
        tweenPosition.ignoreTimeScale = true;
        tweenPosition.Play();
    }
}
