/*
 * Holds one player's progress and per-level state. This covers tool counts copied from
 * Global.DataMgr.IM.ItmeValue, the number of treasures flagged in saved level data, the keys,
 * hidden items and unlocked doors gathered in the current level, and movement values. Init reads
 * Global.DataMgr, so saved data must already be loaded; it counts treasures, numbers each tool
 * slot, then copies the counts. Keys, hidden items and doors live in fixed arrays filled at the
 * first free slot, where 0 or string.Empty marks a slot as free. CleanData empties all three,
 * while CleanDataForFuhuo empties only the doors.
 */
using UnityEngine;

/// <summary>
/// 玩家角色类
/// </summary>
public class CPlayer
{
    /// <summary>
    /// CameraFollow divides this by 100 to get its edge margin, so 0.6 gives 0.006.
    /// </summary>
    private float m_PlayerMoveSpeed = 0.6f;
    private float m_PlayerPosX = 10;
    private float m_PlayerPosY;
    private Vector2 m_PlayerDirection = new Vector2(1, 1);
    private bool m_Passed;
    private ToolsInfo[] tools = new ToolsInfo[ConstPreference.TOOLS_TOTAL_NUMBER];    //持有道具数量
    private int money;   // 总金币
    private LevelInfo[] m_LevelInfo = new LevelInfo[1];   // 当前所在位置的角色信息
    public int MaxLevelPass;    // 最大已通过关卡数
    private int m_NpcPassedCount;    // 敌人通过记录
    private int m_ToolsThrowCount;    // 抛出道具数量
    public int PlayerStarTotal;     // 通关时总星数
    public int GetTreasureCount;    // 获得地图道具数量
    /// <summary>
    /// Four slots to match the four HideItem flags per level; 0 means free, so an id of 0 can never
    /// be stored.
    /// </summary>
    private int[] hidegoodsinlevel = new int[4]; //获得宝物
    private int[] keyid = new int[10];   //持有钥匙
    /// <summary>
    /// Slots start as null, and AddUnLockedDoor only fills slots equal to string.Empty, so
    /// CleanData or CleanDataForFuhuo must run before the first door is recorded.
    /// </summary>
    private string[] unlockeddoor = new string[10]; //(已解锁的)假门序号
    public bool isPassSteal;     // 是否通过偷袭
    public int BestScore;      //最好成绩

    public void Init()
    {
        CountHideItemNum();
        for (int i = 0; i < ConstPreference.TOOLS_TOTAL_NUMBER; i++)
        {
            ToolsInfo[i].toolsId = i;
        }
        SaveItem();
    }
    /// <summary>
    /// 以免囧情发生，拥有道具数由dataMgr记录
    /// </summary>
    public void SaveItem()
    {
        // Copies eight counts from the data manager into slots 0 to 7; this copy does not follow
        // later IM changes until SaveItem is called again.
        ToolsInfo[0].toolsCount = Global.DataMgr.IM.ItmeValue[0];
        ToolsInfo[1].toolsCount = Global.DataMgr.IM.ItmeValue[1];
        ToolsInfo[2].toolsCount = Global.DataMgr.IM.ItmeValue[2];
        ToolsInfo[3].toolsCount = Global.DataMgr.IM.ItmeValue[3];
        ToolsInfo[4].toolsCount = Global.DataMgr.IM.ItmeValue[4];
        ToolsInfo[5].toolsCount = Global.DataMgr.IM.ItmeValue[5];
        ToolsInfo[6].toolsCount = Global.DataMgr.IM.ItmeValue[6];
        ToolsInfo[7].toolsCount = Global.DataMgr.IM.ItmeValue[7];
    }
    /// <summary>
    /// 统计隐藏宝物数量
    /// </summary>
    public void CountHideItemNum()
    {
        GetTreasureCount = 0;
        // Counts each flag equal to 1 across MAX_PASS_COUNT levels; a level with flags {1,0,1,0}
        // adds 2, and any other value adds nothing.
        for (int i = 0; i < ConstPreference.MAX_PASS_COUNT; i++)
         {
             for (int j = 0; j < 4; j++)
             {
                 if (Global.DataMgr.GetSavedData().LData[i].HideItem[j] == 1)
                 {
                     GetTreasureCount++;
                 }
             }
         }
    }

