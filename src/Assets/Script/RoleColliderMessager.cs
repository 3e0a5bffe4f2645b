/*
 * Relays 2D trigger enter and exit events from this object's collider to the target RoleControl's
 * GameObject by message name, and drops them while target.isBoxState is true.
 */
using UnityEngine;

public class RoleColliderMessager : MonoBehaviour
{
    public RoleControl target;
    public Transform position;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(!target.isBoxState)
        {
            target.SendMessage("BodyOnTriggerEnter2D" ,other);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(!target.isBoxState)
        {
            target.SendMessage("BodyOnTriggerExit2D" ,other);
        }
    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
