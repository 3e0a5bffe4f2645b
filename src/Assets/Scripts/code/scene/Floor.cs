/*
 * Marks a ground tile as a target for a thrown item. useTools arms it with the tool type, the
 * bought flag and the list of floors. A click delivered as FloorOnMouseDown then calls
 * RoleMgr.ThrowLater and SceneMgr.castItem at the tile's position.
 */
using UnityEngine;

using System.Collections.Generic;

public class Floor : MonoBehaviour
{
    public bool useMoney;
    public List<Floor> floor;
    private ThrowTools throwToolsType = ThrowTools.useMoney;
    private bool IsBought;
    public SceneDraw sd;
	// Use this for initialization
	void Start ()
    {

	}

    // Update is called once per frame
    void Update() { }

    /// <summary>
    /// 使用道具的触发
    /// </summary>
    public void useTools(List<Floor> f, ThrowTools tt, bool isBought)
    {
        floor = new List<Floor>();
        this.useMoney = true;

        this.floor = f;
        this.throwToolsType = tt;
        this.IsBought = isBought;     
    }

    /// <summary>
    /// 鼠标点击地面
    /// </summary>
    public void FloorOnMouseDown(Vector3 position)
    {
        if (this.useMoney)
        {
            Global.RoleMgr.ThrowLater();
            Global.SceneMgr.castItem(position, this.throwToolsType, this.IsBought);
            // Clears useMoney on every entry in the list, so one click casts only once.
            for (int i = floor.Count, j = 0; j < i; j++)//除自己之外的其他所有地面
            {
                floor[j].useMoney = false;
            }        
        }
    }
}
