/*
 * Hands role contact to the AniDoor on target. When a "roleWall" collider enters, ClickDoor
 * enables clicks and passes the target's MapEnterance; on exit both are cleared. Both components
 * are looked up lazily and cached.
 */
using UnityEngine;

public class TouchDoor : MonoBehaviour {

    public GameObject target;
    private AniDoor m_AniDoor = null;
    private MapEnterance ME = null;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "roleWall")
            return;
        ClickDoor();
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag != "roleWall")
            return;
        if (m_AniDoor == null)
            m_AniDoor = target.GetComponent<AniDoor>();
        // Clearing the entrance as well makes a later OpenDoor ignore clicks until the role enters
        // again.
        if (m_AniDoor != null)
            m_AniDoor.SetClick(false, null);
    }

    public void ClickDoor()
    {
        if (m_AniDoor == null)
            m_AniDoor = target.GetComponent<AniDoor>();
        // If target has no MapEnterance, ME stays null and AniDoor answers clicks with the "need
        // key" tip.
        if (ME == null)
            ME = target.GetComponent<MapEnterance>();
        if (m_AniDoor != null)
            m_AniDoor.SetClick(true, ME);
    }
}
