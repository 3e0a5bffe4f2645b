/*
 * Uses or gives back the tool picked in the panel's grid. OnUseTools takes one of the selected
 * tool and starts its use through RoleMgr. OnDrop cancels a pending use and refunds thrown tools.
 * Both refresh the counts with ChangeGoodsNum and close through OnReturn. OnUse blocks a second
 * use until a drop, and BoxOnUse marks the box case. BeUsed clears both flags, unpauses and
 * deselects every slot.
 */
using UnityEngine;

public class ToolsForm : MonoBehaviour {
    /// <summary>
    /// 临时变量1
    /// </summary>
    private bool OnUse = false;
    private bool BoxOnUse = false;
    public GameObject use;
    public GameObject nouse;
    public GameObject drop;
    public GameObject boxBtn;
    public GameObject moneyBtn;
	// Use this for initialization
    public void Init()
    {
        ChangeGoodsNum();

    }
    public void BeUsed()
    {
        BoxOnUse = false;
        OnUse = false;
        Pause.isPause = false;
        Transform gr = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in gr)
        {
            if (child.GetComponent<GridBox>().select)
            {
                child.FindChild("yellowbar").gameObject.SetActive(false);
                child.GetComponent<GridBox>().select = false;
            }

        }
    }
    void OnReturn()
    {
        Global.ToolsFormMgr.CloseForm();
        // Money, needle and bone pause the game and leave OnUse true, so the pause stays for
        // aiming. With nothing in use, or after a box use, the game resumes.
        if ((OnUse == false) || (BoxOnUse))
        {
            Pause.isPause = false;
        }
    }
    void ChangeGoodsNum()
    {
        Transform gr = transform.FindChild("Scroll View").FindChild("UIGrid");
        // Each count becomes a sprite name, so 3 selects sprite "3". A count needs a sprite of the
        // same name.
        gr.FindChild("box").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[0].toolsCount+ string.Empty;
        gr.FindChild("money").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[1].toolsCount + string.Empty;
        gr.FindChild("snail").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[2].toolsCount + string.Empty;
        gr.FindChild("bone").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[3].toolsCount + string.Empty;
    }
    void OnUseTools()
    {
        Transform gr = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in gr)
        {

            // Once one use has set OnUse, any further selected slot in the loop is skipped.
            if (child.gameObject.GetComponent<GridBox>().select && (OnUse == false))
            {
                //use and give uppause
                switch (child.name)
                {
                    case "box": Global.RoleMgr.UseToolsByBox(false, false, false); Global.CRole.ToolsInfo[0].toolsCount--; Pause.isPause = false; OnUse = true; BoxOnUse = true; break;
                    case "money": Pause.isPause = true; Global.RoleMgr.UseToolsByKind(ThrowTools.useMoney, false); Global.CRole.ToolsInfo[1].toolsCount--; OnUse = true; break;
                    case "snail": Pause.isPause = true; Global.RoleMgr.UseToolsByKind(ThrowTools.useNeedle, false); Global.CRole.ToolsInfo[2].toolsCount--; OnUse = true; break;
                    case "bone": Pause.isPause = true; Global.RoleMgr.UseToolsByKind(ThrowTools.useBone, false); Global.CRole.ToolsInfo[3].toolsCount--; OnUse = true; break;
                    default: break;
                }
            }

        }
        ChangeGoodsNum();
        OnReturn();
    }
    void OnDrop()
    {
        Transform gr = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in gr)
        {


            if (child.gameObject.GetComponent<GridBox>().select && (OnUse == true))
            {

                switch (child.name)
                {
                    case "box":
                        // The box case only tells UseToolsByBox to give up and adds no count back
                        // here. The other three each return the one taken.
                        Global.RoleMgr.UseToolsByBox(false, true, false); OnUse = false; BoxOnUse = false; break;
                    case "money": Global.RoleMgr.GiveUpUsingTools(); Global.CRole.ToolsInfo[1].toolsCount++; OnUse = false; break;
                    case "snail": Global.RoleMgr.GiveUpUsingTools(); Global.CRole.ToolsInfo[2].toolsCount++; OnUse = false; break;
                    case "bone": Global.RoleMgr.GiveUpUsingTools(); Global.CRole.ToolsInfo[3].toolsCount++; OnUse = false; break;
                    default: break;

                }
            }

        }
        ChangeGoodsNum();
        OnReturn();
    }
}
