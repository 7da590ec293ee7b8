// Stand-in for NGUI's UIPanel, UIButton and UISlider (the NGUI plug-in is not available here).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = new Color(1, 1, 1, 1);
}

public class UISlider : MonoBehaviour
{
    public float value;
}
