// Stand-in for the WebViewObject plugin (a native web view over the game): keeps the address,
// margins and visibility, and prints the address it is given. Nothing is drawn.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    string url;
    int left, top, right, bottom;
    bool visibility;

    public void Init() { }

    public void LoadURL(string url)
    {
        this.url = url;
        EngineHost.Out.WriteLine("webview: " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public void SetVisibility(bool v)
    {
        visibility = v;
    }

    public bool GetVisibility()
    {
        return visibility;
    }
}
