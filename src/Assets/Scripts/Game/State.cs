// 门状态  0:锁住的 1:开始开门 2:开门结束
public enum State
{
    /// <summary>
    /// The values match the comment above: 0 locked, 1 opening, 2 opened.
    /// </summary>
    CLOSED = 0,
    OPENING = 1,
    OPENED = 2
}
