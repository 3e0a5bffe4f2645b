/// <summary>
/// 小偷类
/// </summary>
public class CRole:CPlayer
{

}
