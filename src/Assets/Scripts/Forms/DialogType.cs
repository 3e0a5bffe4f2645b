// 引导对话框的位置类型: (int)type - 1 是 Dialog 各数组的下标
public enum DialogType
{
    None = 0,
    NpcNormal = 1,
    MaimForm = 2,
    LeftUp = 3,
    RightUp = 4,
    MiddleDown = 6,
    ToolsAny = 7,
    ThrowMoney = 8
}
