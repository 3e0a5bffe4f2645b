/*
 * One slot of the main-form tool bar, whose label text holds the item count. Releasing a press
 * sends handle to MainFormGoods. Fixed slots only change the label, while other slots also add or
 * remove one item in Global.DataMgr.IM and save.
 */
using UnityEngine;

public class MainFormGrid : MonoBehaviour
{
    public MainFormGoods mfg;
    public GoodsType goodtype;
    public UISprite icon;
    public UILabel label;
    public bool fix;

    /// <summary>
    /// A pressed slot grows to 1.2 scale and draws above the others at panel depth 3.
    /// </summary>
    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            transform.localScale = new Vector3(1.2f, 1.2f, 0);
            GetComponentInChildren<UIPanel>().depth = 3;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 0);
            GetComponentInChildren<UIPanel>().depth = 2;
            mfg.SendMessage("handle", this);
        }
    }

    /// <summary>
    /// label.text must parse as an integer. The label always drops by one, but the inventory item
    /// is deleted only when CanDelItme allows it.
    /// </summary>
    public void Reduce()
    {
        if (fix)
        {
            label.text = (int.Parse(label.text) - 1).ToString() + string.Empty;
        }
        else
        {
            label.text = (int.Parse(label.text) - 1).ToString() + string.Empty;
            #region 用过了减一个
            if (Global.DataMgr.IM.CanDelItme(1, (int)goodtype))
            {
                Global.DataMgr.IM.DelItme(1, (int)goodtype);
            }
            Global.CRole.SaveItem();
            #endregion
        }
    }

    public void FixIncrease()
    {
        label.text = (int.Parse(label.text) + 1).ToString() + string.Empty;
    }

    public void NoFixIncrease()
    {
        #region 这里加一个背包里的物品
        Global.DataMgr.IM.AddItme(1, (int)goodtype);
        #endregion

        label.text = (int.Parse(label.text) + 1).ToString() + string.Empty;
        Global.CRole.SaveItem();
    }
}
