/*
 * Pools inactive GameObjects in one stack per prefab name, so the last one returned is the first
 * one reused. GetGameObject gives null for an empty or unknown pool and hands back the object
 * still inactive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按prefab名回收和取出
/// </summary>
public class PrefabRetrieveManager : CInstance<PrefabRetrieveManager>
{
    private Dictionary<string, Stack<GameObject>> poolDict = new Dictionary<string, Stack<GameObject>>();

    public void AddGameObject(GameObject go)
    {
        go.SetActive(false);
        // Every "(Clone)" is removed, so "Shell(Clone)" is pooled under "Shell".
        string prefabName = go.name.Replace("(Clone)", "");
        if (!poolDict.ContainsKey(prefabName))
        {
            poolDict.Add(prefabName, new Stack<GameObject>());
        }
        poolDict[prefabName].Push(go);
    }

    public GameObject GetGameObject(string prefabName)
    {
        Stack<GameObject> pool;
        if (poolDict.TryGetValue(prefabName, out pool) && pool.Count > 0)
        {
            return pool.Pop();
        }
        return null;
    }
}
