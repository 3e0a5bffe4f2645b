using UnityEngine;

public class StealChest : MonoBehaviour {
    public StealStage ss;
	// Use this for initialization
	
	void Start () {
        // Records the start position, which StealStage.init restores when the chest is dropped.
        ss.chestPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDragEnd()
    {
        ss.SendMessage("init");
    }
}
