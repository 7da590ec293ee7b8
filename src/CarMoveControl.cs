/*
 * Keeps a speed-up level that buff calls raise by adding to it.
 */
using UnityEngine;

/// <summary>
/// 车辆移动控制
/// </summary>
public class CarMoveControl : MonoBehaviour
{
    public int SpeedUpLevel; //加速等级

    public void SpeedUpForBuff(int level)
    {
        SpeedUpLevel += level;
    }
}
