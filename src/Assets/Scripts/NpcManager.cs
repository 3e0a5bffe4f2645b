/*
 * Keeps loaded NPCs in three parallel fixed-size arrays, where slot i of each array belongs to the
 * same NPC. The resource-load callback fills the first free slot. The class also tracks extra
 * scene objects so they can be destroyed in bulk. It switches every non-dog NPC between a long and
 * a short view object, and counts down how long the long view lasts after the dog's found state
 * ends. It can pause NPC animations by recording which clip was playing, then resume them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcManager
{
	/// <summary>
	/// A null entry marks a free slot. LoadNpcResource fills these arrays, and DestroyNpcModel
	/// replaces them.
	/// </summary>
	public GameObject[] NpcModel = new GameObject[ConstPreference.MAX_NPC_COUNT];
	public NPCControl[] npcControl = new NPCControl[ConstPreference.MAX_NPC_COUNT];
	public NPCRunUp[] npcRunUp = new NPCRunUp[ConstPreference.MAX_NPC_COUNT];
    public MeshCamera meshCamera;   //mesh模型，用于渲染NPC为黑色模式
	private UnityEngine.Object tempObj;
	/// <summary>
	/// DestroyNpcModel destroys everything listed here; DestroyShadow removes and destroys one
	/// entry.
	/// </summary>
	public List<GameObject> AddObjectForScene = new List<GameObject>();
	/// <summary>
	/// Anim and AnimStr are parallel lists: the entry at index i pairs an Animation with the clip
	/// name it was playing. SetAllNpcStop(true) fills them, and SetAllNpcStop(false) replays and
	/// clears them.
	/// </summary>
	public List<Animation> Anim = new List<Animation>();
	public List<string> AnimStr = new List<string>();
    /// <summary>
    /// 长短视距的标记
    /// </summary>
    public bool isViewChangeLong = false;
    /// <summary>
    /// 已实例化的Npc数量
    /// </summary>
    public int NpcRealizeCount = 0;
    /// <summary>
    /// 视距时间计数
    /// </summary>
    public int viewChangeLongTime = 0;
    /// <summary>
    /// Set when the long-view countdown is loaded, so TimeOut does not reload it on every call.
    /// Cleared when the dog's found state is active or the view returns to short.
    /// </summary>
    public bool isDogTemp = false;
	public void LoadNpcModel(CStructs.NpcTypeDetailInfo npcTypeInfo)
	{
		//使用ResourceManager代替resource，statemanager中StateNeedsResources来控制资源释放
        Global.ResourceMgr.LoadNpcResource(npcTypeInfo, LoadNpcResource);
	}
    /// <summary>
    /// Callback handed to ResourceMgr. It receives the loaded object together with the type info it
    /// was requested for.
    /// </summary>
    private void LoadNpcResource(GameObject npcObj, CStructs.NpcTypeDetailInfo npcTypeInfo)
    {
        NPCControl control = null;
        NPCRunUp runUp = null;
        npcObj = Global.CNPCMgr.getNewModel2(npcObj);
        if (npcObj == null)
        {
            Debug.LogError("Load NPC出错");
        }
        control = npcObj.GetComponent<NPCControl>();
        runUp = npcObj.GetComponent<NPCRunUp>();
        control.npcTypeInfo = npcTypeInfo;
        // NPCs tied to a camera start hidden and uninitialized; NpcCamera activates them and calls
        // Init later.
        if (npcTypeInfo.CameraId != 0)
        {
            npcObj.SetActive(false);
        }
        else
        {
            control.Init();
        }

        // When every slot is taken, the instance is not recorded, so DestroyNpcModel will not
        // destroy it.
        for (int i = 0; i < NpcModel.Length; i++)
        {
            if (NpcModel[i] == null)
            {
                NpcModel[i] = npcObj;
                npcControl[i] = control;
                npcRunUp[i] = runUp;
                break;
            }
        }
    }

	public void DestroyNpcModel()
	{
		for (int i = 0; i < ConstPreference.MAX_NPC_COUNT; i++) {
			if(NpcModel[i]!= null) {
                UnityEngine.Object.Destroy(NpcModel[i]);
			}
		}
		// The arrays are replaced with new empty ones, so every slot becomes free again.
		npcControl = new NPCControl[ConstPreference.MAX_NPC_COUNT];
		npcRunUp = new NPCRunUp[ConstPreference.MAX_NPC_COUNT];
		NpcModel = new GameObject[ConstPreference.MAX_NPC_COUNT];

		int AddObjectCount = AddObjectForScene.Count;
		for(int i = 0;i < AddObjectCount;i++) {
			if(AddObjectForScene[i]!= null) 	{
                UnityEngine.Object.Destroy(AddObjectForScene[i]);
			}
		}
		AddObjectForScene = new List<GameObject>();

        // Runs after the Destroy calls, so assets used only by the removed objects can be
        // released.
        UnityEngine.Resources.UnloadUnusedAssets();
	}
	public void DestroyShadow(GameObject obj)
	{
		// Removes only the first matching entry. The object is destroyed even when it is not in
		// the list.
		int count = AddObjectForScene.Count;
		for(int i = 0;i < count;i ++) {
			if(obj == AddObjectForScene[i]) {
				AddObjectForScene.RemoveAt(i);
				break;
			}
		}

        GameObject.Destroy(obj);
    }
	//NPC视距变化  true为视距变长   false 为视距变短
    public void NpcViewChange(bool ChangeLong,bool isForever=false)
    {
        // Dogs are skipped in both branches. Each branch enables one view object and disables the
        // other.
        if (ChangeLong)
        {
            for (int i = 0; i < ConstPreference.MAX_NPC_COUNT; i++)
            {
                if (npcControl[i] != null && npcControl[i].npcType !=NpcType.npc_Dog)
                {
                    npcControl[i].npcViewLong.gameObject.SetActive(true);
                    npcControl[i].npcViewShort.gameObject.SetActive(false);
                }
            }
            isViewChangeLong = true;
        }
        else
        {
            for (int i = 0; i < ConstPreference.MAX_NPC_COUNT; i++)
            {
                if (npcControl[i] != null && npcControl[i].npcType != NpcType.npc_Dog)
                {
                    npcControl[i].npcViewLong.gameObject.SetActive(false);
                    npcControl[i].npcViewShort.gameObject.SetActive(true);
                }
            }
            isDogTemp = false;
            isViewChangeLong = false;
        }
    }
    //计时器加间时器
    public void TimeOut()
    {
        // Meant to be called repeatedly, one tick per call. For example, with NPC_VIEW_LONG_TIME
        // set to 3: found state ends while the view is long, so the counter is set to 3 and
        // decremented to 2 in the same call. The next calls bring it to 1, then 0, and at 0 the
        // view switches to short. A counter value of 1000 or more never counts down.
        if (Global.RoleMgr.isDogFoundState)
        {
            viewChangeLongTime = 0;//如果已经发现了 计数置为0
            isDogTemp = false;
            if (!isViewChangeLong)//没有发现视距就增大到长距离视野
            {
                NpcViewChange(true);
            }
        }
        if (!Global.RoleMgr.isDogFoundState && isViewChangeLong && !isDogTemp)//发现后 给他时间 让他是视距变长的
        {
            isDogTemp = true;
            viewChangeLongTime = ConstPreference.NPC_VIEW_LONG_TIME;
        }
        if (viewChangeLongTime>0 && viewChangeLongTime<1000)
        {
            viewChangeLongTime--;
            if (viewChangeLongTime ==0)
            {
                NpcViewChange(false);
            }
        }
    }

    /// <summary>
    /// Records at most one of the three named clips per NPC. An NPC playing any other clip is
    /// neither stopped nor recorded.
    /// </summary>
    public void SetAllNpcStop(bool isStop)
    {
        if (isStop)
        {
            for (int i = 0; i < ConstPreference.MAX_NPC_COUNT; i++)
            {
                GameObject o = NpcModel[i];
                if (o != null)
                {
                    Animation anim = o.GetComponent<NPCControl>().mAnimNpc;
                    if (anim.IsPlaying("Take walk"))
                    {
                        AnimStr.Add("Take walk");
                        Anim.Add(anim);
                        anim.Stop();
                    }
                    else if (anim.IsPlaying("Take stand"))
                    {
                        AnimStr.Add("Take stand");
                        Anim.Add(anim);
                        anim.Stop();
                    }
                    else if(anim.IsPlaying("Take run"))
                    {
                        AnimStr.Add("Take run");
                        Anim.Add(anim);
                        anim.Stop();
                    }
                }
            }
        }
        else
        {
            // Entries whose Animation has since been destroyed compare equal to null and are
            // skipped.
            for (int i = 0; i < Anim.Count; i++)
            {
                if (Anim[i] != null)
                {
                    Anim[i].Play(AnimStr[i]);
                }
            }
            Anim.Clear();
            AnimStr.Clear();
        }
    }
}
