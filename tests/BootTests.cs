/*
 * Boots the game and checks that the logged UI tree from show holds the login panel's start
 * button.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void StartShowsTheLoginScreen()
    {
        Game.Boot();
        Game.Run("show");
        Assert.Contains("  Panel_Main\n    UILogin(Clone)\n      Btn_Start\n        Label \"开始游戏\"\n", Game.Log.ToString());
    }
}
