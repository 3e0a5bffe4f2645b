using UnityEngine;

// 物品ID计算
public class GoodsID : MonoBehaviour
{
    /// <summary>
    /// Same order as the ToolsInfo slots the panels index by hand: box 0, money 1, snail 2, bone 3.
    /// </summary>
    public const int BOX = 0;// 宝箱
    public const int MONEY = 1; // 铜钱
    public const int SNAIL = 2; // 钉子
    public const int BONE = 3; // 骨头
    public const int FLOWER = 4; // 花
    public const int NEEDLE = 5; // 针
}
