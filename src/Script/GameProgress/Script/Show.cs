/*
 * Tints this object's UISprite from saved progress: white when the item named by id has been
 * collected, dark grey (60,60,60) when it has not. ShowForm calls Init on every Show under it, so
 * id must already be set by then.
 */
using UnityEngine;

public class Show : MonoBehaviour {
    public string id;
    int levelId;
    int goodsID;

	public void Init () {
        // The level number is the part before the separator and the item is the last character.
        // For example, "3-2" gives level 3 and item 2, and "12-0" gives level 12 and item 0.
        if (id.Length == 3)
        {
            levelId = int.Parse(id.Substring(0, 1));
            goodsID = int.Parse(id.Substring(2, 1));
        }
        else if(id.Length == 4)
        {
            levelId = int.Parse(id.Substring(0, 2));
            goodsID = int.Parse(id.Substring(3, 1));
        }

        // Item 0 stands for the level's BaoWu flag, while items from 1 up index HideItem. Both use
        // LData[levelId - 1], so level 1 reads LData[0].
        if (goodsID == 0)
        {
            if (Global.DataMgr.GetSavedData().LData[levelId-1].BaoWu == 1)
            {
                UISprite sprite = this.transform.GetComponent<UISprite>();
                sprite.color = new Color32(255, 255, 255, 255);
            }
            else
            {
                UISprite sprite = this.transform.GetComponent<UISprite>();
                sprite.color = new Color32(60, 60, 60, 255);
            }
        }
        else if (Global.DataMgr.GetSavedData().LData[levelId -1].HideItem[goodsID-1] == 1)
        {

            UISprite sprite = this.transform.GetComponent<UISprite>();
            sprite.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            UISprite sprite = this.transform.GetComponent<UISprite>();
            sprite.color = new Color32(60, 60, 60, 255);
        }
	}
}
