// Stand-in for the UniWebView plug-in's web view component. It keeps the loaded URL and whether it
// is shown; nothing is fetched or drawn.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    /// <summary>
    /// Stand-in only: the last URL given to Load.
    /// </summary>
    public string Url { get; private set; }

    /// <summary>
    /// Stand-in only: true between Show and Hide.
    /// </summary>
    public bool IsShown { get; private set; }

    public void Load(string url, bool skipEncoding)
    {
        Url = url;
        Debug.Log("[WebView] load " + url);
    }

    /// <summary>
    /// Shows the view; the transition is not animated, so completionHandler is called at once.
    /// </summary>
    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action completionHandler)
    {
        IsShown = true;
        if (completionHandler != null)
        {
            completionHandler();
        }
    }

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration, Action completionHandler)
    {
        IsShown = false;
        if (completionHandler != null)
        {
            completionHandler();
        }
    }
}
