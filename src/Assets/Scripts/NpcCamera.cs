/*
 * On start, reads shake settings and a camera id from the CameraID component on this object or a
 * parent. If both shake values are nonzero, a three-stage rotation tween loops forever: Shake1,
 * then Shake2, then Shake3, then Shake1 again, each chained through callWhenFinished. When a
 * CameraOnTriggerEnter2D message arrives, it activates one hidden NPC whose type carries the same
 * CameraId. It does so only while both RoleMgr flags it checks are true.
 */
using UnityEngine;

public class NpcCamera : MonoBehaviour {
    private TweenRotation tweenRotate;
    private float shakeAngle;
    private float shakeSpeed;
    /// <summary>
    /// Holds the byte id as a float. Zero means the camera is linked to no NPC, because the match
    /// at the trigger requires a nonzero id.
    /// </summary>
    private float cameraId;
	void Start () {
        CameraID cameraInfo = transform.GetComponentInParent<CameraID>();
        shakeAngle = cameraInfo.ShakeAngle;
        shakeSpeed = cameraInfo.ShakeSpeed;
        cameraId = cameraInfo.NpcCameraId;
        if (shakeAngle != 0 && shakeSpeed != 0)
        {
            tweenRotate = transform.GetComponentInChildren<TweenRotation>();
            // Turns the configured speed into a duration in seconds. For example, ShakeSpeed 4
            // gives 0.5 for each quarter leg (Shake1, Shake3) and 1 for the full swing in Shake2.
            shakeSpeed = 2 / shakeSpeed;
            Shake1();
        }
	}
    void CameraOnTriggerEnter2D(Collider2D other)
    {
        // Both flags must be true, or nothing is activated.
        if (!Global.RoleMgr.isCanDrugNext || !Global.RoleMgr.isCanPowderNext)
        {
            return;
        }
        for (int i = 0; i < Global.NpcMgr.NpcModel.Length; i++)
        {
            if (Global.NpcMgr.NpcModel[i] != null)
            {
                NPCControl npcCon = Global.NpcMgr.NpcModel[i].GetComponent<NPCControl>();
                // Only inactive NPCs match, and the return after the first match means each
                // trigger activates at most one NPC. NpcManager leaves NPCs with a nonzero
                // CameraId inactive and uninitialized, so Init runs here.
                if (cameraId !=0 && npcCon.npcTypeInfo.CameraId == cameraId && !npcCon.gameObject.activeSelf)
                {
                    Global.NpcMgr.NpcModel[i].SetActive(true);
                    npcCon.Init();
                    npcCon.m_isInit = true;
                    npcCon.moveLock = false;
                    return;
                }
            }
        }
    }
    void Shake1()
    {
        // Each stage restarts the tween on the same object. Over the whole cycle the rotation goes
        // from 0 to +angle to -angle and back to 0. eventReceiver and callWhenFinished name the
        // next stage.
        tweenRotate = UITweener.Begin<TweenRotation>(tweenRotate.gameObject, shakeSpeed);
        tweenRotate.from = new Vector3(0, 0, 0);
        tweenRotate.to = new Vector3(0, 0, shakeAngle);
        tweenRotate.duration = shakeSpeed;
        tweenRotate.Play();
        tweenRotate.ignoreTimeScale = false;
        tweenRotate.eventReceiver = this.gameObject;
        tweenRotate.callWhenFinished = "Shake2";
    }
    void Shake2()
    {
        tweenRotate = UITweener.Begin<TweenRotation>(tweenRotate.gameObject, shakeSpeed * 2);
        tweenRotate.from = new Vector3(0, 0, shakeAngle);
        tweenRotate.to = new Vector3(0, 0, -shakeAngle);
        tweenRotate.duration = shakeSpeed * 2;
        tweenRotate.Play();
        tweenRotate.ignoreTimeScale = false;
        tweenRotate.eventReceiver = this.gameObject;
        tweenRotate.callWhenFinished = "Shake3";
    }
    void Shake3()
    {
        tweenRotate = UITweener.Begin<TweenRotation>(tweenRotate.gameObject, shakeSpeed);
        tweenRotate.from = new Vector3(0, 0, -shakeAngle);
        tweenRotate.to = new Vector3(0, 0, 0);
        tweenRotate.duration = shakeSpeed;
        tweenRotate.Play();
        tweenRotate.ignoreTimeScale = false;
        tweenRotate.eventReceiver = this.gameObject;
        tweenRotate.callWhenFinished = "Shake1";
    }
}
