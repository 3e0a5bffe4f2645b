using UnityEngine;

public class TVOpen : MonoBehaviour {

	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only "Role" colliders are forwarded, with no argument, on enter and on exit.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)	{
		if(other.CompareTag("Role")) {
			target.SendMessage("TVOnTriggerEnter2D");
		}
	}
	void OnTriggerExit2D(Collider2D other) {
		if(other.CompareTag("Role")) {
			target.SendMessage("TVOnTriggerExit2D");
		}
	}
}
