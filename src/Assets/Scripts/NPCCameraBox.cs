using UnityEngine;

public class NPCCameraBox : MonoBehaviour {
	
    /// <summary>
    /// 触发目标
    /// </summary>
	public GameObject target;
	// Use this for initialization
	void Start () {
		// Moved 20 back in local z once at start; the offset is not reapplied later.
		gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(0.0f,0.0f,-20.0f);
	}
	
	// Update is called once per frame
	void Update () {
	  
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Role"))
        {
            // The target must handle CameraOnTriggerEnter2D, as NpcCamera does; only "Role"
            // colliders are forwarded.
            target.SendMessage("CameraOnTriggerEnter2D", other);
        }
    }
}
