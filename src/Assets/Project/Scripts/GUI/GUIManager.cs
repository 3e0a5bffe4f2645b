/*
 * Keeps a name-to-GameObject table of UI forms, opens and hides them, and keeps a full-screen
 * collider mask in front of the main camera in step with them. OpenPanelView reuses a cached form
 * or hands the load to Global.ResourceMgr, and each show or hide then calls AutoAddCameraMask,
 * which turns the mask on only while OptionForm or PauseForm is registered and active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// UI界面管理类
/// </summary>
public class GUIManager
{
    public Dictionary<string, GameObject> Forms = new Dictionary<string, GameObject>();            //所有UI界面
    private GameObject m_CameraMask;                                                                //相机遮罩
    private bool IsContinue;
    //打开这些UI界面时不会隐藏其他已打开的界面
    public string [] BothOpenForm = { "EasyTouchForm","MainForm", "LoadingForm","HelpForm","OptionForm","TipsForm" , "LoadingForm" , "AboutForm"};
    /// <summary>
	/// 加载窗体
	/// </summary>
	/// <param name="viewName">窗体名称</param>
	/// <param name="callBack">加载成功所需回调函数</param>
    /// <param name="isLoading">是否是加载界面</param>
	public void OpenPanelView(string viewName, DownLoadCallback callBack=null, bool isLoading = false)
    {
        // A form not yet in Forms is handed to the resource manager with the callback and loading
        // flag; the block below then shows it only if Forms holds the name by the time
        // LoadResource returns.
        if (!Forms.ContainsKey(viewName))                //如果是第一次加载这个界面
        {
            Global.ResourceMgr.LoadResource(true, "Prefabs/GUI/", viewName, callBack , isLoading);
        }
        if (Forms.ContainsKey(viewName))                 //如果窗体在加载列表中
        {
            // A cached form is simply shown again, and the callback gets null instead of a new
            // instance.
            Forms[viewName].SetActive(true);
            if(callBack != null)
                callBack(null);
            AutoAddCameraMask();
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="viewName">指定的界面名称</param>
    public void ClosePanelView(string viewName,bool isDestroy = false)
    {
        if (Forms.ContainsKey(viewName))                //如果在列表中存在该窗体
        {
            //关闭时需要删除操作
            if (isDestroy)                              //删除面板
            {
                UnityEngine.Object.Destroy(Global.UIMgr.Forms[viewName]);
                Global.UIMgr.Forms.Remove(viewName);
            }
            else                                        //隐藏面板
            {
                Forms[viewName].SetActive(false);
                AutoAddCameraMask();
            }
        }
    }
    /// <summary>
    /// 添加相机遮罩
    /// </summary>
    public void AutoAddCameraMask()
    {
        if (m_CameraMask == null)
        {
            m_CameraMask = new GameObject("CameraMask");
            BoxCollider temp = m_CameraMask.AddComponent<BoxCollider>();
            temp.size = new Vector3(1000, 1000, 0);
            m_CameraMask.transform.parent = null;
        }
        // The mask is moved to 0.1 units along world z from the camera on every call, not only
        // when it is created.
        m_CameraMask.transform.position = Camera.main.transform.position + new Vector3(0, 0, 0.1f);
        m_CameraMask.SetActive(HaveOpenform());
    }
    /// <summary>
    /// 检测是否存在打开界面
    /// </summary>
    private bool HaveOpenform()
    {
        if (Forms.ContainsKey("OptionForm") && Forms["OptionForm"].activeSelf)
            return true;
        if (Forms.ContainsKey("PauseForm") && Forms["PauseForm"].activeSelf)
            return true;
        return false;

    }
}
