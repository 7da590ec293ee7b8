//物品
public class ItemData
{
    public string img;
}
