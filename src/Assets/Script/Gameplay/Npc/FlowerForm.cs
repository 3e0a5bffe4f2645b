/*
 * Only the first NPC that touches the flower, and only one the flower affects, is latched. Five
 * seconds later that NPC stops chasing and the flower is removed.
 */
using UnityEngine;

/// <summary>
/// 扔出的花:引来蜜蜂,碰到它的NPC被蜜蜂缠住(疯掉)5秒,然后回去巡逻,花用完
/// </summary>
public class FlowerForm : MonoBehaviour
{
    //被蜜蜂缠住的NPC
    private NPCControl npc;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Later touches are ignored once an NPC has been caught.
        if (npc != null)
            return;
        NPCControl n = other.GetComponent<NPCControl>();
        if (n == null || !n.npcTypeInfo.npcToolsType.isFlowerEffective)
            return;
        //替身(不追人时)不理会触碰,同NPCControl
        if (!n.modelIsReally && !n.m_isRunningUp)
            return;
        npc = n;
        npc.SeeFlowerLater();
        Invoke("FlowerLater", 5);
    }

    void FlowerLater()
    {
        npc.MakeOtherMiss();
        Global.NpcMgr.DestroyShadow(gameObject);
    }
}
