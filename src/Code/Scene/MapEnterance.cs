using UnityEngine;

// 场景里的入口/机关: 起点, 出口, 传送门, 宝箱, 钥匙, 锁着的门, 隐藏物品, 通过物品
public partial class MapEnterance : MonoBehaviour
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
}
