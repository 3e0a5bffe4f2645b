// 道具种类: 数值即 IMSaveData 里的道具ID (与商城 ShopForm.AddPlayerItemNum 存入的ID一致)
public enum GoodsType
{
    box = 0,        // 箱子
    money = 1,      // 钱
    bone = 2,       // 骨头
    snail = 3,      // 图钉
    flower = 4,     // 花
    needle = 5,     // 毒针
    makeup = 6,     // 化妆箱
    medicine = 7,   // 无敌药水
    none = 8        // 没有道具
}
