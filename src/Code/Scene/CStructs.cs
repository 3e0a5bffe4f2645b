/*
 * A per-NPC value record. Copies share the same pathGather list, because List is a reference type.
 * ToolsEffective mirrors the eight effect flags of NpcBase field for field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CStructs
{
    /// <summary>
    /// NPC的详细信息 (SceneDraw 从场景里的 NpcBase 和 NpcMsg 读出)
    /// </summary>
    public struct NpcTypeDetailInfo
    {
        public NpcBase.npcType npcType;     // 种类
        public float moveSpeed;             // 巡逻速度
        public float pursueSpeed;           // 追击速度
        /// <summary>
        /// 0 means the NPC belongs to no camera.
        /// </summary>
        public int CameraId;                // 所属摄像头, 0 为没有
        public bool isAcrossWall;           // 能否隔墙
        public bool isPause;                // 路线终点停一下
        public bool isPause2;               // 路线终点停两下
        public bool isCircle;               // 圆环巡逻路线
        public List<Vector2> pathGather;    // 巡逻路线
        public ToolsEffective npcToolsType; // 各道具对它是否有效

        // 各道具对NPC是否有效
        public struct ToolsEffective
        {
            public bool isBoneEffective;
            public bool isBoxEffective;
            public bool isFlowerEffective;
            public bool isMedicineEffective;
            public bool isMoneyEffective;
            public bool isNeedleEffective;
            public bool isPoisonEffective;
            public bool isPretendEffective;
        }
    }
}
