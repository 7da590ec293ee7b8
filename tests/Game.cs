// Test helper: boots through the start's own method, drives its commands and reads what the game shows.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static StringWriter Log;

    public static DataManager Data => DataManager.GetInstance();

    // A fresh world at the login screen, in a fresh save folder unless keepSave; the notice URL refuses at once.
    public static GameManager Boot(string secretUrl = "http://127.0.0.1:9/none", bool keepSave = false)
    {
        if (!keepSave)
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        }
        Log = new StringWriter();
        Console.SetOut(Log);
        GameManager gameManager = Program.Boot(secretUrl);
        Run("wait 0.1");
        return gameManager;
    }

    // Boots, logs in and reaches the menu as a player with that name (null: a new player).
    public static GameManager Menu(string name = "Tester", bool keepSave = false)
    {
        GameManager gameManager = Boot(keepSave: keepSave);
        if (name != null)
        {
            Data.playerData.Name = name;
        }
        Run("click Btn_Start", "wait 1");
        return gameManager;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            EngineLoop.Command(command);
        }
    }

    // The active object at a path under UI_Root, or of that name, as the start's commands find it.
    public static GameObject Find(string path)
    {
        Transform t = GameObject.Find("UI_Root").transform.Find(path);
        return t && t.gameObject.activeInHierarchy ? t.gameObject : GameObject.Find(path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }
}
