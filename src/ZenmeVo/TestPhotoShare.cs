/*
 * Lists the PNG files in the app's image directory, shows one at a time in a RawImage, and
 * provides buttons to import from the device picker, share, delete, pick from a list and step left
 * or right. The page index and the imageFileInfos array are the shared state. Every action that
 * changes the file set re-reads the array, which also clips page into range. UpdateImage then
 * loads the file at page, frees the previous texture and sizes the RawImage to the picture.
 */
using Anchan828;
using com.valmeto.lib.core;
using Kakera;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo
{
    /// <summary>
    /// 画像インポート、シェアのテストをするのだ。
    /// </summary>
    public class TestPhotoShare : MonoBehaviour
    {
        Text text;
        Unimgpicker imagePicker;
        ScreenShot screenShot;
        RawImage image;
        Texture2D loadedTexture;
        int page;
        FileInfo[] imageFileInfos;

        void Start()
        {
            // Run before the directory is listed below.
            FileUtil.CreateImageFileDirectory();
            // Start ends with UpdateImage because it writes both image and text, which are only
            // found after this listing.
            UpdateImageFileInfos();

            image = Util.FindComponent<RawImage>("RawImage");
            text = Util.FindComponent<Text>("FilePathText");
            text.text = "Load File Path";

            imagePicker = GetComponent<Unimgpicker>();
            // The listener is given this object's name and the callback names OnComplete and
            // OnFailure as strings.
            imagePicker.SetListener(imagePicker.gameObject.name, "OnComplete", "OnFailure");
            imagePicker.Completed += delegate (string path)
            {
                // A completed import only refreshes the list; the shown image and page stay as
                // they were.
                UpdateImageFileInfos();
            };
            imagePicker.Failed += delegate (string message)
            {
                text.text = message;
	        };

            // Buttons are 100x100 placed with a 110 step from the upper-right corner. From
            // (-10,-10) this gives Import at (-10,-10), Share at (-10,-120), Delete at
            // (-120,-120), List at (-10,-230), ← at (-120,-340) and → at (-10,-340).
            int x = -10;
            int y = -10;

            ButtonBuilder b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("インポート");
            b.SetAction(delegate
            {
                // A timestamp to the second, formatted yyyyMMdd_HHmmss, names the imported file;
                // the picker is given that name under the image path and 1024.
                string id = TimeUtil.NowToString("yyyyMMdd_HHmmss");
                imagePicker.Show("Import Image", AppPath.GetImagePath(id), 1024);
            });
            b.Show();

            y -= 110;
            b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("シェア");
            b.SetAction(delegate
            {
                string path = GetCurrentImagePath();
                // GetCurrentImagePath returns null when page is past the end, for example when the
                // list is empty, so nothing is shared then.
                if (path != null)
                {
                    SocialConnector.Share("Share Image", null, path);
                }
            });
            b.Show();

            x -= 110;
            b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("削除");
            b.SetAction(delegate
            {
                // When the delete succeeds, the list is read again, which clips page to the
                // shorter list, and the image at the clipped page is shown.
                if (FileUtil.DeleteFile(GetCurrentImagePath()) == true)
                {
                    UpdateImageFileInfos();
                    UpdateImage();
                }
            });
            b.Show();

            x = -10;
            y -= 110;
            b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("画像一覧");
            b.SetAction(delegate
            {
                // Selecting an entry shows that image and moves page to it, so the arrows
                // continue from the selected entry.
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
            b.Show();

            x -= 110;
            y -= 110;
            b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("←");
            b.SetAutoClickByPress();
            b.SetAction(delegate
            {
                // Passes page with the range 0 to Length-1; the left and right buttons both keep
                // their results in page before showing the image.
                page = Util.Decr(page, 0, imageFileInfos.Length - 1);
                UpdateImage(page);
            });
            b.Show();

            x += 110;
            b = new ButtonBuilder();
            b.SetOrigin(TextAnchor.UpperRight);
            b.SetPosition(x, y);
            b.SetSize(100, 100);
            b.SetLabel("→");
            b.SetAutoClickByPress();
            b.SetAction(delegate
            {
                page = Util.Incr(page, 0, imageFileInfos.Length - 1);
                UpdateImage(page);
            });
            b.Show();

            UpdateImage();
        }

        private void OnGUI()
        {
            var ld = LinearLayoutDrawer.Create();
            // Shows the zero-based page against the file count, so the first of three files reads
            // "page:0/3".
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
            // An index past the end returns false and leaves the current texture, image size and
            // text untouched.
            if (imageFileInfos.Length <= id)
            {
                return false;
            }
            FileInfo fi = imageFileInfos[id];

            // A listed file deleted outside this view since the last listing also returns false
            // with no change.
            if (!fi.Exists)
            {
                return false;
            }
            Texture2D tex = FileUtil.LoadPng(fi.FullName);
            if (loadedTexture != null)
            {
                // The previous texture is destroyed only after the new one is loaded, so each load
                // frees the texture made by the one before it.
                Destroy(loadedTexture);
            }
            loadedTexture = tex;
            image.texture = tex;
            RectTransform rt = image.transform as RectTransform;
            // The RawImage takes the picture's pixel size; a 640x480 PNG gives a 640x480 rect.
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
            // Bounds page with 0 and Length-1 after each re-read, so a page left past a shrunk
            // list is pulled back into range.
            page = Util.Clip(page, 0, imageFileInfos.Length - 1);
        }

        private void UpdateImageFileInfos()
        {
            imageFileInfos = FileUtil.GetFileInfos(AppPath.GetImageDirectory(), "*.png");
            ClipPage();
        }
    }
}
