// NPC种类: 从1开始, (int)npcType - 1 是 MeshCamera.npcLibrary 的下标
public enum NpcType
{
    npc_ZhenCha = 1,    // 侦察兵
    npc_Nor,            // 普通敌人
    npc_Woman,          // 女人
    npc_Dog,            // 狗
    npc_Robot           // 机器人
}
