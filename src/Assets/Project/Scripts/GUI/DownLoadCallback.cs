using UnityEngine;

// 资源加载完成回调
public delegate void DownLoadCallback(GameObject obj);
// NPC模型加载完成回调
public delegate void NpcDownLoadCallback(GameObject obj, CStructs.NpcTypeDetailInfo info);
