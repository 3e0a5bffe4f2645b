/*
 * Shop entries and their panel. Each Good holds a type, a fixed unit cost and a count shown in
 * labels. Goods sums count times cost over its Good children and shows the description for a
 * selected type, which arrives through a SendMessage named SelectGood.
 */
using UnityEngine;

public class Good : MonoBehaviour
{
    public GoodsType goodType;
    public int num;
    public int cost;
    public UILabel numLabel;
    public UILabel costLabel;
    public GameObject obj;
    private void OnSelect()
    {
        // SendMessage calls SelectGood by name on every component of obj, such as
        // Goods.SelectGood, so the method name must match.
        obj.SendMessage("SelectGood",goodType);
        
    }

    public void Init()
    {
        // Types without a case keep the cost they already had.
        switch (goodType)
        {
            case GoodsType.box:
                cost = 148;
                break;
            case GoodsType.money:
                cost = 208;
                break;
            case GoodsType.bone:
                cost = 66;
                break;
            case GoodsType.snail:
                cost = 88;
                break;
            case GoodsType.flower:
                cost = 308;
                break;
            case GoodsType.needle:
                cost = 268;
                break;
            case GoodsType.makeup:
                cost = 108;
                break;
            case GoodsType.medicine:
                cost = 588;
                break;
        }
        costLabel.text = cost + string.Empty;
        // The count resets to zero on every Init.
        num = 0;
        ChangeNumOnLabel();
    }

    public void AddNum()
    {
        num++;

        ChangeNumOnLabel();
    }
    private void MinNum()
    {
        num--;
        // Clamped at zero: a count of 0 becomes -1 and is set back to 0.
        if (num < 0)
        {
            num = 0;
        }
        ChangeNumOnLabel();
    }

    private void ChangeNumOnLabel()
    {
        numLabel.text = num + string.Empty;
    }

}

public class Goods : MonoBehaviour
{
    string infoText;
    public UILabel infoLabel;

    public UILabel costLabel;

    public int totalCost;
    /// <summary>
    /// Good.AddNum and MinNum do not call this, so the total updates only when this is called.
    /// </summary>
    public void ChangeCost()
    {
        totalCost = 0;
        // Includes a Good on this object itself and on active children only.
        Good[] gos = this.GetComponentsInChildren<Good>();
        foreach (var go in gos)
        {
            // For example, two boxes at 148 and one bone at 66 give 2*148 + 1*66 = 362.
            totalCost = totalCost + go.num * go.cost;
        }
        costLabel.text = totalCost + string.Empty;
    }

    public void SelectGood(GoodsType goodType)
    {
       

        // A type without a case leaves the previous description in infoText.
        switch (goodType)
        {
            case GoodsType.box:
                infoText = "我跑我跑看不到我,\n远离狗狗才安全!";
                break;
            case GoodsType.money:
                infoText = "偷着乐5秒,\n同时看到会吵架10秒噢!";
                break;
            case GoodsType.bone:
                infoText = "狗狗的最爱,\n\t幸福5秒,\n同时看到会吵架10秒噢!";
                break;
            case GoodsType.snail:
                infoText = "投放小陷阱,\n你会很疼的,\n事儿不大,\n5秒就会过去!";
                break;
            case GoodsType.flower:
                infoText = "小蜜蜂嗡嗡咬你哦";
                break;
            case GoodsType.needle:
                infoText = "你会有10秒萌萌的";
                break;
            case GoodsType.makeup:
                infoText = "我是花儿谁都不会发现我";
                break;
            case GoodsType.medicine:
                infoText = "无敌了";
                break;
        }
        infoLabel.text = infoText;

    }

    
}
