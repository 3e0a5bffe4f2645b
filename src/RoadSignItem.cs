/*
 * Makes a sprite flash by stepping its alpha down to 0 and back up every 0.06 s until RemoveFlash
 * cancels the repeat.
 */
using UnityEngine;

public class RoadSignItem : MonoBehaviour
{
    SpriteRenderer sprite;
    int c;
    bool isAdd = true;

	// Use this for initialization
	void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    public void Init()
    {
        sprite = GetComponent<SpriteRenderer>();
        c = 0;
        isAdd = true;
        // Starts with no delay. Each call adds another repeating schedule.
        InvokeRepeating("Flash", 0, 0.06f);
    }

    void Flash()
    {
        if (isAdd)
        {
            c++;
        }
        else
        {
            c--;
        }
        Color color = sprite.color;
        // The first tick makes c 1, so alpha is 0.9. It falls to 0 at c 10, then climbs to 1.0 at
        // c 0. A full cycle is 20 ticks, or 1.2 s.
        color.a = 0.1f * (10 - c);
        sprite.color = color;

        if (c == 10)
        {
            isAdd = false;
        }

        if (c == 0)
        {
            isAdd = true;
        }
    }

    public void RemoveFlash()
    {
        CancelInvoke("Flash");
    }
}
