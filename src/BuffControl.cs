/*
 * Applies a timed buff to a car. Init stores the car, type and value, starts a coroutine that
 * waits Duration seconds, and then either switches invincibility on or raises the speed-up level
 * by the value cast to int. When the wait ends, the same effect is reversed and this buff's
 * GameObject is destroyed. Other types are stored but change nothing.
 */
using UnityEngine;
using System.Collections;

public class BuffControl : MonoBehaviour 
{
    private float AdditionValue;
    private CarBase SelfCar;
    private DefineEnum.AdditionTypeOfCar AdditionType;

    public void Init(CarBase car, DefineEnum.AdditionTypeOfCar type, float value,float Duration)
    {
        AdditionValue = value;
        SelfCar = car;
        AdditionType = type;
		StartCoroutine(StartTime(Duration));
        switch (type)
        {
            case DefineEnum.AdditionTypeOfCar.Invincible:
                SelfCar.SetInvincible(true);                
                break;
            //加速不同等级计算方式
            case DefineEnum.AdditionTypeOfCar.SpeedUpLevel:
			    SelfCar.GetMoveControl().SpeedUpForBuff((int)AdditionValue);                 
                break;
        }
    }
		

    IEnumerator StartTime(float Duration){
		yield return new WaitForSeconds(Duration);
		_ToComplete();			
	}

    private void _ToComplete()
    {
        switch (AdditionType)
        {
            case DefineEnum.AdditionTypeOfCar.Invincible:
                SelfCar.SetInvincible(false);
                break;
            case DefineEnum.AdditionTypeOfCar.SpeedUpLevel:
			    // Subtracting the same truncated integer undoes the earlier change. For example, a
			    // value of 2.7 adds 2 and later removes 2.
			    SelfCar.GetMoveControl().SpeedUpForBuff(-(int)AdditionValue);
                break;
        }
        
        Destroy(this.gameObject);
    }
}
