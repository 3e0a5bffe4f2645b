/*
 * While an "Enemy" collider stays inside this area, casts rays toward it and forwards
 * NpcOnTriggerEnter2D to target only when the view is unblocked and the NPC qualifies. Exit events
 * from enemies are forwarded without checks.
 */
using UnityEngine;

public class RespomseAera : MonoBehaviour {
	/// <summary>
	/// 触发目标
	/// </summary>
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void aaOnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Enemy")) {
		}
	}
    void OnTriggerStay2D(Collider2D other)  
    {
        if (other.CompareTag("Enemy"))
        {
			if(other.GetComponent<NPCControl>().isSeeTvExit) return;
            if(other.gameObject.activeSelf != true) return;
            // Rays start at this object and aim at a point 0.13 below the enemy, reaching 3 units.
            // The hits are scanned in the order returned: an Untagged hit met before any Enemy hit
            // blocks the message, and an Enemy hit ends the scan.
            RaycastHit2D[] hit = Physics2D.RaycastAll(
                 new Vector2(this.transform.position.x, this.transform.position.y),
                 new Vector2(other.transform.position.x - this.transform.position.x,other.transform.position.y -0.13f - this.transform.position.y),3f);
               if (hit != null)
               {
                   foreach (RaycastHit2D h in hit)
                   {
                       if (h.transform.tag == "Untagged")
                       {
                           return;
                       }else if(h.transform.tag == "Enemy") {
						break;
					}
                   }
               }
               
			   NPCControl control = other.GetComponent<NPCControl>();
			   NPCRunUp runUp = other.GetComponent<NPCRunUp>();
			   if(control == null) return;
			   // An NPC qualifies when its real model is active, or when it is running up with a
			   // nonzero shakeTime. This check runs on every stay callback, so target can receive
			   // the message many times.
			   if(control.modelIsReally || (control.m_isRunningUp && runUp.shakeTime != 0) ) {
				    target.SendMessage("NpcOnTriggerEnter2D", other);
			   }
			  
        }
    }

	void OnTriggerExit2D(Collider2D other) {
		if(other.CompareTag("Enemy")) {
			target.SendMessage("NpcOnTriggerExit2D", other);
		}
	}
}
