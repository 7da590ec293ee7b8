/*
 * Exercises the main menu built by Game.Menu and checks which screen is open after each action by
 * reading GameManager's uiMain, uiSecond, uiGuidance and uiDialog. Game.Run scripts clicks, waits,
 * drags and typing against named objects. The Menu helper fetches the UIMainMenu component, so
 * tests can call SetMaterial, setAddGold and setAddMoney directly. Under the Car prefix, child 3
 * is the body sprite and 71 to 73 hold the weapons of the previewed car. Persistence is checked by
 * reading userData.json from Application.persistentDataPath or by rebooting with keepSave.
 */
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Child 7n under this path holds the weapon sprites of car n, and child 3 holds the car body.
    /// </summary>
    const string Car = "Panel_Main/UI-Main(Clone)/OtherUI/Scroll View/UIWrap Content/FarLayer/2/1/Item_Car/";

    static UIMainMenu Menu(GameManager gm)
    {
        return gm.uiMain.GetComponent<UIMainMenu>();
    }

    [Fact]
    public void MenuShowsThePlayerAndTheCarInUse()
    {
        // The default save gives 3000 dollars, 20 gold bars, the name Tester and car 1 in use.
        Game.Menu();
        Assert.Equal("3000", Game.Text("Lab_Dollar"));
        Assert.Equal("20", Game.Text("Lab_GoldBar"));
        Assert.Equal("Tester", Game.Text("Lab_PlayerName"));
        Assert.Contains("[Audio] play MenuBackground (loop)", Game.Log.ToString());
        Assert.Equal("car_1", Game.Find(Car + "3").GetComponent<UI2DSprite>().sprite2D.name);
        Assert.Equal("gun_1", Game.Find(Car + "71/1").GetComponent<UISprite>().spriteName);
        Assert.Equal("gun_2", Game.Find(Car + "71/2").GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(40, 20, 0), Game.Find(Car + "71/2").transform.localPosition);
        // Only the shown car's weapon holder exists, so 72 is absent while car 1 is displayed.
        Assert.Null(Game.Find(Car + "72"));
        Assert.Equal(0.5f, Game.Find("Slid_TopSpeed").GetComponent<UISlider>().value);
        // A three-decimal tolerance is used because the slider value is a computed float.
        Assert.Equal(0.4f, Game.Find("Slid_Breaking").GetComponent<UISlider>().value, 3);
        Assert.Equal("4.3", Game.Text("Lab_Pingfen"));
    }

    [Fact]
    public void SetMaterialShowsOwnedCarsWithTheirHueAndOthersWithDefaults()
    {
        GameManager gm = Game.Menu();
        // Previewing car 2 sets the body material's _Hue to 0.5 and switches the weapons to holder
        // 72.
        Menu(gm).SetMaterial(2);
        Game.Run("wait 0.1");
        UI2DSprite body = Game.Find(Car + "3").GetComponent<UI2DSprite>();
        Assert.Equal(0.5f, body.material.GetFloat("_Hue"));
        Assert.Equal("bomb_2", Game.Find(Car + "72/2").GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(-50, 0, 0), Game.Find(Car + "72/1").transform.localPosition);
        Menu(gm).SetMaterial(3);
        // The longer wait lets the sprite change to car 3 finish, and body is the same component
        // read before.
        Game.Run("wait 1");
        Assert.Equal("car_3", body.sprite2D.name);
        Assert.Equal("missile_1", Game.Find(Car + "73/1").GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(45, 30, 0), Game.Find(Car + "73/2").transform.localPosition);
        Assert.Equal("前驱", Game.Text("Lab_Qudong"));
        Assert.Equal(0.65f, Game.Find("Slid_TopSpeed").GetComponent<UISlider>().value, 3);
    }

    [Fact]
    public void StartOpensTheModesThatLeadToTheLevelsOrTheChallenge()
    {
        GameManager gm = Game.Menu();
        // Tool opens a second screen first, and Btn_Start then leaves no second screen, only the
        // UI-mode picker.
        Game.Run("click Tool", "wait 0.1", "click Btn_Start");
        Assert.False(gm.uiSecond);
        Assert.True(Game.Find("UI-mode"));
        // The picker's object named "button" closes it.
        Game.Run("click button");
        Assert.Null(Game.Find("UI-mode"));
        // "wz" chooses endless mode and opens Levels with the main menu hidden, while "tz" chooses
        // challenge mode.
        Game.Run("click Btn_Start", "click wz", "wait 1");
        Assert.NotNull(gm.uiSecond.GetComponent<Levels>());
        Assert.False(gm.uiMain.activeSelf);
        Assert.Equal(GameMode.ENDLESS_MODE, Game.Data.mode);
        Game.Run("click Btn_Return", "click Btn_Start", "click tz", "wait 1");
        Assert.NotNull(gm.uiSecond.GetComponent<Challenge>());
        Assert.Equal(GameMode.CHALLENGE_MODE, Game.Data.mode);
        Game.Run("click Btn_Return");
        // After returning, the door and the start button are back at y 95.
        Assert.Equal(95, Game.Find("Door").transform.localPosition.y);
        Assert.Equal(95, Game.Find("Btn_Start").transform.localPosition.y);
        // Guidance step 14 makes Btn_Start open the talk instead of the picker.
        Game.Data.playerData.guidance = 14;
        Game.Run("click Btn_Start", "wait 0.1");
        Assert.NotNull(gm.uiGuidance.GetComponent<TalkMsg>());
    }

    [Fact]
    public void MenuButtonsOpenTheirScreens()
    {
        GameManager gm = Game.Menu();
        // buttons[i] must open views[i], so the two arrays must stay paired by index.
        string[] buttons = { "Mail", "Darly", "but_about", "Gear", "Tool" };
        string[] views = { "UI-Mail", "UI-active", "UI-about", "UI-Set", "UI-Carport" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Game.Run("click " + buttons[i], "wait 0.1");
            Assert.Equal(views[i] + "(Clone)", gm.uiSecond.name);
        }
        // Btn_Exit on the settings screen leaves uiSecond empty.
        Game.Run("click Gear", "wait 0.1", "click Btn_Exit");
        Assert.False(gm.uiSecond);
        Game.Run("click Btn_Start");
        Assert.True(Game.Find("UI-mode"));
        foreach (string button in new[] { "Shop", "gift", "money_Btn", "dollar_Btn" })
        {
            Game.Run("click " + button, "wait 0.1");
            // Each shop entry records its button name in _data, and Shop opens the same entry as
            // money_Btn.
            Assert.Equal(button == "Shop" ? "money_Btn" : button, gm.uiSecond.GetComponent<ShopUI>()._data["name"].ToString());
        }
        Game.Run("click Moregame");
        Assert.Contains("[MMPay] MoreGame", Game.Log.ToString());
    }

    [Fact]
    public void NameEntryChecksTheNameThenSavesIt()
    {
        // Game.Menu(null) starts without a player name, so the name entry screen opens and no car
        // preview is built.
        GameManager gm = Game.Menu(null);
        Assert.Equal("UI-Name(Clone)", gm.uiSecond.name);
        Assert.Null(Game.Find(Car + "3"));
        // names[i] pairs with tips[i], and both the space and "superadmin" give the
        // illegal-character tip.
        string[] names = { "", "abc", "abcdefghijklmnopqrstuvwxyz", "ab cd", "superadmin" };
        string[] tips = { "昵称不能为空！", "名字过短，请重新输入！", "名字过长，请重新输入！", "名字存在非法字符，请重新输入！", "名字存在非法字符，请重新输入！" };
        for (int i = 0; i < names.Length; i++)
        {
            Game.Find("Lab_Name").GetComponent<UILabel>().text = names[i];
            Game.Run("click Btn_Confirm");
            Assert.Equal(tips[i], Game.Text("Lab_Tip"));
        }
        // Btn_Random must replace the refused name.
        Game.Run("click Btn_Random");
        Assert.NotEqual("superadmin", Game.Text("Lab_Name"));
        // A valid name closes the screen and is shown, kept in player data, saved to
        // userData.json, and the car preview is built.
        Game.Run("type Lab_Name 疾风车神", "click Btn_Confirm", "wait 1");
        Assert.False(gm.uiSecond);
        Assert.Equal("疾风车神", Game.Text("Lab_PlayerName"));
        Assert.Equal("疾风车神", Game.Data.playerData.Name);
        Assert.Equal("疾风车神", JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.persistentDataPath, "userData.json")))["name"].ToString());
        Assert.True(Game.Find(Car + "3"));
    }

    [Fact]
    public void SpendingMoreThanThePlayerHasIsRefused()
    {
        GameManager gm = Game.Menu();
        UIMainMenu menu = Menu(gm);
        Assert.False(menu.setAddGold(5));
        Assert.False(menu.setAddGold(-25));
        Assert.Equal("0", Game.Text("Lab_GoldBar"));
        Assert.True(menu.setAddGold(-1));
        Assert.False(menu.setAddMoney(-3000));
        Assert.True(menu.setAddMoney(-1));
        Game.Run("wait 0.1");
        Assert.Equal("美金不足！", Game.Text("Lab_Text"));
        // Rebooting with keepSave reloads the file, which shows that both amounts were written as
        // 0.
        Game.Boot(keepSave: true);
        Assert.Equal(new[] { 0, 0 }, new[] { Game.Data.playerData.gold, Game.Data.playerData.money });
    }

    [Fact]
    public void GuidanceOpensTheTalkOrTheDailyReward()
    {
        // Boot stops before the menu, so the name and guidance step can be set before Btn_Start.
        GameManager gm = Game.Boot();
        Game.Data.playerData.Name = "Tester";
        Game.Data.playerData.guidance = 8;
        Game.Run("click Btn_Start", "wait 1");
        Assert.NotNull(gm.uiGuidance.GetComponent<TalkMsg>());
        Assert.False(gm.uiSecond);
        // With guidance off at -1, entering the menu state opens the daily screen, and it stays
        // closed once DailyIsReward is 1.
        Game.Data.playerData.guidance = -1;
        gm.AddGameState(GameState.EGameStateMenu);
        Game.Run("wait 0.2");
        Assert.Equal("UI-active(Clone)", gm.uiSecond.name);
        Game.Data.playerData.DailyIsReward = 1;
        gm.AddGameState(GameState.EGameStateMenu);
        Game.Run("wait 0.2");
        Assert.False(gm.uiSecond);
    }

    [Fact]
    public void DraggingTheMenuMovesTheNearLayerByHalf()
    {
        Game.Menu();
        Game.Run("drag Panel_Main/UI-Main(Clone)/OtherUI/Scroll View -200");
        // The near layer moves half as far as the drag, so -200 gives -100.
        Assert.Equal(-100, Game.Find("NearLayer").transform.localPosition.x);
    }
}
