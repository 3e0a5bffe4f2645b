// 持有道具: 道具ID与数量
public struct ToolsInfo
{
    /// <summary>
    /// A struct: changing a copy leaves the stored entry as it was.
    /// </summary>
    public int toolsId;
    public int toolsCount;
}
