/// <summary>
/// Assigns fixed integer codes, written in hex, to the requests and pushes of each feature module:
/// login, roles, base data, backpack, levels and stores. The enum has no logic. A member's numeric
/// value is what a cast to int yields, so renaming a member leaves its code unchanged, while
/// editing a value changes the code it stands for.
/// </summary>
public enum NetCommand
{
                           /* 测试接口 */

    ETestAddItem        =       0x00000063,       //测试背包

                           /* 基础功能 */

    //1.1 登录
    ELoginUser          =       0x00000066,      //登录认证
    EPlayerName         =       0x00000068,      //登录接口 命名
    /// <summary>
    /// 0xC7 is 199, just below the role codes that begin at 0xC9 (201).
    /// </summary>
    EResetData          =       0x000000C7,      //重置数据接口

                       /* 角色模块 */
    ERolelist          =        0x000000C9,      //登录
    /// <summary>
    /// Role codes climb from 0xC9 to 0xD7. No member uses 0xD1 or 0xD4, so a new role code could
    /// take either without a clash.
    /// </summary>
    EHeroFormation     =        0x000000CA,      //3.1 设置玩家编队接口

    ECarUnlock         =        0x000000CB,      //3.2 赛车解锁接口

    EHeroesRiseOrder   =        0x000000CC,      //3.3 列出编队角色升星和升阶接口

    EChoiceFormation   =        0x000000CD,      //3.4 雇佣角色、购买皮肤、升阶、升级中，当前编队中没有才需要编队这个接口

    ERoleRisingStar    =        0x000000CE,      //3.10 角色升星

    ERoleLevelUp       =        0x000000CF,      //3.11 角色升级

    EPartChangeColor   =        0x000000D0,      //3.15 将该部件给自己编队的角色替换成其他颜色

    EPartUnlock        =        0x000000D2,      //3.16 部件解锁

    EPartChange        =        0x000000D3,       //3.19 部件替换

    EarmUnLock         =        0x000000D5,       //3.20 武器解锁


    EarmChange         =       0x000000D6,        //3.21 武器替换
  

    EarmLevel          =       0x000000D7,        //3.22 武器升级

    /* 基础数据模块 */
    EGameTimeandEnergy   =       0x00000071,      //获取游戏时间和能量



                        /* 背包模块 */

    EBackpackListInfo    =       0x0000012D,     //4.1 背包道具列表信息
    /// <summary>
    /// Backpack codes step by one from 0x12D (301) up to 0x133. No member uses 0x134 to 0x137, and
    /// the fragment codes resume at 0x138.
    /// </summary>
    EEquipItems          =       0x0000012E,     //4.2 装备道具
    EUpgradeEquipment    =       0x0000012F,     //4.3 装备升级
    EdvancedEquipment    =       0x00000130,     //4.4 装备品阶提升
    ESaleItems           =       0x00000131,     //4.5 道具出售
    EBuyEquipBackpackGrid=       0x00000132,     //4.6 购买装备背包格子
    EBuyItemsBackpackGrid=       0x00000133,     //4.7 购买道具背包格子
    EfragmentConvert     =       0x00000138,     //5.4 碎片转化接口
    EItemReplace             =       0x00000139,     //5.5 道具是否会挤占高级背包格子的替换接口

                        /*  关卡模块 */

    ELevelsList         =       0x000001F5,     //6.1 关卡列表
    ELevelLock          =       0x000001FB,      //6.5 关卡解锁
    ELevelRank          =       0x000001FC,      //6.6 查询关卡排名
    /// <summary>
    /// 0x192 (402) is far below the 0x1F5 (501) level codes around it. Where a member is declared
    /// does not affect its value.
    /// </summary>
    ELevelDetal          =       0x00000192,     //6.6 关卡详情

    EEnterLevel         =       0x000001F6,     //6.2 关卡开始

    EGuidance           =       0x000001FE,     //6.8 关卡引导接口：获取引导关卡剩余次数

    ECompleteLevel      =       0x000001F7,     //6.3 关卡完成



    /// <summary>
    /// 0x195 to 0x198 follow on from 0x192 rather than from the 0x1F5 series.
    /// </summary>
    EPropsPurchase      =      0x00000195,     //6.11 道具购买

    EPushPlayerUpgrade      =   0x00000196,     //推送角色升级

    EBuyLevelEnterNum   =      0x00000197,      //6.9 增加进入关卡次数
    EUseProp            =       0x00000198,     //6.12 使用道具

                          /* 商店模块 */

    EProductListInStore      =       0x0000044D,      //7.1 查询商店货物列表
    /// <summary>
    /// Store codes count up by one from 0x44D (1101), and mystery store codes from 0x4B1 (1201).
    /// </summary>
    EBuyItemInStore          =       0x0000044E,      //7.2 购买道具
    EBuyTiLiInfo             =       0x0000044F,      //7.3 购买体力信息
    EBuyTiLiInStore          =       0x00000450,      //7.4 购买体
    EProductListInSS         =       0x000004B1,      //7.5 查询 神秘商店货物列表
    EBuyItemInSS             =       0x000004B2,      //7.6 购买神秘 道具
    EFlushProductListInSS    =       0x000004B3,      //7.7 刷新神秘商店货物
    /// <summary>
    /// This is the only member whose name lacks the E prefix, so references must use it as written.
    /// </summary>
    BuySSBackpackGrid        =       0x000004B4,      //7.8 购买神秘商店背包格子

}
