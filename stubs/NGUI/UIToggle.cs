// Stand-in for NGUI's UIToggle (the NGUI plug-in is not available here).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> all = new List<UIToggle>();

    public bool value;
    public int group;

    void Awake()
    {
        all.Add(this);
    }

    // Turning one on in a group turns the others of that group off.
    public void Set(bool state)
    {
        all.RemoveAll(t => t == null);
        if (state && group != 0)
        {
            foreach (UIToggle t in all)
            {
                if (t.group == group && t != this)
                {
                    t.value = false;
                }
            }
        }
        value = state;
    }

    public void OnClick()
    {
        Set(group != 0 || !value);
    }
}
