// 使用的道具种类
public enum ThrowTools
{
    useMoney,       // 钱
    useNeedle,      // 图钉
    useBone,        // 骨头
    useDrug,        // 无敌药水
    useVertigoNail, // 毒针
    useFlower,      // 花
    usePowderBox    // 化妆箱
}
