using UnityEngine;

public class ClickDoor : MonoBehaviour {
    public GameObject target;
    private AniDoor m_AniDoor = null;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	public void OnMouseDown() 
	{
		OpenDoor();
	}
	
	public void OpenDoor()
	{
		// The AniDoor on target is fetched once and cached. target must be assigned.
		if (m_AniDoor == null)
        {
			m_AniDoor = target.GetComponent<AniDoor>();
        }
        if (m_AniDoor != null)
            m_AniDoor.OpenDoor();
	}
}
