/*
 * Base class for carousel buttons that can be hidden without being deactivated. Awake moves every
 * existing child under a new ScalableParent, and SetVisible shrinks or restores that parent's
 * scale. While the button is hidden, clicks and press messages are dropped, but drags still go up
 * the hierarchy as Dragging.
 */
using System.Collections.Generic;
using UnityEngine;

abstract class CarouselButton : BKAEventButton
{
    public UILabel label;
    public UISprite sprite;
    private GameObject _visibilityParent;
    private bool _visible = true;

    protected virtual void Awake()
    {
        // Created before the loop, so it is already a child and has to be skipped when collecting.
        _visibilityParent = new GameObject("ScalableParent");
        _visibilityParent.transform.parent = this.transform;
        _visibilityParent.transform.localPosition = Vector3.zero;
        _visibilityParent.transform.localScale = Vector3.one;
        _visibilityParent.transform.localRotation = Quaternion.identity;

        List<Transform> childrenToMove = new List<Transform>();
        Transform child = null;
        for(int i=0; i<this.transform.childCount; i++)
        {
            child = this.transform.GetChild(i);
            if(child != _visibilityParent.transform)
            {
                childrenToMove.Add(child);
            }
        }

        // Children are collected first and moved afterwards, because reparenting inside the index
        // loop would change childCount and skip children.
        for(int i=0; i<childrenToMove.Count; i++)
        {
            childrenToMove[i].parent = _visibilityParent.transform;
        }
    }

    protected override void OnClick()
    {
        if(_visible)
        {
            base.OnClick();
        }
    }

    protected void OnDrag(Vector2 Delta)
    {
        SendMessageUpwards("Dragging", Delta, SendMessageOptions.DontRequireReceiver);
    }

    protected void OnPress(bool Pressing)
    {
        if(_visible)
        {
            SendMessageUpwards("Pressing", Pressing, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal void SetVisible(bool a_visible)
    {
        // Also does nothing before Awake has created the parent.
        if(a_visible != _visible && _visibilityParent != null)
        {
            if(a_visible)
            {
                _visibilityParent.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            else
            {
                // A tiny scale hides the content while its objects stay active.
                _visibilityParent.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }

            _visible = a_visible;
        }
    }
}
