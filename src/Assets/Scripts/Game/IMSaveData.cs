/*
 * Stores money and up to 100 item counts, each as an int plus a decimal shadow. The shadow's whole
 * part is the value and its fraction holds the value's digits reversed. Every change first checks
 * the int against its shadow; on a mismatch it restores the value decoded from the fraction, then
 * applies the change and rewrites the shadow.
 */
using UnityEngine;
using System.Runtime.InteropServices;
/// <summary>
/// 存档数据：金钱与道具，附带校验值。
/// </summary>

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct IMSaveData
{
    // 货币 金钱
    int Money;
    /// <summary>
    /// For Money 123 this holds 123.321; for 0 it holds 0, so a default struct passes the check.
    /// </summary>
    decimal RealMoney;          // 实际值

    /// <summary>
    /// Fixes each array at 100 elements for sequential, one-byte-packed marshaling.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray,SizeConst=100)]
    int[] Itme;// 道具
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    decimal[] RealItme;         // 实际值
    /// <summary>
    /// The ReverseOrder loop runs with n = 10^8 down to 10, which is 8 passes, so only the lowest
    /// eight digits are reversed.
    /// </summary>
    static readonly int NumLength = 100000000;  // 小数的精确位数

    int ReverseOrder(int Correct)         // 反序 原理:取余法
    {
        // Pads to eight digits: 123 → 32100000, and 32100000 → 123.
        int re = 0;
        for (int n = NumLength; n > 1; n = n/10)
        {
            re = re * 10 + Correct % 10;
            Correct = Correct / 10;
        }
        return re;
    }
    bool Contrast(ref int ShowValue, ref decimal RealValue)// 对比 同值返回真
    {
        int ToInt = (int)RealValue;                                 // 整数
        // For 123.321: (0.321 × 10^8) = 32100000, which reverses back to 123.
        int ToDecimal = (int)((RealValue - ToInt) * NumLength);     // 小数（反序）
        ToDecimal = ReverseOrder(ToDecimal);                        // 小数（正确）
        if (ShowValue == ToInt && ShowValue == ToDecimal && ToDecimal == ToInt)
            return true;
        else
        {
            // On a mismatch the fraction-decoded value wins and the shadow is rebuilt from it.
            ShowValue = ToDecimal;
            SyncValue(ref ShowValue, ref RealValue);
            return false;
        }
    }
    void SyncValue(ref int ShowValue, ref decimal RealValue)
    {
        // 同步值
        RealValue = 0;
        // 整数
        RealValue += ShowValue;

        // 小数部分
        int InReverseOrder = ReverseOrder(ShowValue);                  // 反序数
        RealValue += (decimal)InReverseOrder / NumLength;               // 小数部分
    }
    public int ChangeMoney(int ChangeValue)                // 改变钱数
    {
        
        Contrast(ref Money,ref RealMoney);
        // A result below zero clamps to 0; for example, 5 − 8 gives 0.
        if (Money + ChangeValue >= 0)
        {
            Money += ChangeValue;
        }
        else Money = 0;

        SyncValue(ref Money,ref RealMoney);
        return Money;
    }

    // 计算所有道具值 可带ID 
    // ChangeValue正为增加 负为减少
    public int ChangeItme(int ChangeValue, int ID)       // 改变道具数量
    {
        // A default struct has null arrays, so they are allocated on first use.
        if (Itme == null || RealItme == null)
        {
            Itme = new int[100];
            RealItme = new decimal[100];
        }

        // Valid IDs are 0–99; any higher ID returns 0 and changes nothing.
        if (ID >= Itme.Length)
        {
            return 0;
        }

        Contrast(ref Itme[ID],ref RealItme[ID]);
        if (Itme[ID]+ ChangeValue >= 0)
        {
            Itme[ID] += ChangeValue;
        }
        else Itme[ID]=0;

        SyncValue(ref Itme[ID], ref RealItme[ID]);
        return Itme[ID];
    }





    // 增加金钱 INT ADDMoney; 返回增后的值
    public int AddMoney(int AddMoney)
    {
        return ChangeMoney(AddMoney);
    }

    // 减少金钱 INT DelMoney; 返回减后的值
    public int DelMoney(int DelMoney)
    {
        return ChangeMoney(0 - DelMoney);
    }


    // 增加BUFF  INT ADDBuff 返回增后的值
    public int AddItme(int AddCount,int ID)
    {
        return ChangeItme(AddCount, ID);
    }

    // 减少BUFF  INT DelBuff 返回减后的值
    public int DelItme(int DelCount, int ID)
    {
        return ChangeItme(0-DelCount, ID);
    }

    public bool CanDelMoney(int DelMoney)
    {
        // Reads Money directly, without checking it against its shadow.
        return (Money - DelMoney >= 0) ? true : false;
    }


    public bool CanDelItme(int DelItme, int ID)
    {
        // Going through ItmeValue allocates the arrays before Itme is indexed.
        if (ID >= ItmeValue.Length)
        {
            return false;
        }

        return (Itme[ID] - DelItme >= 0) ? true : false;
    }

    public int MoneyValue
    {
        get { return Money; }
    }

    public int[] ItmeValue
    {
        get {
            if (Itme == null || RealItme == null)
            {
                Itme = new int[100];
                RealItme = new decimal[100];
            }
            return Itme;
        }
    }
};
