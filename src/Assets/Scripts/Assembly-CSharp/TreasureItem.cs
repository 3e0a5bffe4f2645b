using UnityEngine;

// 新手引导里的宝物
public class TreasureItem : MonoBehaviour
{
}
