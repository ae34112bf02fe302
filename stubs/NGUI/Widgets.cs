// Stand-in for the NGUI UI library's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture,
// UILabel), panel, root and font/atlas assets. They keep what the code sets and reads back (text,
// sprite name, colour, alpha, depth, size, fill); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>What TweenAlpha drives: a widget or a panel.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
    }

    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _depth;
    [SerializeField] private int _width = 100;
    [SerializeField] private int _height = 100;
    [SerializeField] private AspectRatioSource _keepAspectRatio = AspectRatioSource.Free;
    [SerializeField] private float _aspectRatio = 1f;

    public Color color { get { return _color; } set { _color = value; } }

    public override float alpha { get { return _color.a; } set { _color.a = value; } }

    public int depth { get { return _depth; } set { _depth = value; } }

    /// <summary>With BasedOnWidth, setting the width also sets the height from aspectRatio.</summary>
    public int width
    {
        get { return _width; }
        set
        {
            _width = value;
            FitHeight();
        }
    }

    public int height { get { return _height; } set { _height = value; } }

    public Vector2 localSize { get { return new Vector2(_width, _height); } }

    /// <summary>Leaving Free keeps the current width/height ratio.</summary>
    public AspectRatioSource keepAspectRatio
    {
        get { return _keepAspectRatio; }
        set
        {
            if (value != AspectRatioSource.Free && _keepAspectRatio == AspectRatioSource.Free && _height > 0) _aspectRatio = (float)_width / _height;
            _keepAspectRatio = value;
        }
    }

    public float aspectRatio
    {
        get { return _aspectRatio; }
        set
        {
            _aspectRatio = value;
            FitHeight();
        }
    }

    private void FitHeight()
    {
        if (_keepAspectRatio == AspectRatioSource.BasedOnWidth && _aspectRatio > 0f) _height = Mathf.RoundToInt(_width / _aspectRatio);
    }

    /// <summary>Gives the widget its content's native size; a widget with no pixel content keeps its size.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Filled,
    }

    public enum FillDirection
    {
        Radial360,
    }

    [SerializeField] private float _fillAmount = 1f;

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public bool invert;

    public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
}

/// <summary>An atlas asset: the sprites' art, which is not shipped.</summary>
public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

    /// <summary>The texture's size over the shown part (uvRect).</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = Mathf.RoundToInt(mainTexture.width * uvRect.width);
        height = Mathf.RoundToInt(mainTexture.height * uvRect.height);
    }
}

/// <summary>A bitmap font asset (on a font prefab).</summary>
public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ResizeFreely,
    }

    [SerializeField] private string _text = "";
    [SerializeField] private Material _material;

    public UIFont bitmapFont;
    public int fontSize = 16;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Left;
    public Overflow overflowMethod = Overflow.ShrinkContent;

    public string text { get { return _text; } set { _text = value ?? ""; } }

    public Material material
    {
        get
        {
            if (_material == null) _material = new Material((Shader)null);
            return _material;
        }
        set { _material = value; }
    }
}

/// <summary>Holds widgets; its alpha and clip region (baseClipRegion: centre x,y and size z,w; a zero
/// size means no clipping, the whole screen) are kept.</summary>
public class UIPanel : UIRect
{
    [SerializeField] private float _alpha = 1f;
    private readonly List<UIWidget> _widgets = new List<UIWidget>();

    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public override float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }

    public Vector2 GetViewSize()
    {
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f) return new Vector2(baseClipRegion.z, baseClipRegion.w);
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right of the view, in the panel's space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 size = GetViewSize();
            float x = baseClipRegion.x + clipOffset.x, y = baseClipRegion.y + clipOffset.y;
            float hw = size.x * 0.5f, hh = size.y * 0.5f;
            return new[] { new Vector3(x - hw, y - hh), new Vector3(x - hw, y + hh), new Vector3(x + hw, y + hh), new Vector3(x + hw, y - hh) };
        }
    }

    public void AddWidget(UIWidget w)
    {
        if (w != null && !_widgets.Contains(w)) _widgets.Add(w);
    }

    public void RemoveWidget(UIWidget w) { _widgets.Remove(w); }

    /// <summary>Asks for a redraw; nothing is drawn here.</summary>
    public void SetDirty()
    {
    }
}

/// <summary>The UI's root; a fixed-size root whose active height is its manual height.</summary>
public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;

    public int activeHeight { get { return manualHeight; } }
}
