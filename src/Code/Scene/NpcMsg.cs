using UnityEngine;

// 场景里NPC的巡逻路线 (格子坐标)
public class NpcMsg : MonoBehaviour
{
    /// <summary>
    /// Grid cells, held as float pairs.
    /// </summary>
    public Vector2[] path;
}
