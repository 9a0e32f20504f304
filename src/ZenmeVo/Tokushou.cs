/*
 * Shows a web page in an in-app web view over a white panel with a close button. Show creates and
 * loads the web view on first use unless the device is offline; in that case it only shows an
 * error dialog, so a later call tries again. Close removes the panel and hides the web view, which
 * is kept for reuse by the next Show.
 */
using UnityEngine;
using com.valmeto.lib.core;
namespace ZenmeVo
{
    public class Tokushou : Singleton<Tokushou>
    {
        private WebViewObject webViewObject = null;
        private GameObject panel;
        public bool IsShowing
        {
            get
            {
                return webViewObject != null && webViewObject.GetVisibility();
            }
        }
        public void Show()
        {
            if (webViewObject == null)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    var db = new DialogBuilder(DialogType.Ok);
                    db.SetText("通信に失敗しました\n" + "電波環境や端末オプションを\nご確認ください");
                    db.Show();
                    return;
                }
                webViewObject = gameObject.AddComponent<WebViewObject>();
                webViewObject.Init();
                webViewObject.LoadURL("https://www.company.example/info/tokushou.html");
                // The 70-unit top margin leaves the strip holding the close button uncovered.
                webViewObject.SetMargins(0, 70, 0, 0);
            }
            // A fresh panel and button are built on each Show while the view is hidden; Close
            // destroys them.
            if (!webViewObject.GetVisibility())
            {
                var pb = new PanelBuilder();
                pb.SetColor(Color.white);
                panel = pb.Show();
                var bb = new ButtonBuilder();
                bb.SetParent(panel);
                bb.SetLabel("閉じる");
                bb.SetOrigin(TextAnchor.UpperRight);
                bb.SetSize(120f, 60f);
                bb.SetAction(() =>
                {
                    Close();
                });
                bb.Show();
                webViewObject.SetVisibility(true);
            }
        }
        public void Close()
        {
            if (IsShowing)
            {
                Destroy(panel);
                webViewObject.SetVisibility(false);
            }
        }
    }
}
