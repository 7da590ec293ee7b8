/*
 * Scrolls every child BackGroundControl by the player car's horizontal movement each frame. The
 * car is fetched lazily from BattleFieldManager and its X is remembered, so each Update passes
 * only the change since the previous frame. The frame of the first lookup passes 0.
 */
using UnityEngine;

public class BackGroundGroup : MonoBehaviour
{
    /// <summary>
    /// 背景列表
    /// </summary>
    private BackGroundControl[] BGControlArray;

    /// <summary>
    /// 小车位置
    /// </summary>
    private Transform CarTransform;

    private float PosX_Old;
    private void Awake()
    {
        BGControlArray = GetComponentsInChildren<BackGroundControl>();
		
    }

    private Transform _GetCar()
    {
        if (CarTransform == null)
        {
            CarTransform = CInstance<BattleFieldManager>.GetInstance().PlayerCar.transform;
            PosX_Old = CarTransform.GetPositionX();
        }
        return CarTransform;
    }
    private void Update()
    {
        _RollBgUpdate();
    }
    /// <summary>
    /// 背景滚动
    /// </summary>
    private void _RollBgUpdate()
    {
        Transform carTrans = _GetCar();
        if(carTrans!=null)
        {
            // Example: the car at X 10.0 last frame and 10.4 now gives 0.4.
            float distance =  carTrans.GetPositionX()-PosX_Old;
            PosX_Old = carTrans.GetPositionX();
            foreach (BackGroundControl bgControll in BGControlArray)
            {
                bgControll.Translate(distance);
            }
        }
        

        
    }

}
