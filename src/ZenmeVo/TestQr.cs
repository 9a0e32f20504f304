/*
 * Test scene script that turns text into a QR code and decodes it back. A ReactiveProperty holds
 * the text, and every non-empty value regenerates the QR image, saves it as qr.png in the cache
 * and decodes it into result. The same update mirrors the length to the slider and the text to the
 * input field. Editing the field sets the property, and moving the slider pads the text with
 * random characters or trims it to the slider's value. OnGUI prints the input length and, once a
 * decode has run, the result's length, head and tail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

using UniRx;

namespace ZenmeVo
{
    public class TestQr : MonoBehaviour
    {
        private RawImage image;
        private InputField inputField;
        private Slider slider;
        private string result;
        private ReactiveProperty<string> textProperty = new ReactiveProperty<string>();

        System.Random random = new System.Random();

        // Use this for initialization
        void Start()
        {
            var path = AppPath.GetCachePath("hoge");
            this.image = Util.FindComponent<RawImage>("RawImage");
            this.inputField = Util.FindComponent<InputField>("InputField");
            this.slider = Util.FindComponent<Slider>("Slider");
            // Subscribing emits the current value at once, which is null at this point, so the
            // empty check skips it.
            this.textProperty.Subscribe(x =>
            {
                if (string.IsNullOrEmpty(x))
                {
                    return;
                }

                this.createQRCode(x);
                // Setting the slider fires its listener, but d is 0 because Value already equals
                // x. Setting the field text back to the same value does not loop, since UniRx's
                // ReactiveProperty does not republish an equal value.
                this.slider.value = x.Length;
                this.inputField.text = x;
            });
            // Set before the field and slider listeners are attached, so this first update does
            // not feed back into the property.
            this.textProperty.Value = "hoge";

            this.inputField.onValueChanged.AddListener((s) =>
            {
                this.textProperty.Value = s;
            });

            this.slider.onValueChanged.AddListener((x) =>
            {
                // Example: with text length 5, moving the slider to 8 gives d = 3 and appends 3
                // random characters. Moving it to 2 gives d = -3, and Remove(2) keeps the first 2
                // characters.
                var d = (int)x - this.textProperty.Value.Length;
                if (0 < d)
                {
                    var str = Util.GenerateRandomString(d);
                    this.textProperty.Value += str;
                }
                else if (d < 0)
                {
                    var l = Util.Clip(this.textProperty.Value.Length + d, 0, int.MaxValue);
                    this.textProperty.Value = this.textProperty.Value.Remove(l);
                }
            });
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void UpateOutputView()
        {
            this.createQRCode(this.inputField.text);
        }

        void OnGUI()
        {
            var drawer = LinearLayoutDrawer.Create(10f, 50f);

            LinearLayoutDrawer.SetColor(Color.green);
            drawer.DrawString(string.Format("Input Text Length:\n{0}", this.inputField.text.Length));

            if (this.result != null)
            {
                drawer.Draw();
                drawer.DrawString(string.Format("Parsed QR Data Length:\n{0}", this.result.Length));
                drawer.DrawString(string.Format("Result Head 20 Char:\n{0}", Util.TruncateLongString(this.result, 20)));
                drawer.DrawString(string.Format("Result Tail 20 Char:\n{0}", Util.GetLast(this.result, 20)));
            }
        }

        /// <summary>
        /// Returns at once on empty input. Otherwise it draws a 512-sized QR code into image, saves
        /// that texture as qr.png in the cache, and replaces result with the decoded string that
        /// OnGUI displays.
        /// </summary>
        public void createQRCode(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return;
            }

            // QRコードの作成
            QRCodeWriter.WriteToImage(s, this.image, 512);

            // png化
            TextureUtil.SaveToPngFile(this.image.texture as Texture2D, AppPath.GetCachePath("qr.png"));

            // テクスチャを読み込んでデコードしてみる
            result = QRCodeReader.ReadString(this.image.texture as Texture2D, false);
        }
    }
}
