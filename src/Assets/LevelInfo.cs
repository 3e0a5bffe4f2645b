// 角色当前所在的关卡与场景
public struct LevelInfo
{
    /// <summary>
    /// A default LevelInfo has both fields at zero.
    /// </summary>
    public int PlayingLevel;
    public int PlayingStage;
}
