/*
 * 每层都不一样
 * */
using UnityEngine;
using System.Collections;

public class CreateFloor : MonoBehaviour
{
    public CreateFloor()
    { }

    /// <summary>
    /// 动态加载地图
    /// </summary>
    public IEnumerator LoadAFloor(int i,int j,int w,int h,float bar,ArrayList deleteColliderList,  SceneDraw sd)
    {
        // The delay grows with (i+1)*j, so tiles appear staggered and row j=0 spawns at once; i=2,
        // j=3 waits 0.0092*9, about 0.083 s.
        yield return new WaitForSeconds(0.0092f * (i+1)*j);
        int name = 0;//根据name区分每个图片的种类
        // Corners and edges get their own tile and the interior another; after the decrement
        // below, i=0,j=0 gives index 2 and an interior tile gives index 4 into sd.mapObj.
        if (i == 0)
        {
            if (j == 0)
            {
                name = 1 * 3;              
            }
            else if (j == h - 1)
            {
                name = 1 * 1;
            }
            else
            {
                name = 1 * 2;
            }
        }
        else if (j == 0)
        {
            if (i == w - 1)
            {
                name = 3 * 3;
            }
            else
            {
                name = 3 * 2;
            }
        }
        else if (i == w - 1)
        {
            if (j == h - 1)
            {
                name = 7;
            }
            else
            {
                name = 8;
            }
        }
        else if (j == h - 1)
        {
            name = 4;
        }
        else
        {
            name = 5;
        }

        name--;

        GameObject g = Instantiate(sd.mapObj[name]) as GameObject;        
        yield return g;      

        g.transform.parent = sd.bg.transform;

        // Isometric placement: x follows j-i, y follows i+j, and z grows along the i+j diagonal
        // for depth order.
        g.transform.localPosition = new Vector3(
            -(SceneManager.BlockWidth / 2f * (j - i)) / 100f
            , (SceneManager.BlockHeight / 2f * (i + j)) / 100f
            , (i + j + 2000));

        
        // Every branch above yields an index from 0 to 8, so every tile gets a Floor added to
        // sd.floor.
        if (name >= 0 && name <= 8)
        {
            g.AddComponent<Floor>();      
            sd.floor.Add(g.GetComponent<Floor>());//全部地面
        }

        g.AddComponent<FloorXY>();
        FloorXY fxy = g.GetComponent<FloorXY>();
        if (fxy != null)
        {
            fxy.XY = new Vector2(j, i);
        }

        if (sd.needDeleteCollider(deleteColliderList, j, i))
        {
            if (g.collider2D)
            {
                g.collider2D.enabled = false;
            }
        }

        Global.SceneMgr.loadingForm.SetProgressBar(bar, 0);

        // This tile has the largest (i+1)*j delay, so it is the last to be placed.
        if (i >= w - 1 && j >= h - 1)
        {
            sd.Invoke("CloseLoadingForm", 0.15f);//sd会先于CreateFloor创建加载，所以要等病毒加载后才能关掉LoadingForm
        }
        Destroy(gameObject);
    }
}
