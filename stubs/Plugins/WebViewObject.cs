// Stand-in for the WebViewObject plugin (a native web view over the game): keeps its visibility and
// prints the address it is given. Nothing is drawn.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    bool visibility;

    public void Init() { }

    public void LoadURL(string url)
    {
        EngineHost.Out.WriteLine("webview: " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom) { }

    public void SetVisibility(bool v)
    {
        visibility = v;
    }

    public bool GetVisibility()
    {
        return visibility;
    }
}
