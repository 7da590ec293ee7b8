// The start: does the host's part (what Unity and the boot scene do), then runs the commands read
// from standard input, one a line, until quit, Application.Quit or the end of input.
using System;
using UnityEngine;

public static class Program
{
    public const string DefaultSecretUrl = "http://127.0.0.1:8080/VersionControl.txt";

    static readonly string[] PanelNames = { "Panel_Bg", "Panel_Main", "Panel_Second", "Panel_Third", "Panel_Guidance", "Panel_Dialog", "Panel_Loading" };

    // Builds what the boot scene holds and adds GameManager; the tests boot through here too.
    public static GameManager Boot(string secretUrl)
    {
        EngineLoop.Reset();
        GameObject uiRoot = new GameObject("UI_Root");
        new GameObject("UI_Camera").AddComponent<Camera>().transform.parent = uiRoot.transform;
        for (int i = 0; i < PanelNames.Length; i++)
        {
            GameObject panel = new GameObject(PanelNames[i]);
            panel.transform.parent = uiRoot.transform;
            panel.AddComponent<UIPanel>().depth = i * 100;
        }
        GameObject bg = new GameObject("bg");
        bg.transform.parent = GameObject.Find("Panel_Bg").transform;
        bg.AddComponent<UISprite>();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.secretUrl = secretUrl;
        return gameManager;
    }

    public static void Main()
    {
        Boot(Environment.GetEnvironmentVariable("SECRET_URL") ?? DefaultSecretUrl);
        string line;
        while ((line = Console.ReadLine()) != null && EngineLoop.Command(line))
        {
        }
    }
}
