// 运营商(计费渠道)
public enum EImsi
{
    /// <summary>
    /// None is zero, so an unset value means no billing channel.
    /// </summary>
    None,
    ChianUni,       // 联通沃
    ChinaMobile,    // 移动基地
    ChinaMobileMM,  // 移动MM
    Telecom,        // 电信
    HappyWo         // 欢乐沃
}

// 购买成功通知
public delegate void BuySuccessNotfie(string ID, int Count);
// 购买失败通知
public delegate void BuyFailedNotife(string ID, int Count, int FailedType);
// 商店初始化完成
public delegate void StoremanagerInitFinish(int status);
