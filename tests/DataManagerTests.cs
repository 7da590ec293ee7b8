/*
 * Checks what DataManager saves and looks up. Game.Menu starts in a fresh save folder, while
 * Game.Boot(keepSave: true) boots again in the same one. The first two tests save, restart and
 * read back the gold and level states, or find the save gone after exit; the other two read the
 * car, map, mounting and shop tables and the banned-name check.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataManagerTests
{
    [Fact]
    public void SavedGoldAndLevelStateComeBackOnTheNextStart()
    {
        Game.Menu();
        Game.Data.SaveUser("gold", 77);
        // Entry 2 of levelDict is expected to be map 103: after the restart 103 reads state 1
        // while 104 keeps 0.
        Game.Data.levelData["levelDict"][2]["state"] = 1;
        Game.Data.SaveLevelDict();
        Game.Boot(keepSave: true);
        Assert.Equal(77, Game.Data.playerData.gold);
        Assert.Equal(1, Game.Data.GetMapDataByID(103).state);
        Assert.Equal(0, Game.Data.GetMapDataByID(104).state);
    }

    [Fact]
    public void ExitButtonDeletesTheSaveSoTheNextStartIsANewPlayer()
    {
        Game.Menu();
        Game.Data.SaveUser("name", "Tester");
        // The exit button quits and deletes userData.json, so the next boot in the same folder
        // starts a new player with an empty name and 3000 money.
        Game.Run("click Control - Colored Button");
        Assert.True(EngineLoop.Quit);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "userData.json")));
        Game.Boot(keepSave: true);
        Assert.Equal("", Game.Data.playerData.Name);
        Assert.Equal(3000, Game.Data.playerData.money);
    }

    [Fact]
    public void PlayerCarsAndMapsJoinTheTables()
    {
        Game.Boot();
        DataManager data = Game.Data;
        Assert.Null(data.GetCarByID(3));
        Assert.Equal(0.5f, data.GetCarByID(2).CarColor);
        Assert.Equal(702, data.GetCarByID(2).Weapon.ID);
        Assert.Equal(1, data.GetCarIdByState().CarId);
        Assert.Equal(10, data.GetCarIdByState().Weapon.GetValue());
        MapData map = data.GetMapDataByID(102);
        Assert.Equal(new[] { 5, 1000, 0 }, new[] { map.type, map.unlock, map.state });
        Assert.Equal(1, data.GetMapDataByID(201).state);
        Assert.Equal(72, data.read.GetMountingById(702).type);
        Assert.Equal(5000, data.read.GetMoutigCoseByID(12).CoseValue[1].attValue);
        Assert.Equal("dollar_2", data.read.GetShopByID(3).img);
    }

    [Fact]
    public void NameIsOKRefusesABannedWord()
    {
        Game.Boot();
        Assert.True(Game.Data.NameIsOK("NightRider"));
        Assert.False(Game.Data.NameIsOK("BigAdmin1"));
        Assert.False(Game.Data.NameIsOK("我是管理员"));
    }
}
