/*
 * Shows the album's numbered photos one at a time, with a vertical button panel to share the
 * current photo, build a post image from it, open a file browser, delete, pick from a list and
 * step left or right. The list comes from one SequentiallyNumberedFile, made once and reused. The
 * page index into imageFileInfos is shared by all actions. Start reads the list, builds the UI and
 * then shows the image; this order is needed because UpdateImage writes the image and text that
 * InitUi creates.
 */
using com.valmeto.lib.core;
using Kakera;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo
{
    /// <summary>
    /// 画像のシェアのテストをするのだ。
    /// </summary>
    public class TestPhotoShare2 : MonoBehaviour
    {
        RawImage image;
        Texture2D loadedTexture;
        /// <summary>
        /// A second RawImage, anchored at the bottom centre, holds the post image so that it does
        /// not replace the album photo in image.
        /// </summary>
        RawImage postImage;
        Text text;

        ScreenShot screenShot;

        int page;

        /// <summary>
        /// Created on the first list read and kept, so later re-reads come from the same manager.
        /// </summary>
        SequentiallyNumberedFile snf;
        FileInfo[] imageFileInfos;

        void Start()
        {
            UpdateImageFileInfos();
            InitUi();
            UpdateImage();
        }

        private void InitUi()
        {
            {
                RawImageBuilder b = new RawImageBuilder();
                image = b.Show<RawImage>();
            }

            {
                RawImageBuilder b = new RawImageBuilder();
                b.SetOrigin(TextAnchor.LowerCenter);
                postImage = b.Show<RawImage>();
            }

            {
                TextBuilder b = new TextBuilder();
                b.SetColor(Color.green);
                b.SetOrigin(TextAnchor.LowerRight);
                b.SetAlinment(TextAnchor.LowerRight);
                b.SetText("Load File Path");
                text = b.Show<Text>();
            }

            // One builder makes every button: before each Show the label and action are replaced,
            // and each Show adds a button with the current settings.
            ButtonBuilder b1 = new ButtonBuilder();
            ButtonBuilder.SetDefaultSize(100, 100);

            LayoutGroupBuilder lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetPosition(-5, -5);
            lgb.SetOrigin(TextAnchor.UpperRight);
            lgb.SetChildAlignment(TextAnchor.UpperRight);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject panel = lgb.Show();

            b1.SetParent(panel);
            b1.SetLabel("シェア");
            b1.SetAction(delegate
            {
                // Passes this component and the current path, which is null when page is past the
                // end of the list.
                Util.ShareAlbumPhoto(this, GetCurrentImagePath());
            });
            b1.Show();

            b1.SetLabel("Post画像\n作成");
            b1.SetAction(delegate
            {
                // The callback gets the path of the created file, loads it as a PNG into postImage
                // and resizes the RawImage to the texture's size.
                Util.CreatePostPhotoImage(this, GetCurrentImagePath(), delegate (string path) {
                    postImage.texture = FileUtil.LoadPng(path);
                    TextureUtil.ResizeToTextureSize(postImage);

                });
            });
            b1.Show();

            b1.SetLabel("ファイラー");
            b1.SetAction(delegate
            {
                // Opens the shared Filer on the cache directory over a black backdrop at 0.9
                // alpha.
                Singleton<Filer>.Instance.Open(new Color(0, 0, 0, 0.9f), AppPath.GetCacheDirectory());
            });
            b1.Show();

            b1.SetLabel("削除");
            b1.SetAction(delegate
            {
                // After a delete the list is read again, which clips page, and the image at the
                // clipped page is shown.
                if (FileUtil.DeleteFile(GetCurrentImagePath()) == true)
                {
                    UpdateImageFileInfos();
                    UpdateImage();
                }
            });
            b1.Show();

            b1.SetLabel("画像一覧");
            b1.SetAction(delegate
            {
                // Choosing entry i sets page to i as well, so the arrows continue from the chosen
                // photo.
                UIUtil.OpenDebugNumberList(0, imageFileInfos.Length, (int i, int v) =>
                {
                    page = i;
                    UpdateImage(i);
                    return true;
                },
                (int i, int v) =>
                {
                    return string.Format("{0} - {1}", i, imageFileInfos[i].Name);
                }
                );
            });
            b1.Show();

            LayoutGroupBuilder lgb2 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb2.SetParent(panel);
            lgb2.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject panel2 = lgb2.Show();
            // From here the shared builder's parent is the horizontal row, so only the two arrow
            // buttons sit side by side under the vertical panel.
            b1.SetParent(panel2);

            b1.SetLabel("←");
            b1.SetAutoClickByPress();
            b1.SetAction(delegate
            {
                // Passes page with the range 0 to Length-1 and then shows that entry.
                page = Util.Decr(page, 0, imageFileInfos.Length - 1);
                UpdateImage(page);
            });
            b1.Show();

            b1.SetLabel("→");
            b1.SetAutoClickByPress();
            b1.SetAction(delegate
            {
                page = Util.Incr(page, 0, imageFileInfos.Length - 1);
                UpdateImage(page);
            });
            b1.Show();
        }

        private void OnGUI()
        {
            var ld = LinearLayoutDrawer.Create();
            ld.DrawStringf("page:{0}/{1}", page, GetImageFileNumber());
            if (image != null && image.texture != null)
            {
                ld.DrawStringf("image size:{0},{1}", image.texture.width, image.texture.height);
            }
        }

        private bool UpdateImage()
        {
            return UpdateImage(page);
        }

        private bool UpdateImage(int id)
        {
            // Returns false and changes nothing when id is past the end of the list or the file is
            // gone.
            if (imageFileInfos.Length <= id)
            {
                return false;
            }
            FileInfo fi = imageFileInfos[id];

            if (!fi.Exists)
            {
                return false;
            }
            Texture2D tex = FileUtil.LoadPng(fi.FullName);
            if (loadedTexture != null)
            {
                // The texture from the previous load is destroyed once the new one is loaded.
                Destroy(loadedTexture);
            }
            loadedTexture = tex;
            image.texture = tex;
            RectTransform rt = image.transform as RectTransform;
            // The photo's rect takes the texture's pixel size, for example 1080x1080 for a square
            // 1080-pixel PNG.
            rt.sizeDelta = new Vector2(tex.width, tex.height);
            text.text = fi.FullName;
            return true;
        }

        private string GetCurrentImagePath()
        {
            int p = page;
            if (imageFileInfos.Length <= p)
            {
                return null;
            }
            return imageFileInfos[p].FullName;
        }

        private int GetImageFileNumber()
        {
            // Returns 0 while the list has not been read.
            if (imageFileInfos == null)
            {
                return 0;
            }
            return imageFileInfos.Length;
        }

        private void ClipPage()
        {
            page = Util.Clip(page, 0, imageFileInfos.Length - 1);
        }

        private void UpdateImageFileInfos()
        {
            if (snf == null)
            {
                snf = FileUtil.CreateAlbumPhotoFileManager();
            }
            imageFileInfos = snf.GetFileInfos();
            // The re-read list may be shorter, so page is bounded again with 0 and Length-1.
            ClipPage();
        }
    }
}
