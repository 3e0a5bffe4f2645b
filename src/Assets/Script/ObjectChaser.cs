/*
 * Moves this object in 2D toward aimObj in three phases. After begin() it waits startTime seconds,
 * then steps speed units per physics step straight at the target, and once within therhold it
 * snaps onto the target, waits endTime seconds, deactivates itself and calls onFinish. Both waits
 * share startAndEndCountTimer, which begin() and arrival reset.
 */
using UnityEngine;

public class ObjectChaser : MonoBehaviour
{
    public GameObject aimObj;
    public float speed;
    public OnFinish onFinish;
    public string message;
    public float startTime;
    public float endTime;
    bool startFlag;
    bool endFlag;
    float startAndEndCountTimer = 0;
    public float therhold = 1f;

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (aimObj == null)
            return;
        if (startFlag)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so both waits count physics
            // time.
            if (startAndEndCountTimer >= startTime)
            {
                startFlag = false;
                return;
            }
            else
                startAndEndCountTimer += Time.deltaTime;
            return;
        }
        if (endFlag)
        {
            if (startAndEndCountTimer >= endTime)
            {
                endFlag = false;
                disapear();
                if (onFinish != null)
                    onFinish();
                return;
            }
            else
                startAndEndCountTimer += Time.deltaTime;
            return;
        }
        // Each step is a fixed distance per call, not scaled by time. With speed 0.5, therhold 1
        // and a distance of 3, the object passes 2.5, 2, 1.5, 1 and 0.5. The check below fires at
        // 0.5, because it tests the position before this step.
        Vector2 aim = new Vector2(aimObj.transform.position.x, aimObj.transform.position.y);
        Vector2 curDir = aim - new Vector2(this.transform.position.x, this.transform.position.y);
        curDir.Normalize();
        Vector2 next = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y) + curDir * speed;
        Vector2 nextDir = aim - next;
        if (Vector2.Distance(this.transform.position, aimObj.transform.position) < therhold)
        {
            next = aim;
            endFlag = true;
            startAndEndCountTimer = 0;
        }
        // z is forced to 0 on every move.
        gameObject.transform.position = new Vector3(next.x, next.y, 0);
    }

    public void begin()
    {
        startAndEndCountTimer = 0;
        startFlag = true;
    }

    private void disapear()
    {
        gameObject.SetActive(false);
        return;
    }

    public delegate void OnFinish();
}
