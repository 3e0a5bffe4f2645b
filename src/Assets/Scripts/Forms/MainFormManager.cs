/*
 * Wraps the MainForm panel: it opens the panel and forwards calls to its MainForm script. OpenForm
 * stores its arguments because the panel is opened through a callback. MainFormCallBack then finds
 * the MainForm, applies the stored goods and guide steps, and calls Init. SetTime, CloseBagIcon,
 * RemoveToolBox and GiveASignForPlayer check mainform for null; the other forwarding methods need
 * the form to be open already.
 */
using UnityEngine;

public class MainFormManager
{
    public MainForm mainform;

    GameObject GuideObj;
    bool IsGuide;
    bool IsNewScene;

    public void OpenForm(bool isNewScene = false, GameObject GoodsObj = null, bool isGuide = false)
    {
        // Kept in fields for MainFormCallBack, which reads them when OpenPanelView invokes it.
        GuideObj = GoodsObj;
        IsGuide = isGuide;
        IsNewScene = isNewScene;

        DownLoadCallback callback = new DownLoadCallback(MainFormCallBack);
        Global.UIMgr.OpenPanelView("MainForm", callback, false);
    }

    void MainFormCallBack(GameObject obj)
    {
        // If the panel is missing from Forms, mainform keeps its previous value.
        if (Global.UIMgr.Forms.ContainsKey("MainForm"))
        {
            mainform = Global.UIMgr.Forms["MainForm"].gameObject.GetComponent<MainForm>();
        }
        if (mainform == null)
        {
            return;
        }
        // The goods are copied onto the main form before the goods form closes. The guide path
        // then switches off that form's collider and starts IntroduceBox.
        if (GuideObj != null)
        {
            ChangeGoods(GuideObj);
            Global.GoodsFormMgr.CloseForm();
            if (IsGuide)
            {
                Global.GoodsFormMgr.goodForm.formCollider.enabled = false;
                Global.MainFormMgr.mainform.IntroduceBox();
                Global.GoodsFormMgr.goodForm.isGuideBox = false;
            }
        }
        mainform.Init(IsNewScene);
    }

    public void SetTime()
    {
        if (mainform == null)
        {
            return;
        }
        mainform.time.SetTime();
    }

    public void ChangeGoods(GameObject obj)
    {
        mainform.ChangeGoods(obj);
    }
    public void BeUsed()
    {
        mainform.BeUsed();
    }

    public void BoxBeUsed()
    {
        mainform.BoxBeUsed();
    }

    public void MakeUpBeUsed()
    {
        mainform.MakeUpBeUsed();
    }

    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("MainForm", false);
    }

    public void ChangeSteal()
    {
        mainform.ChangeSteal();
    }

    public void CloseBagIcon()
    {
        if (mainform != null)
        {
            mainform.CloseBagIcon();
        }
    }

    public void OpenBagIcon()
    {
        mainform.OpenBagIcon();
    }
    public void ChangBag()
    {
        mainform.ChangBag();
    }
    public void ShowPickUp(GameObject obj)
    {
        mainform.ShowPickUp(obj);
    }
    public void HidePickUp()
    {
        mainform.HidePickUp();
    }
    public void ReSet()
    {
        HidePickUp();
        ChangBag();
    }
    public void OpenBag()
    {
        mainform.OpenBag();
    }
    /// <summary>
    /// With the default arguments the tool bar is hidden and pause and option are shown.
    /// </summary>
    public void RemoveToolBox(bool isAppear = false, bool AllIsAppear = true)
    {
        if (mainform != null)
        {
            mainform.tool.SetActive(isAppear);
            mainform.pause.SetActive(AllIsAppear);
            mainform.option.SetActive(AllIsAppear);
        }
    }

    /// <summary>
    /// 给玩家指点方向
    /// </summary>
    /// <param name="position"></param>
    public void GiveASignForPlayer(Vector3 position)
    {
        if (mainform != null)
        {
            mainform.GiveASignForPlayer(position);
        }
    }
}
