/*
 * Drives GameManager from a booted game and checks its UI layers, states, notice dialog, music and
 * background. Tests queue a state with AddGameState, let time pass with the wait command and press
 * buttons with click. They then read the uiMain, uiSecond, uiThird, uiGuidance and uiDialog views,
 * the log or the scene name, and a closed view compares equal to null. The notice tests hand
 * Game.Boot the URL of a one-shot local HTTP server started by Serve.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests
{
    /// <summary>
    /// Builds the one-key JsonData that a state takes as its argument, as with "name" or "Data"
    /// below.
    /// </summary>
    static JsonData Data(string key, string value)
    {
        JsonData data = new JsonData();
        data[key] = value;
        return data;
    }

    [Fact]
    public void LoginStartButtonLoadsTheMenu()
    {
        GameManager gm = Game.Boot();
        Game.Run("click Btn_Start");
        // Right after the click only the loading screen is up; the menu arrives within the
        // following second.
        Assert.NotNull(gm.uiLoading.GetComponent<UILoading>());
        Game.Run("wait 1");
        Assert.Contains("loading action 1\nloading action 2\nAdd GameState:EGameStateMenu\n", Game.Log.ToString());
        // By then the loading view is destroyed, so it converts to false.
        Assert.False(gm.uiLoading);
        Assert.Equal("UI-Main(Clone)", gm.uiMain.name);
        Assert.Equal("Main", SceneManager.sceneName);
    }

    [Fact]
    public void ClosingALayerClosesThoseAboveIt()
    {
        GameManager gm = Game.Boot();
        gm.ShowMainUI(GameManager.IPathUiPrefab + "UI-about");
        gm.ShowSecondUI(GameManager.IPathUiPrefab + "UI-Set");
        gm.ShowThirdUI(GameManager.IPathUiPrefab + "UI-Fail");
        gm.ShowGuidanceUI(GameManager.IPathUiPrefab + "UI-NewPlayer");
        gm.ShowDialog(GameManager.IPathUiPrefab + "CommonDialog");
        // Closing the third layer takes the dialog above it too but leaves the second.
        gm.CloseThirdUI();
        Assert.False(gm.uiThird);
        Assert.False(gm.uiDialog);
        Assert.True(gm.uiSecond);
        gm.ShowDialog(GameManager.IPathUiPrefab + "CommonDialog");
        // Closing the main layer takes the second layer and the dialog, yet the guidance layer
        // survives, so guidance sits outside this chain.
        gm.CloseMainUI();
        Assert.False(gm.uiMain || gm.uiSecond || gm.uiDialog);
        Assert.True(gm.uiGuidance);
        // The second layer's view is removed from its panel, not just hidden.
        Assert.Equal(0, gm._panelSecond.transform.childCount);
    }

    [Fact]
    public void StateCallbackRunsOnceAfterItsState()
    {
        GameManager gm = Game.Boot();
        int calls = 0;
        // The callback runs after the state's view is shown, so uiSecond already holds the about
        // screen, and half a second of frames still gives only one call.
        gm.AddGameState(GameState.EGameAbout, null, state =>
        {
            Assert.Equal("UI-about(Clone)", gm.uiSecond.name);
            calls++;
        });
        Game.Run("wait 0.5");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ScreensOpenAndCloseFromTheirButtons()
    {
        GameManager gm = Game.Menu();
        gm.AddGameState(GameState.EGameMail);
        Game.Run("wait 0.1");
        Assert.NotNull(gm.uiSecond.GetComponent<MailUI>());
        Game.Run("click Btn_Exit");
        Assert.False(gm.uiSecond);
        Game.Run("click Tool", "wait 0.1");
        Assert.NotNull(gm.uiSecond.GetComponent<CarPort>());
        Assert.NotNull(gm.uiSecond.transform.Find("CarWeapon").GetComponent<CarWeapon>());
        // The full path picks the CarWeapon's own Btn_Exit, because the car port's Btn_Exit is
        // also active; it removes only that child view.
        Game.Run("click Panel_Second/UI-Carport(Clone)/CarWeapon/Btn_Exit");
        Assert.Null(gm.uiSecond.transform.Find("CarWeapon"));
        Game.Run("click Btn_Exit");
        Assert.False(gm.uiSecond);
        gm.AddGameState(GameState.EGameStateCarAttrbute);
        gm.AddGameState(GameState.EGameTalk);
        Game.Run("wait 0.1");
        Assert.NotNull(gm.uiThird.GetComponent<Achievement>());
        Assert.NotNull(gm.uiGuidance.GetComponent<TalkMsg>());
        Game.Run("click Panel_Third/UI-Achievement(Clone)/Btn_Exit", "click Panel_Guidance/UI-NewPlayer(Clone)/Btn_Exit");
        Assert.False(gm.uiThird || gm.uiGuidance);
        // With the main view hidden, the other-mode screen's Btn_Return closes that screen and
        // shows the main view again.
        gm.uiMain.SetActive(false);
        gm.AddGameState(GameState.EGameStateotherMode);
        Game.Run("wait 0.1", "click Btn_Return");
        Assert.False(gm.uiSecond);
        Assert.True(gm.uiMain.activeSelf);
        // Each of these states replaces the second layer with its own view, named with the (Clone)
        // suffix.
        string[] views = { "UI-active", "UI-about", "UI-Set", "UI-Fail" };
        GameState[] states = { GameState.EGameDaily, GameState.EGameAbout, GameState.EGameSystemSet, GameState.EGameStateFinal };
        for (int i = 0; i < views.Length; i++)
        {
            gm.AddGameState(states[i]);
            Game.Run("wait 0.1");
            Assert.Equal(views[i] + "(Clone)", gm.uiSecond.name);
        }
        gm.AddGameState(GameState.EGameStateBattleClearing);
        Game.Run("wait 0.1");
        Assert.Equal("BattleFieldFinishUI(Clone)", gm.uiSecond.name);
        // Battle clearing opens its finish view in the second layer and switches the background
        // on.
        Assert.True(gm._uiBg.gameObject.activeSelf);
    }

    [Fact]
    public void DialogsShowTheirTextAndPayCode()
    {
        GameManager gm = Game.Boot();
        gm.AddGameState(GameState.EGameStateDiaglg, Data("Data", "你好"));
        Game.Run("wait 0.1");
        Assert.Equal("你好", Game.Text("Lab_Text"));
        Assert.Equal("确 定", gm.uiDialog.GetComponent<UIDialog>()._btnLabel.text);
        Game.Run("click Btn_Close");
        Assert.False(gm.uiDialog);
        gm.AddGameState(GameState.EGameStateDiaglg);
        Game.Run("wait 0.1");
        // With no argument the dialog falls back to the text Error.
        Assert.Equal("Error", Game.Text("Lab_Text"));
        Game.Run("click Btn_OK");
        Assert.False(gm.uiDialog);
        JsonData pay = Data("Data", "买");
        pay["PayCode"] = "300001";
        gm.AddGameState(GameState.EGameStateDiaglg2, pay);
        Game.Run("wait 0.1");
        // The pay dialog keeps PayCode from the argument and falls back to -1 without one.
        Assert.Equal("300001", gm.uiDialog.GetComponent<UIDialog>().PayCode);
        gm.AddGameState(GameState.EGameStateDiaglg2, Data("Data", "买"));
        Game.Run("wait 0.1");
        Assert.Equal("-1", gm.uiDialog.GetComponent<UIDialog>().PayCode);
        Game.Run("click Btn_OK");
        Assert.False(gm.uiDialog);
    }

    [Fact]
    public void ExitFightReturnsToTheMenuAndTheChallengeMap()
    {
        GameManager gm = Game.Menu();
        // CHALLENGE_MODE as the name brings back the menu with the Challenge screen over it.
        gm.AddGameState(GameState.EGameStateExitFight, Data("name", "CHALLENGE_MODE"));
        Game.Run("wait 1");
        Assert.Equal("UI-Main(Clone)", gm.uiMain.name);
        Assert.NotNull(gm.uiSecond.GetComponent<Challenge>());
    }

    [Fact]
    public void ExitToChooseLevelOpensTheLevelsOverTheMenu()
    {
        GameManager gm = Game.Menu();
        gm.AddGameState(GameState.EGameStateExitToChooseLevel, Data("name", "ENDLESS_MODE"));
        Game.Run("wait 1");
        Assert.Equal("UI-Main(Clone)", gm.uiMain.name);
        Assert.NotNull(gm.uiSecond.GetComponent<Levels>());
        // The dollar label shows 3000, the money a new player starts with.
        Assert.Equal("3000", Game.Text("Panel_Second/UI-Copy(Clone)/TOP/Pic_DollarFrame/Lab_Dollar"));
    }

    [Fact]
    public void AgainLevelLoadsTheBattle()
    {
        GameManager gm = Game.Menu();
        gm.AddGameState(GameState.AgainLevel);
        Game.Run("wait 0.1");
        // 0.1 s in, the battle scene is still loading; a second later it is up with its main UI
        // and the robot table loaded.
        Assert.NotEqual("BattleField", SceneManager.sceneName);
        Game.Run("wait 1");
        Assert.Equal("BattleFieldMainUI(Clone)", gm.uiMain.name);
        Assert.Equal("BattleField", SceneManager.sceneName);
        Assert.NotNull(BattleFieldManager.GetInstance().RobotData.GetRobotById(1001));
    }

    // Answers each GET with the body, on a free port of this machine.
    static string Serve(string body)
    {
        // Port 0 lets the system pick a free port, and the probe is stopped so that HttpListener
        // can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // The task answers a single request with the body and then stops the listener; any path
        // under the prefix gets that body, so the path in the returned URL is not checked.
        Task.Run(async () =>
        {
            HttpListenerContext context = await listener.GetContextAsync();
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            listener.Stop();
        });
        return "http://127.0.0.1:" + port + "/VersionControl.txt";
    }

    [Fact]
    public void SecretNoticeOpensItsDialogWhenStateIsOne()
    {
        GameManager gm = Game.Boot(Serve("{\"state\":\"1\",\"text\":\"新版本\",\"url\":\"http://127.0.0.1/new\"}"));
        // The notice dialog is due between 2.9 and 3.1 s after boot.
        Game.Run("wait 2.9");
        Assert.False(gm.uiDialog);
        Game.Run("wait 0.2");
        Assert.Equal("新版本", Game.Text("Lab_Text"));
        Game.Run("click Btn_OK");
        // OK opens the notice's url, seen in the log as [OpenURL], and closes the dialog.
        Assert.Contains("[OpenURL] http://127.0.0.1/new", Game.Log.ToString());
        Assert.False(gm.uiDialog);
    }

    [Fact]
    public void SecretNoticeShowsNothingOtherwise()
    {
        GameManager gm = Game.Boot(Serve("{\"state\":\"0\",\"text\":\"新版本\",\"url\":\"x\"}"));
        Game.Run("wait 3.5");
        Assert.False(gm.uiDialog);
        // A second boot with the default notice URL, which refuses the connection, shows nothing
        // either.
        gm = Game.Boot();
        Game.Run("wait 3.5");
        Assert.False(gm.uiDialog);
    }

    [Fact]
    public void MusicPlaysPausesAndFollowsTheSetting()
    {
        GameManager gm = Game.Boot();
        gm.PlayBGM("Prefabs/Audio/BackgroundMusic/MenuBackground");
        Assert.True(gm.BGM.isPlaying && gm.BGM.loop);
        Assert.Equal("MenuBackground", gm.BGM.clip.name);
        gm.PauseBGM();
        Assert.False(gm.BGM.isPlaying);
        gm.ResumeBGM();
        gm.changeValueMusic(0.3f);
        Assert.True(gm.BGM.isPlaying);
        Assert.Equal(0.3f, gm.BGM.volume);
        gm.StopBGM();
        Assert.False(gm.BGM.isPlaying);

        MusicManager music = MusicManager.GetInstance();
        AudioSource player = music.GetComponent<AudioSource>();
        AudioSource other = new GameObject("other").AddComponent<AudioSource>();
        music.AddOtherPlayer(other);
        // ChangeVolume returns the volume it set and applies it to the player added with
        // AddOtherPlayer too.
        Assert.Equal(0.5f, music.ChangeVolume(0.5f));
        Assert.Equal(0.5f, other.volume);
        // Music is off by default: nothing plays.
        AudioClip horn = new AudioClip { name = "Horn" };
        string log = Game.Log.ToString();
        music.PlayMusic(gm.BGM.clip);
        music.PlaySound(horn, true);
        music.PlaySound(horn, false);
        // With music off, none of these three calls writes to the log.
        Assert.Equal(log, Game.Log.ToString());
        music.StopMusic();
        music.OpenMusic();
        // OpenMusic starts nothing until OpenMusicSetting has switched the setting on.
        Assert.False(player.isPlaying);
        music.OpenMusicSetting();
        music.OpenMusic();
        Assert.True(player.isPlaying);
        // A looping effect plays beside the background music.
        music.PlaySound(horn, true);
        music.PlaySound(horn, false);
        // The looping horn does not replace the background clip on the music player.
        Assert.Equal("MenuBackground", player.clip.name);
        Assert.Contains("[Audio] play Horn (loop)", Game.Log.ToString());
        Assert.Contains("[Audio] play once Horn", Game.Log.ToString());
        music.ChangeMusicState(true);
        // ChangeMusicState(true) stops the player; after ChangeMusicState(false) and
        // DestroyOtherPlayersCache it stays stopped, the horn is stopped, and OpenMusic no longer
        // starts it.
        Assert.False(player.isPlaying);
        music.ChangeMusicState(false);
        music.DestroyOtherPlayersCache();
        Assert.False(player.isPlaying);
        Assert.Contains("[Audio] stop Horn", Game.Log.ToString());
        music.OpenMusic();
        Assert.False(player.isPlaying);
    }

    [Fact]
    public void ChangeBgShowsTheAtlasSpriteOnce()
    {
        GameManager gm = Game.Boot();
        gm.ChangeBg("BgAtlas", "bg_city");
        Assert.Equal("BgAtlas", gm._uiBg.atlas.name);
        Assert.Equal("bg_city", gm._uiBg.spriteName);
        Assert.Equal(1280, gm._uiBg.width);
        Assert.True(gm._uiBg.gameObject.activeSelf);
        gm._uiBg.width = 10;
        gm.ChangeBg("BgAtlas", "bg_city");
        // A second call with the same atlas and sprite leaves the changed width alone.
        Assert.Equal(10, gm._uiBg.width);
        gm.SetHideBg(true);
        Assert.False(gm._uiBg.gameObject.activeSelf);
    }
}
