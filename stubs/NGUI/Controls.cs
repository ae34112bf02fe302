// Stand-in for the NGUI UI library's controls (UIProgressBar, UISlider, UIScrollBar, UIToggle),
// UIScrollView, UIKeyNavigation, UIButtonScale and UICamera. Values are kept and a changed value
// runs the control's onChange delegates; nothing is drawn and no input is read here.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A value from 0 to 1 (slider position, scroll-bar position).</summary>
public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private float _value = 1f;

    public Transform thumb;
    public UIWidget backgroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return _value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == _value) return;
            _value = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
    [SerializeField] private float _barSize = 1f;

    /// <summary>The visible part of the content, 0 to 1.</summary>
    public float barSize { get { return _barSize; } set { _barSize = Mathf.Clamp01(value); } }
}

/// <summary>A check box: its value starts as startsActive and a click flips it.</summary>
public class UIToggle : MonoBehaviour
{
    [SerializeField] private bool _value;

    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return _value; }
        set
        {
            if (value == _value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    private void Start() { value = startsActive; }

    private void OnClick() { value = !value; }
}

/// <summary>Scrolls its panel's content: moving the content moves the panel's clip offset back.</summary>
public class UIScrollView : MonoBehaviour
{
    private bool _hasStart;
    private Vector3 _startPosition;
    private Vector2 _startClipOffset;

    private UIPanel Panel()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (!_hasStart && panel != null)
        {
            _hasStart = true;
            _startPosition = transform.localPosition;
            _startClipOffset = panel.clipOffset;
        }
        return panel;
    }

    /// <summary>Moves the content by a world-space amount.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        UIPanel panel = Panel();
        Vector3 relative = transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero);
        transform.localPosition += relative;
        if (panel != null) panel.clipOffset -= new Vector2(relative.x, relative.y);
    }

    /// <summary>Puts the content back where it was before any scroll.</summary>
    public void ResetPosition()
    {
        UIPanel panel = Panel();
        transform.localPosition = _startPosition;
        if (panel != null) panel.clipOffset = _startClipOffset;
    }
}

/// <summary>Keyboard navigation between UI objects: each direction picks the nearest enabled
/// UIKeyNavigation that way.</summary>
public class UIKeyNavigation : MonoBehaviour
{
    protected virtual GameObject GetLeft() { return Nearest(Vector3.left); }

    protected virtual GameObject GetRight() { return Nearest(Vector3.right); }

    protected virtual GameObject GetUp() { return Nearest(Vector3.up); }

    protected virtual GameObject GetDown() { return Nearest(Vector3.down); }

    private GameObject Nearest(Vector3 dir)
    {
        GameObject best = null;
        float bestDistance = float.MaxValue;
        foreach (UIKeyNavigation nav in FindObjectsOfType<UIKeyNavigation>())
        {
            Vector3 d = nav.transform.position - transform.position;
            if (nav == this || Vector3.Dot(d, dir) <= 0f || d.sqrMagnitude >= bestDistance) continue;
            bestDistance = d.sqrMagnitude;
            best = nav.gameObject;
        }
        return best;
    }
}

/// <summary>Scales a button on hover and press; no pointer is tracked here.</summary>
public class UIButtonScale : MonoBehaviour
{
}

/// <summary>The UI camera's input settings and the shared selection.</summary>
public class UICamera : MonoBehaviour
{
    public enum ControlScheme
    {
        Mouse,
        Touch,
        Controller,
    }

    public static ControlScheme currentScheme = ControlScheme.Mouse;
    public static GameObject selectedObject;

    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;
}
