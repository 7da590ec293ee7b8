//挂载某一级
public class MoutigUpLevel
{
    public float attValue;  //属性值
}
