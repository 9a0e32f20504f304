/*
 * Tests sharing through SocialConnector: one button shares a text with a link, and the other takes
 * a screenshot into the temporary cache and shares that image.
 */
namespace ZenmeVo
{
    using Anchan828;
    using System.IO;
    using UnityEngine;
    using UnityEngine.UI;
    using Object = UnityEngine.Object;
    
    public class TestShare : MonoBehaviour
    {
        private ScreenShot ss;
        void Start()
        {
            ss = new ScreenShot(this);
            
            string url = "https://www.google.co.jp";
            int x = -10;
            int y = -10;
            
            ButtonBuilder b0 = new ButtonBuilder();
            b0.SetSize(150, 150);
            b0.SetOrigin(TextAnchor.UpperRight);
            b0.SetPosition(x, y);
            b0.SetLabel("Post Text");
            b0.SetAction(() => {
                SocialConnector.Share("Post Text", url);
            });
            b0.Show();

            // 画像
            y -= 160;
            b0 = new ButtonBuilder();
            b0.SetSize(150, 150);
            b0.SetOrigin(TextAnchor.UpperRight);
            b0.SetPosition(x, y);
            b0.SetLabel("Post Image");
            b0.SetAction(() => {
                string path = Path.Combine(Application.temporaryCachePath, "image.png");
                // Share runs in the callback given to TakeScreenShot rather than right after the
                // call, so sharing waits for that callback before passing the image path.
                ss.TakeScreenShot(path, null, () => {
                    SocialConnector.Share("Post Image", url, path);    
                });
            });
            b0.Show();
        }
    }
}
