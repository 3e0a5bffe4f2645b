using UnityEngine;

public class FloorXY : MonoBehaviour
{
    /// <summary>
    /// x is the column j and y is the row i, as set by CreateFloor.
    /// </summary>
    public Vector2 XY;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update() { }
}
