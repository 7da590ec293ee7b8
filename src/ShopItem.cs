//商店条目获得的物品
public class ShopItem
{
    public int costCount;   //数量
}
