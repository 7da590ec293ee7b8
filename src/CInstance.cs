/*
 * Gives one live T per type: the cached one, else one found in the scene, else a new object named
 * after T that survives scene loads. A destroyed instance counts as missing.
 */
using UnityEngine;

/// <summary>
/// 单例基类：有存活的实例就返回它，没有就新建一个以T命名的对象挂上T，切场景不销毁
/// </summary>
public class CInstance<T> : MonoBehaviour where T : CInstance<T>
{
    private static T _instance;

    public static T GetInstance()
    {
        if (!_instance)
        {
            _instance = FindObjectOfType<T>();
        }
        if (!_instance)
        {
            GameObject go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<T>();
        }
        return _instance;
    }
}
