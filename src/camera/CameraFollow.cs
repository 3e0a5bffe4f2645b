/*
 * Moves the camera to the player every frame while keeping its view inside the map bounds from
 * CameraData. Near the top or bottom edge y is pinned and only x follows; near the left or right
 * edge x is pinned and only y follows. In a corner both stay pinned, and elsewhere the camera sits
 * exactly on the player. It also restores the normal orthographic size once after MapScale sets
 * CameraData.pinchOut.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private float playerSpeed;
    private float viewHalfHeight;       // 可现视区域半高
    private float viewHalfWidth;        // 可见视区域半宽

    private Transform player;     // 摄像机跟随对象英雄

    // Use this for initialization
    void Start()
    {
        // Read once, so 0.6 becomes a margin of 0.006 and later speed changes are not seen.
        playerSpeed = Global.CRole.PlayerMoveSpeed / 100f;  //英雄移动速度

        // Fixed half sizes of the view, not derived from the camera, so a zoom does not change
        // them.
        viewHalfHeight = 2.4f;
        viewHalfWidth = 4.0f;
    }

    void Update()
    {
        TrackPlayer();
    }

    /// <summary>
    /// 摄像机镜头跟随主角
    /// </summary>
    void TrackPlayer()
    {
        if (null == Global.RoleMgr.RoleModel)
        {
            return;
        }

        // Cached once; Unity's null comparison is also true for a destroyed object, so a replaced
        // model is picked up again.
        if (null == player)
        {
            player = Global.RoleMgr.RoleModel.transform;
        }

        //双指点击返回
        if (CameraData.pinchOut)
        {
            camera.orthographicSize = CameraData.orthographicSize;
            CameraData.pinchOut = false;
        }

        #region 上、下边界
        // With mapHeight 10 and player y 8, 8 + 2.4 + 0.006 exceeds 10, so camera y becomes 7.6.
        if (player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight) // 上
        {
            transform.position = new Vector3(transform.position.x, CameraData.mapHeight - viewHalfHeight, transform.position.z);
        }
        if ((player.position.y - viewHalfHeight - playerSpeed) < 0)     // 下
        {
            transform.position = new Vector3(transform.position.x, viewHalfHeight, transform.position.z);
        }
        #endregion

        #region 左、右边界

        // The map spans from mapOffsetX minus half of mapWidth to mapOffsetX plus half of it.
        if (player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX)  // 右
        {
            transform.position = new Vector3(CameraData.mapWidth / 2 + CameraData.mapOffsetX - viewHalfWidth, transform.position.y, transform.position.z);
        }
        if ((player.position.x - viewHalfWidth - playerSpeed) < -CameraData.mapWidth / 2 + CameraData.mapOffsetX)   // 左
        {
            transform.position = new Vector3(-CameraData.mapWidth / 2 + viewHalfWidth + CameraData.mapOffsetX, transform.position.y, transform.position.z);
        }
        #endregion

        #region  极限中下
        // These returns keep the full follow below from overriding the pinned axis.
        if ((player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight) || ((player.position.y - viewHalfHeight - playerSpeed) < 0))
        {
            if (!((player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX) ||
            (player.position.x - viewHalfWidth - playerSpeed < -CameraData.mapWidth / 2 + CameraData.mapOffsetX)))

            {
                transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);
            }
            return;
        }
        #endregion

        #region 极限左右
        if ((player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX) ||
            (player.position.x - viewHalfWidth - playerSpeed < -CameraData.mapWidth / 2 + CameraData.mapOffsetX))
        {
            if (!((player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight) ||
                (player.position.y - viewHalfHeight - playerSpeed < 0)))
            {
                transform.position = new Vector3(transform.position.x, player.position.y, transform.position.z);
            }
            return;
        }
        #endregion
        #region 完全跟随
        float x = player.position.x; //取得目标的X轴坐标
        float y = player.position.y;
        transform.position = new Vector3(x, y, transform.position.z);
        #endregion
    }
}
