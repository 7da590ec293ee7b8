//地图
public class MapData
{
    public int id;
    public string name;
    public int type;        //解锁方式 1开放 2美金 3金砖 5前一图分数 6拥有车辆
    public int unlock;      //解锁所需：数量、分数或车辆id
    public int state;       //玩家的 0未解锁 1已解锁
    public int score;       //玩家的最高分
}
