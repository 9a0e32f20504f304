/*
 * Test scene script that round-trips a PNG image through a QR code as binary data. Start lists the
 * PNGs in the image directory, finds three RawImages and a Text, wires the image picker, adds an
 * import button, then shows the image at page. UpdateImage(path, image) loads the PNG into the
 * given RawImage, re-encodes it to PNG bytes, writes those bytes to qrImage as a QR code, reads
 * them back and loads them into outputImage, so the input and output images can be compared side
 * by side. OnGUI prints something only once createQRCode has set result.
 */
using System.IO;
using Kakera;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class TestQrBinary : MonoBehaviour
    {
        private RawImage inputImage;
        private RawImage qrImage;
        private RawImage outputImage;
        private Unimgpicker imagePicker;
        private Text text;
        private string result;

        /// <summary>
        /// Index into imageFileInfos. ClipPage keeps it within the list after each reload.
        /// </summary>
        private int page;
        private FileInfo[] imageFileInfos;

        void Start()
        {
            // The directory is created before it is listed, so the first listing has a directory
            // to read.
            FileUtil.CreateImageFileDirectory();

            this.UpdateImageFileInfos();

            this.inputImage = Util.FindComponent<RawImage>("InputImage");
            this.outputImage = Util.FindComponent<RawImage>("OutputImage");
            this.qrImage = Util.FindComponent<RawImage>("QrImage");
            this.text = Util.FindComponent<Text>("Text1");

            this.imagePicker = GetComponent<Unimgpicker>();
            // Registers this object's name and the two method names the picker reports back to.
            // The Completed and Failed events below handle the outcome.
            imagePicker.SetListener(imagePicker.gameObject.name, "OnComplete", "OnFailure");
            this.imagePicker.Completed += (path) =>
            {
                // A picked image goes straight through the round trip. imageFileInfos is not
                // reloaded, so page indices keep referring to the old listing.
                this.UpdateImage(path, this.inputImage);
            };

            this.imagePicker.Failed += message =>
            {
            };

            // Offsets of -10 place the button near the upper-right corner.
            var left = -10;
            var bottom = -10;

            var buttonBuilder = new ButtonBuilder();
            buttonBuilder.SetOrigin(TextAnchor.UpperRight);
            buttonBuilder.SetPosition(left, bottom);
            buttonBuilder.SetSize(100f, 100f);
            buttonBuilder.SetLabel("インポート");
            buttonBuilder.SetAction(() =>
            {
                // The yyyyMMdd_HHmmss time stamp gives each import its own file name under the
                // image directory.
                var id = TimeUtil.NowToString("yyyyMMdd_HHmmss");
                this.imagePicker.Show("Import Image", AppPath.GetImagePath(id), 1024);
            });
            buttonBuilder.Show();

            // Shows the file at page, which is 0 when Start runs.
            this.UpdateImage();
        }

        private bool UpdateImage()
        {
            return this.UpdateImage(this.page, this.inputImage);
        }

        private bool UpdateImage(int id, RawImage image)
        {
            // Returns false without touching the view for an empty list, an id past the end, or a
            // file deleted since the listing was taken.
            if (this.imageFileInfos.Length <= 0)
            {
                return false;
            }

            if (this.imageFileInfos.Length <= id)
            {
                return false;
            }

            var imageFileInfo = this.imageFileInfos[id];

            if (!imageFileInfo.Exists)
            {
                return false;
            }

            return this.UpdateImage(imageFileInfo.FullName, image);
        }

        private bool UpdateImage(string path, RawImage image)
        {
            // 画像の読み込み
            var texture = FileUtil.LoadPng(path);
            image.texture = texture;
            // The Text shows which file is being round-tripped.
            this.text.text = path;

            // PNGのバイナリ化
            var b64 = texture.EncodeToPNG();

            // QRへ焼き付け
            QRCodeWriter.WriteToImage(b64, qrImage);

            // QRから読み込み
            var buffer = QRCodeReader.ReadByteArray(qrImage.texture as Texture2D);

            // テクスチャへ描き込み
            var newTexture = new Texture2D(2, 2);
            // LoadImage resizes the 2x2 placeholder to the decoded image's dimensions.
            newTexture.LoadImage(buffer);
            outputImage.texture = newTexture;

            // Returns true whenever the round trip reaches this point.
            return true;
        }

        // Update is called once per frame
        void Update()
        {
            this.UpateOutputView();
        }

        private void UpateOutputView()
        {
        }

        void OnGUI()
        {
            var drawer = LinearLayoutDrawer.Create(10f, 50f);

            if (this.result != null)
            {
                drawer.DrawString(string.Format("parse qr:{0}", this.result.Length));
                drawer.DrawString(string.Format("head 20 char:{0}", Util.TruncateLongString(this.result, 20)));
                drawer.DrawString(string.Format("tail 20 char:{0}", Util.GetLast(this.result, 20)));
            }
        }

        /// <summary>
        /// Same steps as the text test, but it draws into qrImage and stores the decoded string in
        /// result for OnGUI.
        /// </summary>
        public void createQRCode(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return;
            }

            // QRコードの作成
            QRCodeWriter.WriteToImage(s, this.qrImage, 512);

            // png化
            TextureUtil.SaveToPngFile(this.qrImage.texture as Texture2D, AppPath.GetCachePath("qr.png"));

            // テクスチャを読み込んでデコードしてみる
            result = QRCodeReader.ReadString(this.qrImage.texture as Texture2D, false);
        }

        private int GetImageFileNumber()
        {
            // A null list counts as zero files, for example before UpdateImageFileInfos has run.
            if (this.imageFileInfos == null)
            {
                return 0;
            }
            return this.imageFileInfos.Length;
        }

        private void ClipPage()
        {
            // Example: with 5 files, page is held within 0 to 4.
            this.page = Util.Clip(this.page, 0, this.imageFileInfos.Length - 1);
        }

        private void UpdateImageFileInfos()
        {
            // Only files matching "*.png" are listed. ClipPage then fits page to the new count.
            this.imageFileInfos = FileUtil.GetFileInfos(AppPath.GetImageDirectory(), "*.png");
            this.ClipPage();
        }
    }
}
