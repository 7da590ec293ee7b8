//挂载配置
public class Mountig
{
    public int type;            //71-73武器 其它配件
    public string img;          //武器图名以_1结尾
    public string prefabPath;
    /// <summary>
    /// The value is in milliseconds, so 500 means two shots a second.
    /// </summary>
    public int attackFrequency; //攻击间隔 毫秒
    public int ammunition;      //弹药量
    public int OnceCount;       //一次发射数
}
