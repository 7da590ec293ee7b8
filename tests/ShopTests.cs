/*
 * Checks the shop screen opened from the main menu. Grid returns a tab's item list, Label reads an
 * item's text, and Buy clicks an item and waits for the confirm dialog. Payments stay unpaid
 * unless SetPaidForTest(true) is set, and the paid test resets that flag in finally so later tests
 * are unpaid again. Amounts are checked on screen and after a reboot with keepSave.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Frame = "Panel_Second/UI-Shop(Clone)/Pic_ShopFrame/";

    static Transform Grid(string name)
    {
        return Game.Find(Frame + "MainFrame/Scroll View/" + name).transform;
    }

    static string Label(Transform item, string name)
    {
        return item.Find("Btn_ItemFrame/" + name).GetComponent<UILabel>().text;
    }

    static void Buy(Transform item)
    {
        // Every item has a child named Btn_ItemFrame, so the click is sent to this item's own
        // frame instead of being looked up by name.
        item.Find("Btn_ItemFrame").gameObject.SendMessage("OnClick");
        Game.Run("wait 0.1");
    }

    [Fact]
    public void ShopListsGoldBarAndDollarRows()
    {
        Game.Menu();
        Game.Run("click money_Btn", "wait 0.1");
        Assert.Equal(2, Grid("Btn_Gold").childCount);
        Assert.Equal(1, Grid("Btn_Dollar").childCount);
        // Child 1 of the gold tab carries the recommend badge, and child 0 does not.
        Transform item = Grid("Btn_Gold").GetChild(1);
        Assert.Equal("一车金砖", Label(item, "Lab_name"));
        Assert.Equal("x200", Label(item, "Lab_ItemNum"));
        Assert.Equal("18", Label(item, "Lab_Price"));
        Assert.Equal("rmb", item.Find("Btn_ItemFrame/Pic_Price").GetComponent<UISprite>().spriteName);
        Assert.True(item.Find("Btn_ItemFrame/Pic_recommend").gameObject.activeSelf);
        Assert.False(Grid("Btn_Gold").GetChild(0).Find("Btn_ItemFrame/Pic_recommend").gameObject.activeSelf);
        // money_Btn opens with the dollar toggle on, while dollar_Btn opens with the gold toggle
        // on.
        Assert.True(Game.Find(Frame + "LabFrame/Btn_Dollar").GetComponent<UIToggle>().value);
        Game.Run("click Btn_Exit", "click dollar_Btn", "wait 0.1");
        Assert.True(Game.Find(Frame + "LabFrame/Btn_Gold").GetComponent<UIToggle>().value);
        Assert.False(Game.Find(Frame + "LabFrame/Btn_Dollar").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void UnpaidPurchaseClosesTheDialogAndGrantsNothing()
    {
        GameManager gm = Game.Menu();
        Game.Run("click Shop", "wait 0.1");
        Buy(Grid("Btn_Dollar").GetChild(0));
        Assert.Equal("是否消费4人民币购买5000美金？", Game.Text("Lab_Text"));
        Assert.Equal("美金 4元", Game.Text("Panel_Dialog/Dialog2(Clone)/Btn_OK/Label"));
        // Without a paid result the dialog closes and money stays at the default 3000.
        Game.Run("click Btn_OK", "wait 0.1");
        Assert.Contains("[MMPay] pay 30000000003: unpaid", Game.Log.ToString());
        Assert.False(gm.uiDialog);
        Assert.Equal(3000, Game.Data.playerData.money);
    }

    [Fact]
    public void PaidPurchaseAddsDollarsOrGoldBars()
    {
        Game.Menu();
        Game.Run("click Shop", "wait 0.1");
        MMPayAndroid.SetPaidForTest(true);
        try
        {
            Buy(Grid("Btn_Dollar").GetChild(0));
            Game.Run("click Btn_OK", "wait 0.1");
            Assert.Equal("购买成功！", Game.Text("Lab_Text"));
            Buy(Grid("Btn_Gold").GetChild(0));
            Assert.Equal("是否消费6人民币购买60金砖？", Game.Text("Lab_Text"));
            Game.Run("click Btn_OK", "wait 0.1");
            Assert.Equal("购买成功！", Game.Text("Lab_Text"));
        }
        finally
        {
            MMPayAndroid.SetPaidForTest(false);
        }
        // 3000 plus the 5000 bought gives 8000 dollars, and 20 plus 60 gives 80 gold bars, both
        // still present after the reboot.
        Assert.Equal("8000", Game.Text("Lab_Dollar"));
        Game.Boot(keepSave: true);
        Assert.Equal(new[] { 8000, 80 }, new[] { Game.Data.playerData.money, Game.Data.playerData.gold });
    }
}
