// Stand-in for NGUI's widgets UIWidget, UISprite, UI2DSprite, UILabel and UIAtlas (the NGUI plug-in is not available here).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;

    // The atlas holds no pixel sizes here: pixel-perfect means whole-pixel position and unit scale.
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(System.MathF.Round(p.x), System.MathF.Round(p.y), p.z);
        transform.localScale = Vector3.one;
    }
}

public class UI2DSprite : UIWidget
{
    public delegate void OnRenderCallback(Material mat);

    public Sprite sprite2D;
    public OnRenderCallback onRender;
    Material mat = new Material();

    public Material material
    {
        get { return mat; }
    }

    // Drawn once a frame: the draw hands its material to onRender.
    void LateUpdate()
    {
        if (onRender != null)
        {
            onRender(mat);
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}