    /// <summary>
    /// 清除过关及获得过的物品（金币、钥匙等）
    /// </summary>
    public void CleanData()
    {
        // Tool counts, money, NpcPassedCount and ToolsThrowCount are left as they are.
        for (int i = 0; i < hidegoodsinlevel.Length; i++)
        {
            hidegoodsinlevel[i] = 0;
        }
        for (int i = 0; i < keyid.Length; i++)
        {
            keyid[i] = 0;
        }
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            unlockeddoor[i] = string.Empty;
        }
        m_Passed = false;
    }
    /// <summary>
    /// 在复活界面清除上次（失败）关卡数据
    /// </summary>
    public void CleanDataForFuhuo()
    {
        // Keys and hidden items already taken survive; only the doors and the passed flag reset.
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            unlockeddoor[i] = string.Empty;
        }
        m_Passed = false;
    }

    /// <summary>
    /// 添加钥匙id
    /// </summary>
    /// <param name="k"></param>
    public void AddKey(int k)
    {
        // Writes into the first slot holding 0; once all ten are used, the key is dropped without
        // notice, and the same id can be stored twice. AddHideItem and AddUnLockedDoor follow the
        // same rule with four and ten slots.
        for (int i = 0; i < keyid.Length; i++)
        {
            if (keyid[i] == 0)
            {
                keyid[i] = k;
                break;
            }
        }
    }

    /// <summary>
    /// 添加获得的隐藏物品id
    /// </summary>
    /// <param name="k"></param>
    public void AddHideItem(int k)
    {
        for (int i = 0; i < hidegoodsinlevel.Length; i++)
        {
            if (hidegoodsinlevel[i] == 0)
            {
                hidegoodsinlevel[i] = k;
                break;
            }
        }
    }
    /// <summary>
    ///  添加解锁的假门容器
    /// </summary>
    /// <param name="d"></param>
    public void AddUnLockedDoor(string d)
    {
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            if (unlockeddoor[i] == string.Empty)
            {
                unlockeddoor[i] = d;
                break;
            }
        }
    }
    /// <summary>
    /// 查询此假门是否已解锁
    /// </summary>
    /// <param name="d"></param>
    public bool DoorUnlocked(string d)
    {
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            // Plain string equality; after a clean, passing string.Empty matches a free slot and
            // returns true.
            if (unlockeddoor[i] == d)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询key
    /// </summary>
    /// <param name="k"></param>
    public bool KeyExist(string k)
    {
        for (int i = 0; i < keyid.Length; i++)
        {
            // Builds "key" plus the stored id, so keyid {3,0,...} matches "key3"; free slots
            // produce "key0", which matches whenever any slot is free.
            if ("key" + (keyid[i]).ToString() == k)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 查询玩家现在还有没有钥匙
    /// </summary>
    public bool isHaveKey()
    {
        for (int i = 0; i < keyid.Length; i++)
            if (keyid[i] != 0)
            {
                return true;
            }
        return false;
    }
    /// <summary>
    /// 查询物品key
    /// </summary>
    /// <param name="k"></param>
    public bool HideItemExist(string k)
    {
        for (int i = 0; i < hidegoodsinlevel.Length; i++)
        {
            if (k == string.Empty) return false;
            // Only the last character of k is compared, so "item2" checks for id 2. Ids with two
            // digits can never match, and a k ending in "0" matches free slots.
            string n = k[k.Length - 1].ToString();
            if (hidegoodsinlevel[i].ToString() == n)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 增加玩家金币
    /// </summary>
    public void AddPlayerMoney(int getgold)
    {
        // Adds to the data manager's total, not to the Money property here, then opens a tips form
        // naming OnClickYes and OnClickNo.
        Global.DataMgr.IM.AddMoney(getgold);
        Global.TipsFormMgr.OpenForm(null, "恭喜你通过免费途径获得了" + getgold + "金币", false, "确定", "OnClickYes", "取消", "OnClickNo");
    }

    public bool Passed
    {
        get
        {
            return m_Passed;
        }
        set
        {
            m_Passed = value;
        }
    }

    public int Money
    {
        get
        {
            return money;
        }
        set
        {
            money = value;
        }
    }

    public int[] HideGoodsInLevel
    {
        get
        {
            return hidegoodsinlevel;
        }
        set
        {
            hidegoodsinlevel = value;
        }
    }

    public LevelInfo[] LevelInfo
    {
        get
        {
            return m_LevelInfo;
        }
        set
        {
            m_LevelInfo = value;
        }
    }

    public ToolsInfo[] ToolsInfo
    {
        get
        {
            return tools;
        }
        set
        {
            tools = value;
        }
    }

    public float PlayerMoveSpeed
    {
        get
        {
            return m_PlayerMoveSpeed;
        }
        set
        {
            m_PlayerMoveSpeed = value;
        }
    }

    public float PlayerPosX
    {
        get
        {
            return m_PlayerPosX;
        }
        set
        {
            m_PlayerPosX = value;
        }
    }
    public float PlayerPosY
    {
        get
        {
            return m_PlayerPosY;
        }
        set
        {
            m_PlayerPosY = value;
        }
    }
    public Vector2 PlayerDirection
    {
        get
        {
            return m_PlayerDirection;
        }
        set
        {
            m_PlayerDirection = value;
        }
    }
    public int NpcPassedCount
    {
        get
        {
            return m_NpcPassedCount;
        }
        set
        {
            // Only increases: with 3 stored, setting 2 leaves 3, and CleanData does not reset it.
            if (value > m_NpcPassedCount)
            {
                m_NpcPassedCount = value;
            }
        }
    }

    public int ToolsThrowCount
    {
        get
        {
            return m_ToolsThrowCount;
        }
        set
        {
            // Same rule as NpcPassedCount, and each increase is also written to PlayerPrefs under
            // "ToolsThrowCount". The getter never reads it back, so the field starts at 0 each
            // run.
            if (value > m_ToolsThrowCount)
            {
                m_ToolsThrowCount = value;
                PlayerPrefs.SetInt("ToolsThrowCount", value);
            }
        }
    }
}
