using UnityEngine;

public class TV : MonoBehaviour {

	/// <summary>
	/// Positions are only stored here; nothing in this class reads them.
	/// </summary>
	public Vector2[] NpcPosition;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
