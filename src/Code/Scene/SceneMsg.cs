using UnityEngine;

// 场景信息: 地图的格子数
public class SceneMsg : MonoBehaviour
{
    /// <summary>
    /// x and y are the cell counts, held as floats.
    /// </summary>
    public Vector2 map;
}
