/*
 * On mouse down, sends this tile's position to target's FloorOnMouseDown, but only when the main
 * camera's Main component reports isPC.
 */
using UnityEngine;

public class FloorMessager : MonoBehaviour
{
    public GameObject target;
    public bool isPC;

	void Start ()
    {
        isPC = Camera.main.GetComponent<Main>().isPC;
	}

    void Update() { }

    /// <summary>
    /// 点击地面消息
    /// </summary>
    private void OnMouseDown()
    {
        if (isPC)
        {
            target.SendMessage("FloorOnMouseDown", this.transform.position);
        }
    }
}
