// Stand-in for NGUI's UIEventListener and NGUITools (the NGUI plug-in is not available here).
using UnityEngine;

/// <summary>
/// Forwards clicks and drags to one delegate each; NGUI's listener also offers hover, press and
/// other events, which are absent here.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener ? listener : go.AddComponent<UIEventListener>();
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
