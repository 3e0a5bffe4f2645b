/*
 * Tracks which NPCs go for a thrown item. Each sighting raises viewCount, and 10 marks an item
 * already claimed. NPCs with seeMoneyTogether that reach the trigger are collected. When more than
 * one NPC saw the item and NpcCount reaches viewCount, all collected NPCs pick it up together. For
 * example, with viewCount 2 and NpcCount 2, the pickup runs once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 扔出的道具(钱、骨头)被NPC看到后的信息
/// </summary>
public class CashForm : MonoBehaviour
{
    //看到这个道具的NPC数量,10表示已经被一个NPC发现(独自来拿)
    public int viewCount;
    //是否已经被NPC发现
    public bool isBeFound;
    //一起看到后跑到道具这里的NPC数量
    public int NpcCount;

    //跑过来的NPC
    private List<NPCControl> npcs = new List<NPCControl>();

    void Update()
    {
        //一起看到的NPC都到了,一起拿走道具
        if (viewCount > 1 && viewCount != 10 && NpcCount >= viewCount)
        {
            // Set to 10 before the loop, so the joint pickup fires only once.
            viewCount = 10;
            foreach (NPCControl npc in npcs)
            {
                npc.PickUpHappy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        NPCControl npc = other.GetComponent<NPCControl>();
        if (npc != null && npc.seeMoneyTogether && !npcs.Contains(npc))
        {
            npcs.Add(npc);
        }
    }

    //又有一个NPC看到了这个道具
    public void RemoveFormer(string toolsName)
    {
        // Once the item is claimed, further sightings leave the count at 10.
        if (viewCount != 10)
        {
            viewCount++;
        }
    }

    //被一个NPC发现,其他NPC不再来拿
    public void IsBeFound()
    {
        isBeFound = true;
        viewCount = 10;
    }

    //来拿的NPC被打断,清除信息
    public void ClearThisInfo()
    {
        viewCount = 0;
        isBeFound = false;
        NpcCount = 0;
        npcs.Clear();
    }
}
