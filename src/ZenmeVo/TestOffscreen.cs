/*
 * Builds a test scene that renders a few UI elements into an Offscreen and shows the captured
 * texture in a centred RawImage. Start builds the buttons first, then the RawImage, then the
 * offscreen, because the offscreen's capture callback writes into ri. The fields ri and offscreen
 * are shared by the button actions and OnGUI. Offscreen-based actions return early once offscreen
 * is null, so a capture can be run again only after the create button rebuilds it.
 */
using Kakera;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo
{
    /// <summary>
    /// Offscreen Testing.
    /// </summary>
    public class TestOffscreen : MonoBehaviour
    {
        RawImage ri;
        Offscreen offscreen;
        /// <summary>
        /// A 256x128 render size; the display size, bars, camera size and OnGUI readout are all
        /// derived from these two fields.
        /// </summary>
        int offscreenWidth = 256;
        int offscreenHeight = 128;

        void Start()
        {
            InitUi();

            {
                RawImageBuilder b = new RawImageBuilder();
                // Passes the offscreen's 256x128 size with 512 as the limit, so the on-screen
                // image keeps the offscreen's aspect ratio.
                b.SetSize(Util.CalcSameRatioSizeByMax(offscreenWidth, offscreenHeight, 512));
                b.SetOrigin(TextAnchor.MiddleCenter);
                ri = b.Show<RawImage>();
            }

            InitOffscreen();
        }

        private void InitUi()
        {
            // Set before any ButtonBuilder is constructed, so that every button in the panel gets
            // the 100x100 default.
            ButtonBuilder.SetDefaultSize(100, 100);

            LayoutGroupBuilder lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetPosition(-5, -5);
            lgb.SetOrigin(TextAnchor.UpperRight);
            lgb.SetChildAlignment(TextAnchor.UpperRight);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject panel = lgb.Show();

            ButtonBuilder b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("更新\nARGB32");
            // Recaptures without a format argument, in the ARGB32 case named on the label; the new
            // texture replaces what ri showed.
            b.SetAction(delegate
            {
                if (offscreen == null)
                {
                    return;
                }
                ri.texture = offscreen.CreateTexture2d();
            });
            b.Show();

            b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("更新\nRGB24");
            b.SetAction(delegate
            {
                if (offscreen == null)
                {
                    return;
                }
                // Same capture as the ARGB32 button, but with RGB24 passed explicitly, so the
                // alpha channel is not kept.
                ri.texture = offscreen.CreateTexture2d(UnityEngine.TextureFormat.RGB24);
            });
            b.Show();

            b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("RawImage\nクリア");
            b.SetAction(delegate
            {
                // Clearing the texture makes OnGUI report a texture size of -1, -1.
                ri.texture = null;
            });
            b.Show();

            b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("オフスクリーン\n削除");
            b.SetAction(delegate
            {
                DisposeOffscreen();
            });
            b.Show();

            b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("オフスクリーン\n作成");
            b.SetAction(delegate
            {
                InitOffscreen();
            });
            b.Show();

            b = new ButtonBuilder();
            b.SetParent(panel);
            b.SetLabel("保存");
            b.SetAction(delegate
            {
                // Saves whatever ri currently shows, cast to Texture2D, as test_offscreen.png
                // under the app's image path.
                TextureUtil.SaveToPngFile((Texture2D)ri.texture, AppPath.GetImagePath("test_offscreen.png"));
            });
            b.Show();
        }

        private void InitOffscreen()
        {
            offscreen = new Offscreen(offscreenWidth, offscreenHeight);
            // Integer division gives 64 for a height of 128; Unity's orthographic size is half the
            // view height, so 64 spans the full 128.
            offscreen.OrthographicSize = offscreenHeight / 2;
            {
                ImageBuilder b = new ImageBuilder("2d/image/test/128x128");
                // BecomeParent is called before Show so that the image is created under the
                // offscreen rather than on the main canvas; each block below repeats this order.
                offscreen.BecomeParent(b);
                b.Show();
            }

            {
                RawImageBuilder b = new RawImageBuilder();
                offscreen.BecomeParent(b);
                // A blue bar as wide as the render target (256) and 32 high.
                b.SetSize(offscreenWidth, 32);
                b.SetColor(Color.blue);
                b.Show();
            }

            {
                RawImageBuilder b = new RawImageBuilder();
                offscreen.BecomeParent(b);
                // A red bar 32 wide and as tall as the render target (128).
                b.SetSize(32, offscreenHeight);
                b.SetColor(Color.red);
                b.Show();
            }

            {
                TextBuilder b = new TextBuilder("テスト");
                offscreen.BecomeParent(b);
                b.SetFontSize(32);
                b.Show();
            }

            // Started only after all children are added, so the captured texture includes them;
            // the callback puts it on ri.
            StartCoroutine(
                offscreen.CraeteTexture2dCoroutine(
                    delegate (Texture2D tex)
                    {
                        ri.texture = tex;     
                    })
            );
        }

        private void DisposeOffscreen()
        {
            if (offscreen == null)
            {
                return;
            }

            // Setting the field to null after Dispose is what makes the capture buttons skip, and
            // lets this method be called again harmlessly.
            offscreen.Dispose();
            offscreen = null;
        }

        void Update()
        {

        }

        void OnGUI()
        {
            // A new drawer is made each OnGUI call, so its lines restart from the top on every GUI
            // pass.
            var ld = LinearLayoutDrawer.Create();
            if (ri != null)
            {
                var rt = ri.transform as RectTransform;
                ld.DrawStringf("RawImage Size:{0}", rt.sizeDelta);
                if (ri.texture != null)
                {
                    ld.DrawStringf("RawImage Texture Size:{0}, {1}", ri.texture.width, ri.texture.height);
                }
                else
                {
                    ld.DrawStringf("RawImage Texture Size:{0}, {1}", -1, -1);
                }
            }

            if (offscreen != null)
            {
                ld.DrawStringf("Offscreen Render Texture Size:{0}, {1}", offscreen.Width, offscreen.Height);

                if (offscreen.Camera != null)
                    ld.DrawStringf("Offscreen Camera Ortho Size:{0}", offscreen.Camera.orthographicSize);
            }
        }
    }
}
