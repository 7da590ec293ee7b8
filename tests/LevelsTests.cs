/*
 * Drives the endless-mode levels screen through the Game test harness and checks the scene graph,
 * the live game data and the written userData.json. Each test builds the menu, sometimes from a
 * save written by Save, then opens the map list with OpenLevels. Save must run before
 * Game.Menu(keepSave: true), because it points PERSISTENT_DATA_PATH at a fresh folder that the
 * loaded game then reads from. Map buttons are numbered, so Grid + "3" is the map with id 103 in
 * Game.Data and index 2 in levelDict. The closing theory checks one unlock rule per row against
 * the labels, the map state and the saved file.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelsTests
{
    /// <summary>
    /// The levels screen is instantiated under Panel_Second, and the unlock dialog and the TOP
    /// money bar are both found beneath this prefix.
    /// </summary>
    const string Copy = "Panel_Second/UI-Copy(Clone)/";
    /// <summary>
    /// A map button is found by appending its number to this path, so Grid + "4" names the fourth
    /// map's button.
    /// </summary>
    const string Grid = Copy + "World Map/Scroll View_Map/UI Grid/Btn_Mini Map";

    // From the menu: Btn_Start, then the endless mode "wz".
    static void OpenLevels()
    {
        Game.Run("click Btn_Start", "wait 1", "click wz", "wait 1");
    }

    // A saved player of that money, gold, best score on map 101, owning car 3 or not.
    static void Save(int money, int gold, int score, bool car3)
    {
        // A new GUID-named folder for each call keeps one test from reading another test's save.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Later reads of Application.persistentDataPath in these tests expect userData.json to be
        // in this folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        // Starts from the default UserData resource and overrides only the fields a test varies.
        JsonData user = LsTools.GetJsonByPath("Data/UserData");
        user["money"] = money;
        user["gold"] = gold;
        // levelDict index 0 is map 101, whose score the 1000-point unlock rows are checked
        // against.
        user["levelDict"][0]["score"] = score;
        if (car3)
        {
            // Parsing the JSON again gives a separate copy of the second car, so setting CarId
            // changes only the new entry that makes car 3 owned.
            JsonData car = JsonMapper.ToObject(user["cars"][1].ToJson());
            car["CarId"] = 3;
            user["cars"].Add(car);
        }
        File.WriteAllText(Path.Combine(dir, "userData.json"), user.ToJson());
    }

    [Fact]
    public void LevelsShowsTheMapsOpenOrLockedAndTheMoney()
    {
        // Sets 3000 dollars, 20 gold bars and a best score of 1000 on map 101, without car 3.
        Save(3000, 20, 1000, false);
        Game.Menu(keepSave: true);
        OpenLevels();
        // Opening the levels screen removes the main menu.
        Assert.Null(Game.Find("UI-Main(Clone)"));
        UIButton open = Game.Find(Grid + "1").GetComponent<UIButton>();
        Assert.True(open.enabled);
        Assert.Equal(new Color(1, 1, 1, 1), open.defaultColor);
        Assert.Equal("1000", Game.Text(Grid + "1/BestFrame/Lab_Best"));
        // A locked map is disabled and grey at 133/255 per channel, while an open map is enabled
        // and white.
        UIButton locked = Game.Find(Grid + "4").GetComponent<UIButton>();
        Assert.False(locked.enabled);
        Assert.Equal(new Color(133f / 255f, 133f / 255f, 133f / 255f, 1), locked.defaultColor);
        Assert.NotNull(Game.Find(Grid + "4/Pic_Lock"));
        // A locked map shows Pic_Lock and has no best-score frame.
        Assert.Null(Game.Find(Grid + "4/BestFrame"));
        Assert.Equal("3000", Game.Text(Copy + "TOP/Pic_DollarFrame/Lab_Dollar"));
        Assert.Equal("20", Game.Text(Copy + "TOP/Pic_GoldBarFrame/Lab_GoldBar"));
    }

    [Fact]
    public void ClickingALockedMapOpensItsUnlockAndCancelClosesIt()
    {
        // Uses the default save, where map 103 is still locked, since clicking it opens the unlock
        // dialog.
        Game.Menu();
        OpenLevels();
        Game.Run("click Btn_Mini Map3");
        Assert.Equal("沙漠古城", Game.Text(Copy + "UnLockCopy/Lab_Remind/Lab_MapName"));
        Game.Run("click Btn_Cancel");
        Assert.Null(Game.Find(Copy + "UnLockCopy"));
        // State 0 means locked, so Cancel leaves the map unchanged.
        Assert.Equal(0, Game.Data.GetMapDataByID(103).state);
    }

    [Fact]
    public void RaceOnAnOpenMapEntersTheBattle()
    {
        Game.Menu();
        OpenLevels();
        Game.Run("click Btn_Mini Map1", "click Btn_Race", "wait 1");
        // SceneID takes the chosen map's id, which is 101 for the first button.
        Assert.Equal(101, Game.Data.SceneID);
        Assert.Contains("[Audio] stop MenuBackground", Game.Log.ToString());
        Assert.Null(Game.Find("UI-Main(Clone)"));
        BattleFieldManager battle = BattleFieldManager.GetInstance();
        // All four battle data sets must be loaded once the battle scene is entered.
        Assert.All(new object[] { battle.RobotData, battle.RobotOfMap, battle.Skill, battle.Weapon }, Assert.NotNull);
        Assert.NotNull(Game.Find("Panel_Main/BattleFieldMainUI(Clone)"));
        Assert.Equal("BattleField", SceneManager.sceneName);
    }

    [Fact]
    public void ReturnShowsTheMenuAgain()
    {
        Game.Menu();
        OpenLevels();
        Game.Run("click " + Copy + "TOP/Btn_Return", "wait 0.5");
        Assert.Null(Game.Find("UI-Copy(Clone)"));
        Assert.NotNull(Game.Find("UI-Main(Clone)"));
    }

    [Fact]
    public void GuidanceTalksAndHoldsTheMapRow()
    {
        Game.Menu();
        // Guidance step 2 makes the levels screen open the new-player talk.
        Game.Data.playerData.guidance = 2;
        OpenLevels();
        Assert.NotNull(Game.Find("Panel_Guidance/UI-NewPlayer(Clone)"));
        Game.Run("drag Btn_Mini Map2 -300");
        // During guidance the drag is held, so map 1 stays centred at x 0.
        Assert.Equal(0f, Game.Find(Grid + "1").transform.position.x);
    }

    // On release the nearest map is centred at full size, the others smaller, and chosen.
    [Fact]
    public void ADragChoosesTheMapItCentres()
    {
        Game.Menu();
        OpenLevels();
        // Releasing the drag centres map 2, and Btn_Race then acts on map 2.
        Game.Run("drag Btn_Mini Map2 -260", "click Btn_Race");
        Assert.Equal(0f, Game.Find(Grid + "2").transform.position.x);
        Assert.Equal(1f, Game.Find(Grid + "2").transform.localScale.x);
        // Map 1 is expected at 1 - 300 * 0.15 / 640 ≈ 0.9297, compared to four decimals.
        Assert.Equal(1 - 300 * 0.15f / 640, Game.Find(Grid + "1").transform.localScale.x, 4);
        // Map 102 is still locked, so Race opens its unlock dialog instead of the battle.
        Assert.Equal("冰封雪原", Game.Text(Copy + "UnLockCopy/Lab_Remind/Lab_MapName"));
    }

    // Types 2 and 3 spend through the menu (a dialog when short), 5 needs map 101's score, 6 car 3.
    [Theory]
    [InlineData(3, 3000, 20, 0, false, "2000 [dollar1]", true, "1000 20", null)]
    [InlineData(3, 1999, 20, 0, false, "2000 [dollar1]", false, "1999 20", "美金不足！")]
    [InlineData(4, 3000, 50, 0, false, "50 [gold]", true, "3000 0", null)]
    [InlineData(4, 3000, 49, 0, false, "50 [gold]", false, "3000 49", "金砖不足！")]
    [InlineData(2, 3000, 20, 1000, false, "炼狱火山达到1000分解锁", true, "3000 20", null)]
    [InlineData(2, 3000, 20, 999, false, "炼狱火山达到1000分解锁", false, "3000 20", null)]
    [InlineData(5, 3000, 20, 0, true, "拥有暗影跑车解锁", true, "3000 20", null)]
    [InlineData(5, 3000, 20, 0, false, "拥有暗影跑车解锁", false, "3000 20", null)]
    public void ConfirmUnlocksOnlyWhenTheNeedIsMet(int map, int money, int gold, int score, bool car3, string need, bool granted, string top, string dialog)
    {
        // Each row gives the button number, the saved money, gold, map 101 score and whether car 3
        // is owned, then the expected need text, whether the unlock is granted, the "money gold"
        // shown afterwards, and the dialog text or null. For example, 1999 dollars is one short of
        // the 2000 price, so nothing is spent and the dialog opens.
        Save(money, gold, score, car3);
        Game.Menu(keepSave: true);
        OpenLevels();
        Game.Run("click Btn_Mini Map" + map);
        GameObject sprite = Game.Find(Copy + "UnLockCopy/Lab_UnLock/Pic_UnLockNeed");
        // Currency prices have a Pic_UnLockNeed sprite whose name is appended in brackets, while
        // text-only needs have none.
        Assert.Equal(need, Game.Text(Copy + "UnLockCopy/Lab_UnLock/Lab_UnLockNeed") + (sprite ? " [" + sprite.GetComponent<UISprite>().spriteName + "]" : ""));
        // The wait gives the dialog time to close and the save time to be written before the
        // checks run.
        Game.Run("click Btn_Confirm", "wait 0.5");
        Assert.Null(Game.Find(Copy + "UnLockCopy"));
        Assert.Equal(granted, Game.Find(Grid + map + "/Pic_Lock") == null);
        Assert.Equal(granted, Game.Find(Grid + map + "/BestFrame") != null);
        // Button n is checked as id 100 + n in memory and as levelDict index n - 1 in the file.
        Assert.Equal(granted ? 1 : 0, Game.Data.GetMapDataByID(100 + map).state);
        JsonData saved = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.persistentDataPath, "userData.json")));
        Assert.Equal(granted ? 1 : 0, (int)saved["levelDict"][map - 1]["state"]);
        // In the first row 2000 of 3000 dollars is paid, so the bar and the file both read "1000
        // 20".
        Assert.Equal(top, Game.Text(Copy + "TOP/Pic_DollarFrame/Lab_Dollar") + " " + Game.Text(Copy + "TOP/Pic_GoldBarFrame/Lab_GoldBar"));
        Assert.Equal(top, saved["money"] + " " + saved["gold"]);
        // A null expectation means no CommonDialog may exist after Confirm.
        Assert.Equal(dialog, Game.Find("CommonDialog(Clone)")?.GetComponent<UIDialog>()._label.text);
    }
}
