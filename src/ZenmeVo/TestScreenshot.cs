/*
 * Tests screenshots from three sources: the main camera, a second camera that renders into a
 * 512x128 RenderTexture, and the screen. InitUi builds the capture camera, shows its live output
 * in a top-right RawImage and adds a grid of buttons. Each capture writes a PNG to the cache
 * directory, and the last button opens a file browser there to view the results.
 */
namespace ZenmeVo
{
    using Anchan828;
    using com.valmeto.lib.core;
    using System.IO;
    using UnityEngine;
    using UnityEngine.UI;
    using Object = UnityEngine.Object;
    
    public class TestScreenshot : MonoBehaviour
    {
        void Start()
        {
            InitUi();
        }
        
        void InitUi() {
            Canvas canvas = Util.GetMainCanvas(true);
            
            // The texture is 512x128 with a 24-bit depth buffer. The preview RawImage is sized
            // from this texture, so it appears at 512x128.
            RenderTexture rt = new RenderTexture(512, 128, 24);
            Camera cmr = Util.GetCaptureCamera(true, rt);
            // Placed up and to one side, pitched down 45 degrees and turned 45 degrees, so it
            // looks down diagonally toward the origin.
            cmr.transform.position = new Vector3(-2, 3, -2);
            cmr.transform.eulerAngles = new Vector3(45, 45, 0);

            RawImageBuilder b1 = new RawImageBuilder();
            b1.SetOrigin(TextAnchor.UpperRight);
            RawImage image = b1.Show<RawImage>();
            image.texture = cmr.targetTexture;
            TextureUtil.ResizeToTextureSize(image);
            
            // Menu
            LayoutGroupBuilder layout = new LayoutGroupBuilder(LayoutGroupType.Grid);
            layout.SetOrigin(TextAnchor.LowerRight);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            layout.SetSpace(10);
            layout.SetCellSize(200, 100);
            GameObject lGrp = layout.Show();
            
            ButtonBuilder b0 = new ButtonBuilder();
            b0.SetParent(lGrp);
            b0.SetLabel("Capture\nfrom\nMain\nCamera");
            b0.SetAction(() => {
                ScreenShot ss = new ScreenShot(this);
                ss.TakeScreenShot(AppPath.GetCachePath("ss0.png", true), Camera.main, null);
            });
            b0.Show();
            
            b0.SetLabel("Capture\nfrom\nOther\nCamera");
            b0.SetAction(() => {
                ScreenShot ss = new ScreenShot(this);
                // The camera is looked up by the name CaptureCamera on each click rather than
                // reusing cmr.
                Camera c = Util.FindComponent<Camera>("CaptureCamera");
                ss.TakeScreenShot(AppPath.GetCachePath("ss1.png", true), c , null);
            });
            b0.Show();
  
            b0.SetLabel("Capture\nfrom\nScreen");
            b0.SetAction(() => {
                ScreenShot ss = new ScreenShot(this);
                // This screen-capture button gives no camera. It passes an empty callback where
                // the camera buttons pass null.
                ss.TakeScreenShot(AppPath.GetCachePath("ss2.png", true), null, () => {});
            });
            b0.Show();
            
            b0.SetLabel("Open\nFiler");
            b0.SetAction(() => {
                Singleton<Filer>.Instance.Open(new Color(0, 0, 0, 0.9f), AppPath.GetCacheDirectory());
            });
            b0.Show();
        }
        
        
        void Update()
        {
        }
        
        void OnGUI()
        {
            LinearLayoutDrawer d = LinearLayoutDrawer.Create();
        }
    }
}
