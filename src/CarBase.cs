/*
 * Marks a car invincible and hands out its CarMoveControl, adding one to the car on first request
 * or when the cached one was destroyed.
 */
using UnityEngine;

/// <summary>
/// 车辆基类
/// </summary>
public class CarBase : MonoBehaviour
{
    public bool IsInvincible; //无敌
    private CarMoveControl moveControl;

    public void SetInvincible(bool isInvincible)
    {
        IsInvincible = isInvincible;
    }

    public CarMoveControl GetMoveControl()
    {
        if (!moveControl)
        {
            moveControl = gameObject.AddComponent<CarMoveControl>();
        }
        return moveControl;
    }
}
