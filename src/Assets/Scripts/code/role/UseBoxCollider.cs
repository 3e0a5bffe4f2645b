/*
 * Forwards 2D trigger enter and exit events with colliders tagged View to the target RoleControl
 * through SendMessage, but only while target.isBoxState is true.
 */
using UnityEngine;

public class UseBoxCollider : MonoBehaviour {
	
    public RoleControl target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{		
		if(other.CompareTag("View") && target.isBoxState)
		{
			target.SendMessage("BoxOnTriggerEnter2D", other);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.CompareTag("View") && target.isBoxState)
		{
			target.SendMessage("BoxOnTriggerExit2D", other);
		}
	}
}
