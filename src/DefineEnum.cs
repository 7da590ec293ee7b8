/// <summary>
/// Nests enums only; AdditionTypeOfCar names the car buffs, invincibility and speed-up.
/// </summary>
public class DefineEnum
{
    //车辆加成类型
    public enum AdditionTypeOfCar
    {
        Invincible,
        SpeedUpLevel,
    }
}
