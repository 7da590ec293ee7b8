/*
 * Singleton that holds the player's car, the main camera and the battle config objects; each
 * LoadBattlePrefabsAndConfig call builds fresh config objects and replaces the earlier ones.
 */
using UnityEngine;

/// <summary>
/// 战斗场景管理：玩家车辆、主相机和战斗配置
/// </summary>
public class BattleFieldManager : CInstance<BattleFieldManager>
{
    public CarBase PlayerCar;
    public CameraFollowControl MainCamera;
    public RobotReadData RobotData;
    public RobotOfMapData RobotOfMap;
    public SkillData Skill;
    public WeaponData Weapon;

    //加载战斗配置
    public void LoadBattlePrefabsAndConfig()
    {
        RobotData = new RobotReadData();
        RobotOfMap = new RobotOfMapData();
        Skill = new SkillData();
        Weapon = new WeaponData();
    }
}
