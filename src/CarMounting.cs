//车上的挂载：配件或武器
public class CarMounting
{
    public int ID;
    public int lv;

    //当前等级的属性值
    public float GetValue()
    {
        // lv indexes CoseValue directly, so level 0 reads the table's first value.
        return CInstance<DataManager>.GetInstance().read.GetMoutigCoseByID(ID).CoseValue[lv].attValue;
    }
}
