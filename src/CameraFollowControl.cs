/*
 * Copies CameraPoint's x and y onto this object in LateUpdate, after the frame's Update calls have
 * run. The z follows the target too, unless LockPositionZ keeps the object's own z. Nothing moves
 * while CameraPoint is unset.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 相机跟随控制
/// </summary>
public class CameraFollowControl : MonoBehaviour
{
    public Transform CameraPoint;   //摄像机跟随位置节点
    public bool LockPositionZ;
    public Camera BackGroundCamera; //背景相机
    private Vector3 CachePos;
    void Start()
    {
    }
    void LateUpdate()
    {
        if (CameraPoint)
        {
            CachePos.x = CameraPoint.position.x;
            CachePos.y = CameraPoint.position.y;
            if (LockPositionZ)
            {
                CachePos.z = this.transform.position.z;
            }
            else
            {
                CachePos.z = CameraPoint.position.z;
            }
            this.transform.position = CachePos;
        }
    }
}
