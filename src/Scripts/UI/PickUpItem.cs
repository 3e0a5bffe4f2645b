/*
 * While an object tagged Role is inside its 2D trigger, the main form shows a pick-up prompt for
 * this item, and leaving hides it; sendToNpc calls RemoveMoneyState on each NPC still running to
 * this very item.
 */
using UnityEngine;

/// <summary>
/// 扔出去的道具,小偷走到旁边可以捡回来
/// </summary>
public class PickUpItem : MonoBehaviour
{
    //道具是否是玩家购买的
    public bool toolsIsBought;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Role"))
        {
            Global.MainFormMgr.ShowPickUp(gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Role"))
        {
            Global.MainFormMgr.HidePickUp();
        }
    }

    /// <summary>
    /// 道具被小偷捡走,正在跑过来拿这个道具的NPC改为追小偷
    /// </summary>
    public void sendToNpc()
    {
        NPCControl[] npcs = FindObjectsOfType<NPCControl>();
        foreach (NPCControl npc in npcs)
        {
            // Comparing the collider's object, not just isRunningToMoney, leaves NPCs heading for
            // other thrown items alone.
            if (npc.isRunningToMoney && npc.moneyCollider != null && npc.moneyCollider.gameObject == gameObject)
            {
                npc.RemoveMoneyState();
            }
        }
    }
}
