using UnityEngine;

public class EnterDoor : MonoBehaviour
{
    public GameObject target;
    private AniDoor m_AniDoor = null;//初始化open door脚本，进行传送

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Only "roleWall" triggers this. Telport ignores doors that are not OPENING, so touching a
    /// closed door does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall"))
            return;
        if (m_AniDoor == null)
            m_AniDoor = target.GetComponent<AniDoor>();
        if (m_AniDoor != null)
            m_AniDoor.Telport();
    }
}
