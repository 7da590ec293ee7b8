using System.Collections.Generic;

//商店条目
public class ShopData
{
    public int shopID;
    public int shopType;            //1金砖 2美金 3不上架
    public string name;
    public string img;
    public string showmsg;
    public int costID;              //支付物品id
    /// <summary>
    /// The price is in fen: 600 shows as 6元 in UIDialog.SetBuyType.
    /// </summary>
    public int costCount;           //价格 分
    public int recommend;           //1推荐
    public string payCode;          //计费代码
    public List<ShopItem> ShopItem; //获得的物品
}
