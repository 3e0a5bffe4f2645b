/*
 * Provides one lazily created shared MapManager through getMapMgr, which builds maps by id.
 */
using UnityEngine;

public class MapManager
{
    private static MapManager m_mapManager;
    private ushort currentId;

    private MapManager() { }

    public static MapManager getMapMgr
    {
        get
        {
            if(m_mapManager == null)
            {
				m_mapManager=new MapManager();
            }

            return m_mapManager;
        }

    }

    /// <summary>
    /// 通过地图ID返回地图对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MapData getMapDataByID(string id)
    {
        // Creates a new MapData on each call, so two calls with the same id share no state.
        return new MapData()
        {
            MapId=id,
            
        };
    }
}
