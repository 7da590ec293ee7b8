//玩家数据
public class PlayerData
{
    public int money;               //美金
    public int gold;                //金砖
    public int guidance;            //新手引导步骤
    public int DailyIsReward;       //今日已领奖 0否 1是
    public int dailyRewardCount;    //已领奖天数
    public string Name;             //昵称
}
