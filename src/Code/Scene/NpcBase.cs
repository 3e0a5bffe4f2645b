/*
 * Inspector-set properties of one scene NPC: its kind, whether it sees across walls, patrol and
 * chase speeds, owning camera, and one flag per item type saying whether that item affects it.
 */
using UnityEngine;

// 场景里NPC的属性
public class NpcBase : MonoBehaviour
{
    public enum npcType
    {
        scout,      // 侦察兵
        normal,     // 普通敌人
        woman,      // 女人
        dog,        // 狗
        robot       // 机器人
    }

    public npcType m_npcType;
    public bool isAcrossWall;
    public float moveSpeed;
    public float pursueSpeed;
    public int CameraId;

    public bool isBoneEffective;
    public bool isBoxEffective;
    public bool isFlowerEffective;
    public bool isMedicineEffective;
    public bool isMoneyEffective;
    public bool isNeedleEffective;
    public bool isPoisonEffective;
    public bool isPretendEffective;
}
