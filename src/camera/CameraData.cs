/*
 * Static map bounds and camera sizes shared by CameraFollow and MapScale. Start records the
 * scene's default orthographic size and a fixed zoom size of 6, and LoadDataFormMap turns the
 * scene manager's sizes into world units by dividing by 100.
 */
using UnityEngine;


public class CameraData : MonoBehaviour
{
    //静态成员数据，提供更新地图之后getter
    public static float mapWidth;
    public static float mapHeight;

    public static float mapOffsetX;

    public static float orthographicSize;

    public static float scaledCameraOSize;

    public static bool pinchOut;

    // Use this for initialization
    void Start()
    {
        orthographicSize = camera.orthographicSize;
        scaledCameraOSize = 6.0f;
    }

    // 更新地图数据（摄像机尺寸、地图尺寸）
    public static void LoadDataFormMap()
    {
        if (Global.SceneMgr.currMapData != null)
        {
            mapWidth = Global.SceneMgr.mapWidth / 100f;
            mapHeight = Global.SceneMgr.mapHeight / 100f + 1.2f;

        }

        if (Global.SceneMgr.currMapData != null)
        {
            float mapXSize = Global.SceneMgr.currMapData.Size[0] * SceneManager.BlockWidth / 2;
            float mapYSize = Global.SceneMgr.currMapData.Size[1] * SceneManager.BlockWidth / 2;
            // Horizontal centre offset: mapXSize 500 and mapYSize 900 give (900 - 500) / 2 / 100 =
            // 2.
            mapOffsetX = (mapYSize - mapXSize) / 2 / 100;
        }
    }
}
