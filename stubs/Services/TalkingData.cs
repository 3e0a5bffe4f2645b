// Stand-in for the TalkingData analytics SDK (TalkingDataManager wrapper and TalkingDataGA):
// every event is written as one line to standard output; the device id is a stable hash of the machine name.
using System;

public static class TalkingDataManager
{
    public static void AndroidStar()
    {
        Console.WriteLine("TalkingData: AndroidStar");
    }

    public static void PayRequest(string orderId, string name, double price, string currency, double virtualMoney, string channel)
    {
        Console.WriteLine("TalkingData: PayRequest " + orderId + " " + name + " " + price + " " + currency + " " + virtualMoney + " " + channel);
    }

    public static void PaySuccess(string orderId)
    {
        Console.WriteLine("TalkingData: PaySuccess " + orderId);
    }

    public static void UseMoneyItme(string item, string level)
    {
        Console.WriteLine("TalkingData: UseMoneyItme " + item + " " + level);
    }

    public static void UseFreeItme(string item, string level)
    {
        Console.WriteLine("TalkingData: UseFreeItme " + item + " " + level);
    }

    public static void MoneyBuyItme(string item, int count, int gold, string level)
    {
        Console.WriteLine("TalkingData: MoneyBuyItme " + item + " " + count + " " + gold + " " + level);
    }

    public static void EnterLevel(string level)
    {
        Console.WriteLine("TalkingData: EnterLevel " + level);
    }

    public static void PassLevel(string level)
    {
        Console.WriteLine("TalkingData: PassLevel " + level);
    }

    public static void NotifPassLevelInfo(int stars, int deaths, string level, int seconds)
    {
        Console.WriteLine("TalkingData: NotifPassLevelInfo " + stars + " " + deaths + " " + level + " " + seconds);
    }
}

public static class TalkingDataGA
{
    /// <summary>
    /// The SDK's id belongs to the device, but this one comes only from the machine name, so two
    /// machines with the same name get the same id.
    /// </summary>
    public static string GetDeviceId()
    {
        // 稳定的设备号: 机器名的 FNV-1a 散列
        uint hash = 2166136261;
        foreach (char c in Environment.MachineName)
        {
            hash = (hash ^ c) * 16777619;
        }
        return hash.ToString("x8");
    }
}
