//武器类型，值即车上武器节点名
public enum WeaponType
{
    /// <summary>
    /// These are the same numbers as Mountig.type 71 to 73.
    /// </summary>
    BT = 71,    //机枪
    ZD = 72,    //炸弹
    DD = 73     //导弹
}
