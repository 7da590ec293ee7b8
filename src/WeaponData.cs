/*
 * Builds a WeaponDataConfig on request from the mounting table held in DataManager's read data.
 * The dictionary reference is taken once, in the constructor. GetWeaponById converts the stored
 * entry and returns null for an unknown id.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class WeaponDataConfig
{
    public string PrefabPath;      //武器资源包
    public int BulletStorage;      //总子弹数
    public float Frequency;        //攻击间隔
    public int OnceCount;          //一次攻击的子弹量
    public int SlotIndex;           //槽位索引
    public float Attack;           //武器伤害
}

/// <summary>
/// 挂载
/// </summary>
public class WeaponData
{
    /// <summary>
    /// 挂载武器字典
    /// </summary>
    private Dictionary<int, Mountig> MountingDict;

    public WeaponData()
    {
        MountingDict = CInstance<DataManager>.GetInstance().read.MountingDict;
    }

    /// <summary>
    /// 根据id获取挂载数据
    /// </summary>
    /// <param name="id">武器id</param>
    public WeaponDataConfig GetWeaponById(int id)
    {
        if (MountingDict.ContainsKey(id))
        {
            Mountig temp = MountingDict[id];
            // Frequency is attackFrequency divided by 1000, so 500 becomes 0.5. Attack comes from
            // the current car state's weapon value, not from the mounting entry.
            WeaponDataConfig config = new WeaponDataConfig()
            {
                Frequency = (float)temp.attackFrequency / 1000.0f,
                PrefabPath = temp.prefabPath,
                SlotIndex = temp.type,
                BulletStorage = temp.ammunition,
                OnceCount = temp.OnceCount,
                Attack = CInstance<DataManager>.GetInstance().GetCarIdByState().Weapon.GetValue()
            };
            return config;
        }
        return null;
    }
}
