/*
 * Each trigger holds one event type. When a collider tagged roleWall enters or leaves, it sends a
 * message to the other components on the same object. It passes itself where the handler needs
 * aim, NeedID, position or delete. 起点 reacts to neither, and 出口 and 传送门 react only on entry. Unity
 * logs an error for a message that no component handles.
 */
using UnityEngine;

// 场景里的入口/机关: 起点, 出口, 传送门, 宝箱, 钥匙, 锁着的门, 隐藏物品, 通过物品
public class MapEnterance : MonoBehaviour
{
    public enum type
    {
        起点,
        出口,
        传送门,
        宝箱,
        钥匙,
        锁着的门,
        隐藏物品,
        通过物品
    }

    public type eventType;
    public string aim;          // 目标: 场景名, 钥匙名, 物品名
    public string NeedID;       // 需要的钥匙
    public Vector2 position;    // 到达目标场景后的格子坐标
    public Vector2[] delete;    // 要去掉碰撞的格子

    // 触发: 小偷(roleWall)进入/离开时通知TriggarObject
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
                // A chest sends two messages in order: first the chest handler, then its guide.
                SendMessage("treasureGuide");
                break;
            case type.钥匙:
                SendMessage("key", this);
                break;
            case type.锁着的门:
                SendMessage("lockeddoor", this);
                break;
            case type.隐藏物品:
            // Hidden and pass-through items share the same handlers.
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
                // Unlike the other exit messages, this one passes itself.
                SendMessage("lockedoorexit", this);
                break;
            case type.隐藏物品:
            case type.通过物品:
                SendMessage("moveAway");
                break;
        }
    }
}
