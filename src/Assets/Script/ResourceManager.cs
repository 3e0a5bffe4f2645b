/*
 * Loads prefabs and asset bundles and instantiates them, mostly through IELoadResource coroutines.
 * Each load gets a fresh GameObject, and the coroutines run on the MonoBehaviour from the main
 * camera's Main component, cached in mMono on first use. GUI loads are tracked by name in FormName
 * so the same form is not requested twice; non-GUI, NPC and test loads are not tracked.
 * LoadByResource instead loads synchronously from Resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager
{
    private MonoBehaviour mMono;
    public WWW LoadingObj;
    /// <summary>
    /// One slot per tracked GUI load; null or empty marks a free slot, and the slot index is passed
    /// to the loader.
    /// </summary>
    public string[] FormName = new string[ConstPreference.MAX_LOAD_RESOURCE_COUNT];

    public void LoadResource (bool isGUI,string path,string resourceName,DownLoadCallback callBack,bool isLoading=false)
    {
        if(isGUI)
        {
            for (int i = 0; i < ConstPreference.MAX_LOAD_RESOURCE_COUNT; i++)
            {
                // A name already held in a slot returns at once, so a repeated request for that
                // form starts no load and never calls its callback.
                if (FormName!=null&&FormName[i] == resourceName)
                {
                    return;
                }
            }
            // The first free slot is taken; when every slot is filled, the request is dropped
            // without a callback.
            for (int i = 0; i < ConstPreference.MAX_LOAD_RESOURCE_COUNT; i++)
            {
                if (FormName[i] == string.Empty ||FormName[i]==null)
                {
                    FormName[i] = resourceName;
                    GameObject obj = new GameObject();
                    obj.AddComponent<IELoadResource>();
                    IELoadResource res = obj.GetComponent<IELoadResource>();
                    if (mMono == null)
                    {
                        // Camera.main must carry a Main component the first time any load runs.
                        mMono = Camera.main.GetComponent<Main>().mono;
                    }
                    mMono.StartCoroutine(res.DownloadResource1(isGUI, i, path, resourceName, callBack,isLoading));
                    break;
                }
            }
        }
        else
        {
            GameObject obj = new GameObject();
            obj.AddComponent<IELoadResource>();
            IELoadResource res = obj.GetComponent<IELoadResource>();
            if (mMono == null)
            {
                mMono = Camera.main.GetComponent<Main>().mono;
            }
            // Non-GUI loads skip the slot table and always pass index 0.
            mMono.StartCoroutine(res.DownloadResource1(isGUI, 0, path, resourceName, callBack, isLoading));
        }
    }

    public GameObject LoadByResource (string path,string resourceName)
    {
        // path and resourceName are joined directly, so path needs its own trailing slash: "UI/"
        // and "Menu" give "UI/Menu".
        Object obj = Resources.Load(path+resourceName);
        GameObject re = Object.Instantiate(obj) as GameObject;
        re.SetActive(true);
        obj = null;
        // Unloading unused assets after instantiation lets the source asset go while the new
        // instance stays.
        Resources.UnloadUnusedAssets();
        return re;
    }

    public void LoadNpcResource(CStructs.NpcTypeDetailInfo npcTypeInfo, NpcDownLoadCallback callBack)
    {
        GameObject obj = new GameObject();
        obj.AddComponent<IELoadResource>();
        IELoadResource res = obj.GetComponent<IELoadResource>();
        if (mMono == null)
        {
            mMono = Camera.main.GetComponent<Main>().mono;
        }
        mMono.StartCoroutine(res.DownloadResource2(npcTypeInfo, callBack));
    }

    public void LoadResourceTest (string path,string name,DownLoadCallback callBack){
        if(mMono == null){
            mMono = Camera.main.GetComponent<Main>().mono;
        }
        mMono.StartCoroutine(DownloadResourceTest(path,name,callBack));
    }

    private IEnumerator DownloadResourceTest(string path,string name,DownLoadCallback callBack)
    {
        WWW LoadingObj = null;  //每次加载用自己的请求, 同时加载时不互相覆盖
        // Windows and Android read the file named with the _Android suffix and iOS the one with
        // _IOS; Android reads from inside the package through a jar URL.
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
        // On any other platform LoadingObj is still null here, so this waits one frame and the
        // check below logs the failure.
        yield return LoadingObj;
        // On any failure the callback is not called.
        if (LoadingObj == null || LoadingObj.error != null || LoadingObj.assetBundle == null)
        {
            Debug.LogError("载入错误:" + path + name);
            if (LoadingObj != null) LoadingObj.Dispose();
            yield break;
        }
        GameObject form = Object.Instantiate(LoadingObj.assetBundle.mainAsset) as GameObject;
        form.SetActive(true);
        if(callBack != null)
        {
            callBack(form);
        }
        // Unload(false) frees the bundle but keeps the instance just created, which the callback
        // has already received.
        LoadingObj.assetBundle.Unload(false);
        LoadingObj.Dispose();
        LoadingObj = null;
        Resources.UnloadUnusedAssets();
    }
}
