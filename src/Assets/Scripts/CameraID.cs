using UnityEngine;

/// <summary>
/// Settings read once by NpcCamera in Start; a zero ShakeAngle or ShakeSpeed disables the shake.
/// </summary>
public class CameraID : MonoBehaviour {
    public byte NpcCameraId;
    public float ShakeAngle;
    public float ShakeSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
