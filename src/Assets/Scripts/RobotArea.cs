using UnityEngine;

/// <summary>
/// A Role entry is ignored until a Role exit has happened, including the very first entry. Each
/// exit re-arms exactly one entry message.
/// </summary>
public class RobotArea : MonoBehaviour {
    /// <summary>
    /// 触发目标
    /// </summary>
    public NPCRunUp target;
    /// <summary>
    /// 是否进入
    /// </summary>
    private bool isEnter = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Role"))  
        {
            if (!isEnter ) 
            {
                return;
            }
            this.isEnter = false;
            target.SendMessage("RobotOnTriggerEnter");
        }
    }
    void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("Role") )
        {
            this.isEnter = true;
            target.SendMessage("RobotOnTriggerExit");
        }
    }
}
