/*
 * Loads the Data/Robot JSON table into RobotConfig objects keyed by robot ID. Each top-level key
 * is parsed as the integer ID, and the fields of its object are copied through ToString with int
 * or float parsing, so a missing or non-numeric field makes construction throw. GetRobotById
 * returns null for an unknown ID instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RobotConfig
{
    /// <summary>
    /// Id.
    /// </summary>
    public int Id;
    /// <summary>
    /// 昵称
    /// </summary>
    public string Name;
    /// <summary>
    /// 机器人AI类型
    /// </summary>
    public int AIType;
    /// <summary>
    /// 机器人prefab路径
    /// </summary>
    public string PrefabPath;
    /// <summary>
    /// 机器人武器Id
    /// </summary>
    public string WeaponId;
    /// <summary>
    /// 机器人重量
    /// </summary>
    public float Weight;
    /// <summary>
    /// 机器人最大速度
    /// </summary>
    public float SpeedMax;
    /// <summary>
    /// 机器人攻击力
    /// </summary>
    public float Attack;
    /// <summary>
    /// 机器人攻击CD时间
    /// </summary>
    public float CDTime;
    /// <summary>
    /// 机器人初始Hp值
    /// </summary>
    public float Hp;
    /// <summary>
    /// 机器人攻击最大距离
    /// </summary>
    public int MaxRange;
    /// <summary>
    /// 出现的类型
    /// </summary>
    public int AppearType;
    /// <summary>
    /// 击败得分
    /// </summary>
    public int ScoreAddition;

    public RobotConfig(int RobotId, JsonData data)
    {
        // The ID comes from the entry's key, not from a field inside the entry.
        Id = RobotId;
        Name = data["name"].ToString();
        AIType = int.Parse(data["AIType"].ToString());
        // PrefabPath is read from the sideImg field and Weight from weigh, so the JSON names
        // differ from the field names.
        PrefabPath = data["sideImg"].ToString();
        WeaponId = data["weaponID"].ToString();
        Weight = float.Parse(data["weigh"].ToString());
        SpeedMax = float.Parse(data["maxSpeed"].ToString());
        Attack = float.Parse(data["attack"].ToString());
        CDTime = float.Parse(data["CDTime"].ToString());
        Hp = float.Parse(data["HP"].ToString());
        MaxRange = int.Parse(data["maxRange"].ToString());
        AppearType = int.Parse(data["appearType"].ToString());
        ScoreAddition = int.Parse(data["point"].ToString());
    }
}

public class RobotReadData
{
    public Dictionary<int, RobotConfig> RobotDic;

    public RobotReadData()
    {
        RobotDic = new Dictionary<int, RobotConfig>();
        var data = LsTools.GetJsonByPath("Data/Robot");
        var keys = ((IDictionary)data).Keys;
        foreach (string key in keys)
        {
            var robotConfig = new RobotConfig(int.Parse(key), data[key]);
            // Add throws if two keys parse to the same integer, for example "7" and "07".
            RobotDic.Add(robotConfig.Id, robotConfig);
        }
    }

    /// <summary>
    /// 根据id获取配置
    /// </summary>
    public RobotConfig GetRobotById(int id)
    {
        if (RobotDic.ContainsKey(id))
        {
            return RobotDic[id];
        }
        return null;
    }
}
