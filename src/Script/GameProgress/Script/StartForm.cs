/*
 * Button handlers for the title menu. Each plays the btn sound. Start, shop and collection close
 * this form before opening theirs. Help, about and options open on top of it.
 */
using UnityEngine;

/// <summary>
/// 开始界面(标题菜单)
/// </summary>
public class StartForm : MonoBehaviour
{
    public void Init()
    {
    }

    //闯关前的商店,关闭商店后回到关卡
    public void OpenShop()
    {
        // Passing true opens the shop in its pre-level mode.
        Global.ShopFormMgr.OpenForm(true);
    }

    //开始游戏,打开地图界面
    void OnStart()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.StartFormMgr.CloseForm();
        Global.LevelFormMgr.OpenForm();
    }

    //商店
    void OnShop()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.StartFormMgr.CloseForm();
        Global.ShopFormMgr.OpenForm();
    }

    //帮助
    void OnHelp()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.HelpFormMgr.OpenForm();
    }

    //关于
    void OnAbout()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.AboutFormMgr.OpenForm();
    }

    //收藏
    void OnShow()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.StartFormMgr.CloseForm();
        Global.ShowFormMgr.OpenForm();
    }

    //设置
    void OnOption()
    {
        Global.audioMgr.PlayAudio("btn", true);
        // isBlack is set before OpenForm, so it is in place when the options form opens.
        Global.OptionFormMgr.isBlack = true;
        Global.OptionFormMgr.OpenForm();
    }
}
