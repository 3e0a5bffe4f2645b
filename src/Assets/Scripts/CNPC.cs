/*
 * Gives an NPC display object a live image of its own animated model. The model and a camera under
 * the object are shifted to their own offset, the camera renders into a new texture, and that
 * texture becomes the object's material. The object is then registered with the NPC manager. The
 * two copy methods differ in offset axis, counter and vertex-alpha handling.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain holder pairing an object with a byte counter that starts at zero.
/// </summary>
public class NewModel
{
    public GameObject obj;
    public byte count;

    public NewModel()
    {
        count = 0;
    }
}

/// <summary>
/// npc基类
/// </summary>
public class CNPC : CPlayer
{

    private bool m_isMoving = true;
    /// <summary>
    /// NPC是否停止移动
    /// </summary>
    public bool isMoving
    {
        get {
            return m_isMoving;
        }
        set
        {
            m_isMoving = value;
        }
    }

    /// <summary>
    /// Returns the list itself, so a caller that adds to or clears it changes this NPC's stored
    /// path.
    /// </summary>
    public List<Vector2> PathGather
    {
        get {
            return m_pathGather;
        }
    }

    private List<Vector2> m_pathGather = new List<Vector2>();

    private int shadowCount = 0;
    public GameObject getNewModel(GameObject obj)
    {
        // The counter rises on every call, even one that returns early, so offsets keep growing:
        // the third call moves the model and camera up 3 * 40 = 120 local units, away from earlier
        // copies.
        ++shadowCount;

        Animation anim = obj.GetComponentInChildren<Animation>();
        GameObject tempobj = anim != null ? anim.gameObject : null;
        if (tempobj == null)
        {
            Debug.Log("复制模型镜像时寻找子组件的模型失败");
            return obj; ;
        }

        tempobj.transform.localPosition += new Vector3(0, shadowCount * 40, 0);

        // A missing camera returns after the model has already been shifted, so that shift stays.
        Camera cameraNpc = obj.GetComponentInChildren<Camera>();
        if (cameraNpc == null)
        {
            Debug.Log("复制模型镜像时寻找子组件的模型失败");
            return obj; ;
        }

        cameraNpc.transform.localPosition += new Vector3(0, shadowCount * 40, 0);
        //渲染图像
        RenderTexture ren = new RenderTexture(256, 256, 24);        
        // Each call makes a new 256x256 texture with a 24-bit depth buffer; the camera draws into
        // it and the material shows it on this object's mesh.
        ren.name = "Rentex_" + shadowCount;

        Material mater = new Material(Shader.Find("Diffuse"));
        mater.name = "mater_" + shadowCount;
        mater.shader = Shader.Find("Particles/Alpha Blended");

        cameraNpc.targetTexture = ren;
        mater.mainTexture = ren;
        obj.GetComponent<MeshRenderer>().material = mater;

        MeshFilter mf = obj.GetComponent<MeshFilter>();
        // Reading MeshFilter.mesh gives the object its own mesh instance, so forcing every vertex
        // alpha to 1 leaves the shared asset unchanged.
        Color[] colors = mf.mesh.colors;    //mf是Meshfilter
        for (int i = colors.Length - 1; i >= 0; --i)
        {
            colors[i].a = 1.0f;
        }

        mf.mesh.colors = colors;

        Global.NpcMgr.AddObjectForScene.Add(obj);
        return obj;
    }


    private int shadowCount2 = 0;
    public GameObject getNewModel2(GameObject obj)
    {
        // Same steps as above with a separate counter, but the shift runs along local x and vertex
        // colors are left as they are.
        ++shadowCount2;

        Animation anim = obj.GetComponentInChildren<Animation>();
        GameObject tempobj = anim != null ? anim.gameObject : null;
        if (tempobj == null)
        {
            Debug.Log("复制模型镜像时寻找子组件的模型失败");
            return obj; ;
        }

        tempobj.transform.localPosition += new Vector3(shadowCount2 * 40, 0, 0);

        Camera cameraNpc = obj.GetComponentInChildren<Camera>();
        if (cameraNpc == null)
        {
            Debug.Log("复制模型镜像时寻找子组件的模型失败");
            return obj; ;
        }

        cameraNpc.transform.localPosition += new Vector3(shadowCount2 * 40, 0, 0);
        //渲染图像
        RenderTexture ren = new RenderTexture(256, 256, 24);
        ren.name = "Rentex2_" + shadowCount2;

        Material mater = new Material(Shader.Find("Diffuse"));
        mater.name = "mater2_" + shadowCount2;
        mater.shader = Shader.Find("Particles/Alpha Blended");

        cameraNpc.targetTexture = ren;
        mater.mainTexture = ren;
        obj.GetComponent<MeshRenderer>().material = mater;

        Global.NpcMgr.AddObjectForScene.Add(obj);
        return obj;
    }

    public Vector2 GridToCoordinateXY(Vector2 gril)
    {
        // Isometric grid-to-world mapping: x follows column minus row, y the sum plus a 0.42 lift,
        // both divided by 100. With BlockWidth 128 and BlockHeight 64, grid (2,1) gives x = -(64 *
        // 1) / 100 = -0.64 and y = 0.42 + 32 * 3 / 100 = 1.38.
        return new Vector2(-(SceneManager.BlockWidth / 2f * (gril.x - gril.y) / 100),
               0.42f + SceneManager.BlockHeight / 2f * (gril.y + gril.x) / 100);
    }
}
