/*
 * Coroutines that fetch one asset bundle per call from the platform's bundled-assets folder,
 * instantiate its main asset and hand the instance to a callback, destroying the loader's own
 * GameObject after a successful run. DownloadResource1 loads UI forms and other prefabs; for GUI
 * loads it parents the form under UI Root, hides conflicting forms, registers it in
 * Global.UIMgr.Forms and refreshes the camera mask. DownloadResourceNPC and DownloadResource2 map
 * an NPC type to a model bundle name and differ in folder prefix and failure cleanup. The
 * LoadingObj field carries the request from the start of a coroutine to its cleanup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 加载资源协程
/// </summary>
public class IELoadResource : MonoBehaviour
{
    private UnityEngine.Object mObject;
    /// <summary>
    /// Set only when DownloadResource1 is called with isLoading; Update does nothing while it is
    /// false.
    /// </summary>
    private bool IsLoading = false;                                 //是否在加载
    private string loadingName = string.Empty;                      //当前正在加载的UI的名称
    /// <summary>
    /// Shared by all coroutines on this component, so a second load started on the same component
    /// would overwrite the request of the first.
    /// </summary>
    private WWW LoadingObj = null;
    /// <summary>
    /// 加载NPC模型
    /// </summary>
    public IEnumerator DownloadResourceNPC(CStructs.NpcTypeDetailInfo npcTypeInfo,NpcDownLoadCallback callBack)
    {
        string npcName = "";
        switch (npcTypeInfo.npcType)
        {
            case NpcBase.npcType.scout:
                npcName = "NPCModel";
                break;
            case NpcBase.npcType.normal:
                npcName = "NPC_Nor";
                break;
            case NpcBase.npcType.woman:
                npcName = "NPC_Woman";
                break;
            case NpcBase.npcType.dog:
                npcName = "NPC_Dog";
                break;
            case NpcBase.npcType.robot:
                npcName = "NPC_Robot";
                break;
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
                // Windows players and the editor read the Android-built bundle from
                // StreamingAssets; Android reads it inside the APK through a jar:file URL, and iOS
                // reads the _IOS bundle from Raw.
                LoadingObj = new WWW("file:///" + Application.dataPath + "/StreamingAssets/" + npcName + "_Android.unity3d");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            LoadingObj = new WWW("jar:file:///" + Application.dataPath + "!/assets/" + npcName + "_Android.unity3d");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadingObj = new WWW("file:///" + Application.dataPath + "/Raw/" + npcName +"_IOS.unity3d");
        }
        else
        {
            // On other platforms LoadingObj is not assigned here, so the check after the yield
            // reports the failure while it is still null.
            Debug.LogError("平台判断错误");
        }
        yield return LoadingObj;
        if (LoadingObj == null || LoadingObj.error != null || LoadingObj.assetBundle == null)
        {
            Debug.LogError("载入错误:" + npcName);
            yield break;
        }
        // The clone stays alive after Unload(false) below, which releases the bundle but keeps
        // objects already loaded or instantiated from it.
        GameObject obj = UnityEngine.Object.Instantiate(LoadingObj.assetBundle.mainAsset) as GameObject;
        obj.SetActive(true);

        if (callBack != null)
        {
            callBack(obj,npcTypeInfo);
        }
        LoadingObj.assetBundle.Unload(false);
        LoadingObj.Dispose();
        LoadingObj = null;
        Resources.UnloadUnusedAssets();
        // Unity defers Destroy to the end of the frame, so the coroutine's remaining statements
        // still run.
        UnityEngine.Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// 下载资源
    /// </summary>
    /// <param name="id">加载索引，即ResourceManager的ID</param>
    /// <param name="path">资源路径</param>
    /// <param name="name">资源名称</param>
    /// <param name="callBack">资源加载成功后回调</param>
    /// <returns></returns>
    public IEnumerator DownloadResource1(bool isGUI , int id,string path , string name , DownLoadCallback callBack , bool isLoading)
    {
        // Recorded for Update, which watches the named loading form.
        if(isLoading)
        {
            loadingName = name;
            IsLoading = true;
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
                LoadingObj = new WWW("file:///" + Application.dataPath + "/StreamingAssets/" + path + name + "_Android.unity3d");
            
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            LoadingObj = new WWW("jar:file:///" + Application.dataPath + "!/assets/" + path + name + "_Android.unity3d");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadingObj = new WWW("file:///" + Application.dataPath + "/Raw/" + path + name + "_IOS.unity3d");
        }
        else
        {
            Debug.LogError("平台判断错误");
        }
        yield return LoadingObj;
        if (LoadingObj == null || LoadingObj.error != null || LoadingObj.assetBundle == null)
        {
            Debug.LogError("载入错误:" + path + name);
            if (LoadingObj != null) LoadingObj.Dispose();
            // The FormName slot for this id is emptied on failure as well as on success.
            if (isGUI) Global.ResourceMgr.FormName[id] = string.Empty;
            UnityEngine.Object.Destroy(this.gameObject);
            yield break;
        }
        GameObject form = UnityEngine.Object.Instantiate(LoadingObj.assetBundle.mainAsset) as GameObject;
        form.SetActive(true);
        if(isGUI)
        {
            // Assigning transform.parent keeps the world transform and so rewrites localScale; the
            // prefab's scale is saved and restored around the reparent.
            Vector3 temp1 = form.transform.localScale;
            form.transform.parent = GameObject.Find("UI Root").transform;
            
            form.transform.localScale = temp1;
            // A name already in Forms is not registered again, though the new instance is still
            // shown, parented and passed to the callback.
            if (!Global.UIMgr.Forms.ContainsKey(name))
            {
                // Forms in BothOpenForm open alongside others; any other new form hides every
                // active registered form not in BothOpenForm. Example: opening GoodsForm while
                // PauseForm and MainForm are active hides PauseForm and leaves MainForm.
                bool isHide = true;
                for (int i = 0; i < Global.UIMgr.BothOpenForm.Length; i++)          //检测是否是特定的UI界面，如果是则不删除以前的UI界面
                {
                    if (name == Global.UIMgr.BothOpenForm[i])
                        isHide = false;
                }
                if (isHide)
                {
                    // Only SetActive is called inside the loop, and the Add comes after it, so the
                    // dictionary is not changed while its keys are enumerated.
                    foreach (string key in Global.UIMgr.Forms.Keys)//删除多余面板
                    {
                        bool isThis = false;
                        if (Global.UIMgr.Forms[key].activeSelf)
                        {
                            for (int i = 0; i < Global.UIMgr.BothOpenForm.Length; i++)
                            {
                                if (key == Global.UIMgr.BothOpenForm[i])
                                {
                                    isThis = true;
                                }
                            }
                            if(!isThis)
                            Global.UIMgr.Forms[key].SetActive(false);
                        }
                    }
                }
                Global.UIMgr.Forms.Add(name, form);
            }
            Global.ResourceMgr.FormName[id] = string.Empty;
        }
        if (callBack != null)
        {
            // The callback runs before the bundle is unloaded and receives the new instance.
            callBack(form);
        }
        LoadingObj.assetBundle.Unload(false);
        LoadingObj.Dispose();
        LoadingObj = null;
        Resources.UnloadUnusedAssets();
        UnityEngine.Object.Destroy(this.gameObject);
        // Runs even though Destroy was called above, because Destroy is deferred; the mask is
        // refreshed for non-GUI loads too.
        Global.UIMgr.AutoAddCameraMask();
    }

    void Update()
    {
        // Called every frame but returns at once unless a loading-form load was flagged.
        if (!IsLoading)return;
        //防止偶尔出现跳到100%
        if(loadingName == "GoodsForm")
        {
            // For GoodsForm this calls SetProgressBar(0.1f, 1) once, then clears IsLoading so it
            // is not repeated.
            if (mObject != null)
            {
                Global.SceneMgr.loadingForm.SetProgressBar(0.1f, 1);
                IsLoading = false;
            }
        }
     
    }

    /// <summary>
    /// 加载NPC模型
    /// </summary>
    /// <param name="npcTypeInfo">NPC类型信息</param>
    /// <param name="callBack">资源加载成功后回调</param>
    /// <returns></returns>
    public IEnumerator DownloadResource2(CStructs.NpcTypeDetailInfo npcTypeInfo, NpcDownLoadCallback callBack)
    {
        string npcName = "";
        switch(npcTypeInfo.npcType)
        { 
            case NpcBase.npcType.scout:
                npcName = "NPCModel";
                break;
            case NpcBase.npcType.normal:
                npcName = "NPC_Nor";
                break;
            case NpcBase.npcType.woman:
                npcName = "NPC_Woman";
                break;
            case NpcBase.npcType.dog:
                npcName = "NPC_Dog";
                break;
            case NpcBase.npcType.robot:
                npcName = "NPC_Robot";
                    break;
        }
        
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Same mapping as DownloadResourceNPC, but bundles sit under Prefabs/Model/; for
            // example NPC_Dog on iOS loads Raw/Prefabs/Model/NPC_Dog_IOS.unity3d.
            LoadingObj = new WWW("file:///" + Application.dataPath + "/StreamingAssets/Prefabs/Model/" + npcName + "_Android.unity3d");
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            LoadingObj = new WWW("jar:file:///" + Application.dataPath + "!/assets/Prefabs/Model/" + npcName + "_Android.unity3d");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadingObj = new WWW("file:///" + Application.dataPath + "/Raw/Prefabs/Model/" + npcName + "_IOS.unity3d");
        }
        else
        {
            Debug.LogError("平台判断错误");
        }
        yield return LoadingObj;
        if (LoadingObj == null || LoadingObj.error != null || LoadingObj.assetBundle == null)
        {
            Debug.LogError("载入错误:Prefabs/Model/" + npcName);
            // Unlike DownloadResourceNPC, a failed load here disposes the request and destroys the
            // loader object.
            if (LoadingObj != null) LoadingObj.Dispose();
            UnityEngine.Object.Destroy(this.gameObject);
            yield break;
        }
        GameObject obj = UnityEngine.Object.Instantiate(LoadingObj.assetBundle.mainAsset) as GameObject;
        obj.SetActive(true);
        if (callBack != null)
        {
            callBack(obj, npcTypeInfo);
        }
        LoadingObj.assetBundle.Unload(false);
        LoadingObj.Dispose();
        LoadingObj = null;
        Resources.UnloadUnusedAssets();
        UnityEngine.Object.Destroy(this.gameObject);
    }

   
}
