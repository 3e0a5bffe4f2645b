/*
 * Sets the opacity of a level's goods from a flag array. level.Change reads the last digit of each
 * goods child's id as a 1-based index into num. A flag of 1 makes that child's sprites opaque, and
 * 0 makes them translucent.
 */
using UnityEngine;

public class level : MonoBehaviour
{
    public void Change(int[] num)
    {
        goods[] gos = this.transform.GetComponentsInChildren<goods>();
        for (int i = 0; i < gos.Length; i++)
        {
            // The last character is parsed as a digit, so id "g3" reads num[2]. A non-digit throws
            // FormatException, and digits other than 1 to 4 match no case.
            int threeNum = int.Parse((gos[i].id.Substring((gos[i].id.Length - 1), 1)));

            switch (threeNum)
            {
                case (1):
                    // Values other than 0 or 1 leave the sprites as they are. num needs at least
                    // as many entries as the highest digit used.
                    if (num[0] == 1)
                    {
                        gos[i].Change();
                    }
                    else if (num[0] == 0)
                    {
                        gos[i].ChangeBack();
                    }
                    break;
                case (2):
                    if (num[1] == 1)
                    {
                        gos[i].Change();
                    }
                    else if (num[1] == 0)
                    {
                        gos[i].ChangeBack();
                    }
                    break;
                case (3):
                    if (num[2] == 1)
                    {
                        gos[i].Change();
                    }
                    else if (num[2] == 0)
                    {
                        gos[i].ChangeBack();
                    }
                    break;
                case (4):
                    if (num[3] == 1)
                    {
                        gos[i].Change();
                    }
                    else if (num[3] == 0)
                    {
                        gos[i].ChangeBack();
                    }
                    break;
            }

        }
    }
}

public class goods : MonoBehaviour
{
    public string id;
    public void Change()
    {
        SpriteRenderer[] sr = this.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sr)
        {
            // Full white tint with alpha 255, so sprites show their own colours fully opaque.
            r.color = new Color32(255, 255, 255, 255);
        }
        
    }

    public void ChangeBack()
    {
        SpriteRenderer[] sr = this.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sr)
        {
            // Alpha 123 out of 255 gives about 48 percent opacity.
            r.color = new Color32(255, 255, 255, 123);
        }
        
    }
}
