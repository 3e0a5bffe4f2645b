/*
 * Moves a thrown item in a straight line from the thrower to the aimed point over flyTime seconds.
 * Its collider stays off until landing. Update does nothing until fly has been called.
 */
using UnityEngine;

/// <summary>
/// 扔出去的道具,从小偷飞到点击的地面
/// </summary>
public class ItemObject : MonoBehaviour
{
    private float flyTime = 0.5f;   //飞行时间
    private float time;
    private Vector3 from;
    private Vector3 aim;
    private bool isFlying = false;

    /// <summary>
    /// 飞向目标
    /// </summary>
    public void fly(Vector3 from, Vector3 aim, ThrowTools tt, bool isBought)
    {
        this.from = from;
        this.aim = aim;
        time = 0;
        isFlying = true;
        transform.position = from;
        //飞行中NPC看不到,落地后才起作用
        collider2D.enabled = false;
        //小偷转向目标并播放扔的动画
        Global.RoleMgr.ThrowMoney(aim);
    }

    void Update()
    {
        if (!isFlying)
            return;
        time += Time.deltaTime;
        if (time < flyTime)
        {
            // Example: at time 0.25 of 0.5 the item sits halfway between from and aim.
            transform.position = Vector3.Lerp(from, aim, time / flyTime);
            return;
        }
        //落地
        isFlying = false;
        // Snaps to aim exactly, since the last lerp frame can stop short of it.
        transform.position = aim;
        collider2D.enabled = true;
    }
}
