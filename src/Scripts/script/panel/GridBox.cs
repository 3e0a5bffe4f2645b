/*
 * Toggles one slot of the tools panel. ClickOn handles the slot names "box", "money", "snail" and
 * "bone", which read ToolsInfo entries 0 to 3. It shows nouse when that count is zero and use
 * otherwise, then flips the yellow bar and the select flag. ChangeOthers then clears every
 * sibling, so at most one slot stays selected.
 */
using UnityEngine;

public class GridBox : MonoBehaviour {
    public GameObject use;
    public GameObject nouse;
    public bool select = false;
    void ClickOn()
    {
        if (gameObject.name == "box")
        {
            // A zero count only changes which marker shows; select still toggles, so an empty slot
            // can be selected.
            if (Global.CRole.ToolsInfo[0].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                use.SetActive(true);  
                nouse.SetActive(false);
            }
            // The bar is set from the old flag before the flag flips, keeping the two in step:
            // select false turns the bar on and makes select true.
            transform.FindChild("yellowbar").gameObject.SetActive(!select);
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "money")
        {
            if (Global.CRole.ToolsInfo[1].toolsCount == 0)
            {
            use.SetActive(false);
            nouse.SetActive(true);
            }
            else
            {
                nouse.SetActive(false);
                use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select);
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "snail")
        {
            if (Global.CRole.ToolsInfo[2].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                nouse.SetActive(false);
                use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select);
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "bone")
        {
            if (Global.CRole.ToolsInfo[3].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
            nouse.SetActive(false);
            use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select);
            select = !select;
            ChangeOthers();
        }
    }
    void ChangeOthers()
    {
        Transform garent = transform.parent;
        // Every sibling needs a yellowbar child and a GridBox. Siblings are skipped by name, so
        // one with the same name as this slot is left as it is.
        foreach (Transform child in garent)
        {
            if (child.name != transform.name)
            {
                child.FindChild("yellowbar").gameObject.SetActive(false);
                child.gameObject.GetComponent<GridBox>().select = false;
            }
        }
    }
}
