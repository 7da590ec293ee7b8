// Stand-in for NGUI's UIScrollView and UICenterOnChild (the NGUI plug-in is not available here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void OnDrag(Vector2 delta)
    {
        if (enabled)
        {
            Vector3 p = transform.localPosition;
            p.x += delta.x;
            transform.localPosition = p;
        }
    }

    public void OnDragEnd()
    {
        if (enabled)
        {
            UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
            if (center)
            {
                center.Recenter();
            }
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback();

    public OnCenterCallback onFinished;

    // Brings the active child nearest the screen centre (the UI camera's x) to it by moving the scroll view.
    public void Recenter()
    {
        Camera cam = transform.root.GetComponentInChildren<Camera>();
        float centre = cam ? cam.transform.position.x : 0;
        Transform nearest = null;
        foreach (Transform t in transform)
        {
            if (t.gameObject.activeSelf && (nearest == null || Mathf.Abs(t.position.x - centre) < Mathf.Abs(nearest.position.x - centre)))
            {
                nearest = t;
            }
        }
        if (nearest == null)
        {
            return;
        }
        Transform view = GetComponentInParent<UIScrollView>().transform;
        Vector3 p = view.localPosition;
        p.x += centre - nearest.position.x;
        view.localPosition = p;
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
