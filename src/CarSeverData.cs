/*
 * Car configuration that ReadData fills from Data/Car, keyed there by car id. Each position is
 * read from a two-number array, with z left at 0.
 */
using System.Collections.Generic;
using UnityEngine;

//车辆配置
public class CarSeverData
{
    public string naem;
    public string imgName;              //车身图
    public string driveTyep;            //驱动方式
    public List<int> initMounting;      //0-4升级id 5武器id
    public Vector3 tataPosition1;       //机枪位置
    public Vector3 tataPosition2;
    public Vector3 bombPosition1;       //炸弹位置
    public Vector3 bombPosition2;
    public Vector3 missilePosition1;    //导弹位置
    public Vector3 missilePosition2;
}
