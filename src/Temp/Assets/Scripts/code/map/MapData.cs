/*
 * Holds the data for one map: its id, size, tile grid, NPC arrays, and the player's position and
 * facing. Each field is exposed by a plain get/set property with no checks.
 * MapManager.getMapDataByID sets only MapId, so the other fields keep their default values until a
 * caller assigns them.
 */
using UnityEngine;

/// <summary>
/// 每份地图的数据
/// </summary>
public class MapData
{
    private string mapId;        //地图ID
    private ushort[] size;       //地图的长和宽
    private bool isInited;       //判断是否二次进入地图 ，除第一次外都是false
    private ushort[,] map;       //地图的数据
    private byte[] npc;          //npc的可行性
    private PosisionInMap[] npcPosition;   //npc的坐标
    private PosisionInMap[] npcDirection;   //npc的朝向
    private PosisionInMap playerPosition;   // 玩家的坐标
    private PosisionInMap playerDirection;  //玩家的朝向

    #region 地图属性
    public string MapId
    {
        get
        {
            return mapId;
        }

        set
        {
            mapId = value;
        }
    }

    public ushort[] Size
    {
        get
        {
            return size;
        }

        set
        {
            size = value;
        }
    }

    public bool IsInited
    {
        get
        {
            return isInited;
        }

        set
        {
            isInited = value;
        }
    }

    /// <summary>
    /// Returns the array itself, so writes into it change this map's grid directly.
    /// </summary>
    public ushort[,] Map
    {
        get
        {
            return map;
        }

        set
        {
            map = value;
        }
    }

    public byte[] Npc
    {
        get
        {
            return npc;
        }

        set
        {
            npc = value;
        }
    }

    public PosisionInMap[] NpcPosition
    {
        get
        {
            return npcPosition;
        }

        set
        {
            npcPosition = value;
        }
    }

    public PosisionInMap[] NpcDirection
    {
        get
        {
            return npcDirection;
        }

        set
        {
            npcDirection = value;
        }
    }

    public PosisionInMap PlayerPosition
    {
        get
        {
            return playerPosition;
        }

        set
        {
            playerPosition = value;
        }
    }

    public PosisionInMap PlayerDirection
    {
        get
        {
            return playerDirection;
        }

        set
        {
            playerDirection = value;
        }
    }
    #endregion
}
