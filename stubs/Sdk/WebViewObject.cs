// Stand-in for the web view plug-in's WebViewObject: there is no web view on this host, so it shows nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public void Init(Action<string> cb)
    {
    }

    public void LoadURL(string url)
    {
        Debug.Log("WebViewObject: no web view to show " + url);
    }

    public void EvaluateJS(string js)
    {
    }

    public void SetVisibility(bool v)
    {
    }
}
