/*
 * Reads, writes and deletes text files named relative to Application.persistentDataPath, through
 * one shared instance created on first use.
 */
using System.IO;
using UnityEngine;

//persistentDataPath下的文件读写
public class FileUtils
{
    private static FileUtils _instance;

    public static FileUtils getInstance()
    {
        if (_instance == null)
        {
            _instance = new FileUtils();
        }
        return _instance;
    }

    //文件不存在返回null
    public string ReadFile(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        // A missing file gives null, which DataManager takes as a new player.
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public void WriteFile(string name, string text)
    {
        // Creates the file or replaces its whole content.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), text);
    }

    public void DeleteFile(string name)
    {
        // File.Delete does not throw when the file is already gone.
        File.Delete(Path.Combine(Application.persistentDataPath, name));
    }
}
