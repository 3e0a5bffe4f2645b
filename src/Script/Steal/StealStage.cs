/*
 * Snaps the chest back to the start position that StealChest stores in Start. It does this when
 * the chest enters this stage's trigger or when StealChest sends init after a drag.
 */
using UnityEngine;

public class StealStage : MonoBehaviour {
    public GameObject chest;
    public Vector3 chestPosition;
	
	// Update is called once per frame
	void Update () {
	
	}
    void init()
    {
        chest.transform.localPosition = chestPosition;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "chest")
        {

            init();

        }

    }
}
