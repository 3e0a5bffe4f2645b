// 关卡按钮点击状态
public enum E_State
{
    /// <summary>
    /// UnClick is 0, so CanClick is 1 and DoubleClick 2.
    /// </summary>
    UnClick = 0,
    CanClick,
    DoubleClick
}
