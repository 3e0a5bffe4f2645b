using UnityEngine;

public class TVPress : MonoBehaviour {

	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// OnMouseDown needs a collider on this object; the target must handle OnPressAlready.
	/// </summary>
	void OnMouseDown() {
		target.SendMessage("OnPressAlready");
	}
}
