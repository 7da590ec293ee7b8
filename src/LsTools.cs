/*
 * Static helpers that load JSON and prefabs from Resources, clear an object's children, and extend
 * GameObject, Transform, UISprite and JsonData. SetUserData and GetUserData attach a string to a
 * GameObject through a ConditionalWeakTable, so no component is added and the table does not keep
 * the object alive.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using LitJson;

/// <summary>
/// 工具类
/// </summary>
public static class LsTools
{
    private static ConditionalWeakTable<GameObject, string> userDataTable = new ConditionalWeakTable<GameObject, string>();

    //读取Resources下的json
    public static JsonData GetJsonByPath(string path)
    {
        // The path is relative to a Resources folder and has no file extension.
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        return JsonMapper.ToObject(textAsset.text);
    }

    //实例化prefab并挂到parent下
    public static GameObject AddChild(GameObject parent, string path)
    {
        GameObject go = Object.Instantiate(Resources.Load(path)) as GameObject;
        // Setting parent keeps the world position, so the next lines put the child at the parent's
        // origin at unit scale.
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static void DestoreAllChildren(GameObject parent)
    {
        // Children are gathered first and then destroyed; Destroy is deferred, so they still sit
        // under parent until the frame ends.
        List<Transform> children = new List<Transform>();
        foreach (Transform child in parent.transform)
        {
            children.Add(child);
        }
        foreach (Transform child in children)
        {
            Object.Destroy(child.gameObject);
        }
    }

    public static Vector2 RealScreenSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }

    public static float GetPositionX(this Transform trans)
    {
        return trans.position.x;
    }

    public static T GetComponentInChildByPath<T>(this GameObject go, string path) where T : Component
    {
        Transform child = go.transform.Find(path);
        // A path that matches no child gives null instead of throwing.
        return child == null ? null : child.GetComponent<T>();
    }

    public static void SetUserData(this GameObject go, object value)
    {
        // Stores the value's text, replacing any earlier value for that object.
        userDataTable.AddOrUpdate(go, value.ToString());
    }

    public static string GetUserData(this GameObject go)
    {
        string value;
        // An object that was never set leaves value null.
        userDataTable.TryGetValue(go, out value);
        return value;
    }

    //添加界面脚本并带上数据
    public static T AddComponent<T>(this GameObject go, JsonData data) where T : UIBase
    {
        T ui = go.AddComponent<T>();
        // Unity runs T's Awake inside AddComponent, before _data is set, so only Start and later
        // can read it.
        ui._data = data;
        return ui;
    }

    //背景铺满屏幕
    public static void BgFullToScreen(this UISprite sprite)
    {
        sprite.width = Screen.width;
        sprite.height = Screen.height;
    }

    public static bool Contains(this JsonData data, string key)
    {
        // False for null and for arrays or plain values, not only for missing keys.
        return data != null && data.IsObject && data.ContainsKey(key);
    }
}
