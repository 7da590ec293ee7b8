/*
 * Base for screens. _data is set through LsTools.AddComponent, and BeforAwake subscribes every
 * UIButton below, inactive ones included, so a click raises ButtonEvent with the button object's
 * name. Close runs OnClose, then destroys the object.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 界面基类：_data由GameManager注入，BeforAwake把界面下按钮的点击转给ButtonEvent
/// </summary>
public class UIBase : MonoBehaviour
{
    public JsonData _data;

    public event Action<string> ButtonEvent;

    public void BeforAwake()
    {
        foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
        {
            UIEventListener.Get(button.gameObject).onClick += OnButtonEvent;
        }
    }

    void OnButtonEvent(GameObject go)
    {
        if (ButtonEvent != null)
        {
            ButtonEvent(go.name);
        }
    }

    public virtual void OnClose()
    {
    }

    public void Close()
    {
        OnClose();
        Destroy(gameObject);
    }
}
