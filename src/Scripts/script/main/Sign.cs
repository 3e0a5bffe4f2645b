using UnityEngine;

public class Sign : MonoBehaviour
{
    public enum SignType
    {
        go = 1,
        back
    }

    public SignType type;

	// Use this for initialization
	void Start () 
    {
        // Registers this object with SceneMgr. If several signs of one type start, the last one
        // wins.
        if (type == SignType.go)
        {
            Global.SceneMgr.SignNextObj = this.gameObject;
        }
        else if (type == SignType.back)
        {
            Global.SceneMgr.SignReturnObj = this.gameObject;
        }
	}

    // Update is called once per frame
    void Update()
    {

    }
}
