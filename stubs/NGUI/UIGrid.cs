// Stand-in for NGUI's UIGrid (the NGUI plug-in is not available here).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth;

    void Awake()
    {
        Reposition();
    }

    // Lays the children out in a row, one every cellWidth from 0, keeping their y and z.
    void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            Vector3 p = t.localPosition;
            t.localPosition = new Vector3(i * cellWidth, p.y, p.z);
        }
    }

    public void AddChild(Transform child)
    {
        child.parent = transform;
        Reposition();
    }

    public Transform GetChild(int index)
    {
        return transform.GetChild(index);
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
        {
            list.Add(t);
        }
        return list;
    }
}
