/*
 * Hides an in-scene hidden item once the saved data marks it as collected. The check runs once, in
 * Start.
 */
using UnityEngine;
// 用于处理主场景中 部分小朋友身上的彩蛋
// 部分小彩蛋的ID命名方式 地图-小彩蛋排序
//举例 小彩蛋序列为8
// 1-8，1-1-8，4-6-8，

public class ShowInScene : MonoBehaviour {

    public string id;
    int levelId;
    int goodsID;
	void Start () {
        // Level is the third-from-last character and item is the last one, so "1-8" and "1-1-8"
        // both give level 1, item 8.
        levelId = int.Parse(id.Substring(id.Length - 3 , 1));
        goodsID = int.Parse(id.Substring(id.Length - 1,1));
        if (Global.DataMgr.GetSavedData().LData[levelId - 1].HideItem[goodsID - 1] == 1)
        {

            this.gameObject.SetActive(false); ;
        } 
    }
}
