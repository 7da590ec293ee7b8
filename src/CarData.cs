using System.Collections.Generic;

//玩家拥有的车辆
public class CarData
{
    public int CarId;
    public float CarColor;                  //车身色相
    /// <summary>
    /// DataManager.GetCarIdByState looks for the first car with 1.
    /// </summary>
    public int state;                       //1使用中
    public CarMounting Weapon;              //武器
    public List<CarMounting> moutingList;   //0速度 1加速 2操控 3刹车 4武器值
}
