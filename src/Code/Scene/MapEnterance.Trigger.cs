using UnityEngine;

// 场景入口的触发: 小偷(roleWall)进入/离开时通知TriggarObject
public partial class MapEnterance
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall"))
            return;
        switch (eventType)
        {
            case type.出口:
                SendMessage("Export");
                break;
            case type.传送门:
                SendMessage("teleport", this);
                break;
            case type.宝箱:
                SendMessage("chest", this);
                SendMessage("treasureGuide");
                break;
            case type.钥匙:
                SendMessage("key", this);
                break;
            case type.锁着的门:
                SendMessage("lockeddoor", this);
                break;
            case type.隐藏物品:
            case type.通过物品:
                SendMessage("hideItem", this);
                break;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall"))
            return;
        switch (eventType)
        {
            case type.宝箱:
                SendMessage("chestOff");
                SendMessage("treasureGuideOff");
                break;
            case type.钥匙:
                SendMessage("keyAway");
                break;
            case type.锁着的门:
                SendMessage("lockedoorexit", this);
                break;
            case type.隐藏物品:
            case type.通过物品:
                SendMessage("moveAway");
                break;
        }
    }
}
