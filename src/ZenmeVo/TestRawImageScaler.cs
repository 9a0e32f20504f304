/*
 * Shows one PNG from a sequentially numbered file set in a RawImage and lets the user move, scale,
 * resample and split it. Start creates the file manager, builds the menu, loads file 0 and resets
 * the transform, in that order, because the button handlers and LoadImage read snf and image.
 * Update applies pinch and drag to the image's RectTransform unless the file picker is open. OnGUI
 * prints the current index, the sizes, the position and the scale each frame. currentImageId is
 * the shared cursor: LoadImage(int) sets it, the arrow buttons derive the next id from it, and a
 * UniRx watch copies its path into a label.
 */
using UnityEngine;
using System;
using System.IO;
using Object = UnityEngine.Object;
using UniRx;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ZenmeVo
{
    using Anchan828;
    using com.valmeto.lib.core;
    using System.Runtime.InteropServices;
    using UnityEngine.Rendering;
    
    public class TestRawImageScaler : MonoBehaviour
    {
        private const float DefaultOrthographicSize =  3.0f;
        /// <summary>
        /// Index into snf of the file last requested. LoadImage(int) assigns it before loading, so
        /// it changes even when that file fails to load.
        /// </summary>
        private int currentImageId = 0;
        /// <summary>
        /// True while the file picker is open, so drags and pinches on the picker do not also move
        /// the image.
        /// </summary>
        private bool isRunningMenu = false;
        private RawImage image;
        SequentiallyNumberedFile snf;
        
        void Start()
        {
            snf = FileUtil.CreatePrivateQrFileManager();
            
            InitUi();
            LoadImage(0);
            ResetPosition();
        }
        
        void Update()
        {
            if (isRunningMenu)
                return;

            
            if (Singleton<GameInput>.Instance.IsPinching()) {
                // The pinch delta is damped to a scale step: a delta of 10 adds 0.3 to both the x
                // and y scale, and z is left as is. Nothing here bounds the resulting scale.
                float v = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude() * 0.03f;
                image.rectTransform.localScale +=  new Vector3(v, v, 0.0f);
            }
            else if (Singleton<GameInput>.Instance.IsButton(0)) {
                float speedLv = 0.25f;
                speedLv = 1.0f;
                float dx = Singleton<GameInput>.Instance.GetDx() * speedLv;
                float dy = Singleton<GameInput>.Instance.GetDy() * speedLv;
                float dz = 0.0f;
                // A drag moves the image by the raw input deltas. Because this branch comes after
                // the pinch branch, a pinch takes priority over a held button in the same frame.
                image.rectTransform.Translate(new Vector3(dx, dy, dz));
            } 
        }
        
        void OnGUI()
        {
            LinearLayoutDrawer d = LinearLayoutDrawer.Create();
            d.Draw();
            d.Draw();
            
            d.DrawStringf("current:{0}/{1}", this.currentImageId, snf.GetFileCount());
            
            // Guarded in case the image has not been built yet, and the texture line also needs a
            // loaded PNG.
            if (image != null) {
                var rt = image.transform as RectTransform;
                d.DrawStringf("image size: {0}, {1}", rt.sizeDelta.x, rt.sizeDelta.y);
                if (image.texture != null) {
                    d.DrawStringf("sprite size: {0}, {1}", image.texture.width, image.texture.height);    
                }
                d.DrawStringf("pos: {0}", rt.localPosition);
                d.DrawStringf("scale: {0}", rt.localScale);
            }
        }

        
        private void InitUi()
        {
            RawImageBuilder b1 = new RawImageBuilder((GameObject)null);
            image = b1.Show<RawImage>();

            // Menu
            ButtonBuilder.SetDefaultSize(100, 100);
            // One ButtonBuilder is reused for every button below. Each Show uses the parent,
            // label, action and auto-click setting set most recently, so the ResetAutoClick calls
            // matter wherever a button must fire only once.
            ButtonBuilder b0;
            LayoutGroupBuilder layout = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            layout.SetPosition(-5, -5);
            layout.SetOrigin(TextAnchor.UpperRight);
            layout.SetChildAlignment(TextAnchor.UpperRight);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp = layout.Show();
            
            b0 = new ButtonBuilder();
            b0.SetParent(lGrp);
            b0.SetLabel("画像切替");
            b0.SetAction(() => {
                // Input is paused before the picker opens and resumed only in its callback. The
                // picked index then goes through LoadImage(int), which also moves the cursor.
                this.isRunningMenu = true;

                snf.OpenFiler(x => {
                    this.isRunningMenu = false;
                    this.LoadImage(x); 
                });
            });
            b0.Show();
            
            // Scroll left/right
            layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            layout.SetParent(lGrp);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp1 = layout.Show();
            
            b0.SetParent(lGrp1);
            b0.SetLabel("←");
            // Reset so that the arrow buttons do not inherit an auto-click setting. The zoom
            // buttons below turn press-repeat on with SetAutoClickByPress.
            b0.ResetAutoClick();
            b0.SetAction(() => {
                // The range passed is 0 to count-1. With 5 files the bounds are 0 and 4, and an
                // empty set gives the range 0 to -1.
                var newId = Util.Decr(this.currentImageId, 0, this.snf.GetFileCount() - 1); 
                this.LoadImage(newId);
            });
            b0.Show();
            
            b0.SetLabel("→");
            b0.SetAction(() => {
                var newId = Util.Incr(this.currentImageId, 0, this.snf.GetFileCount() - 1);
                this.LoadImage(newId);
            });
            b0.Show();

            layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            layout.SetParent(lGrp);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp2 = layout.Show();

            b0.SetParent(lGrp2);
            b0.SetLabel("縮小");
            // Turns on repeat-while-pressed for both zoom buttons. Each repeat changes the scale
            // by 0.1, the same step as one click.
            b0.SetAutoClickByPress(5, 10);
            b0.SetAction(() => {
                var rectTransform = this.image.transform as RectTransform;
                rectTransform.localScale -= new Vector3(0.1f, 0.1f, 0.0f);
            });
            b0.Show();
            b0.SetLabel("拡大");
            b0.SetAutoClickByPress(5, 10);
            b0.SetAction(() => {
                var rectTransform = this.image.transform as RectTransform;
                rectTransform.localScale += new Vector3(0.1f, 0.1f, 0.0f);
            });
            b0.Show();

            layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            layout.SetParent(lGrp);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp3 = layout.Show();
            
            b0.SetParent(lGrp3);
            // Repeat is turned off again so the resize, split and reset buttons fire once per
            // click.
            b0.ResetAutoClick();
            b0.SetLabel("Resize\n1/2");
            b0.SetAction(() => {
                // The pixel array is only tested for null here. A null result ends the handler
                // before the texture is resampled.
                Color32[] pixels = TextureUtil.GetPixels32(this.image);
                if (pixels == null)
                    return;
                
                int width = this.image.texture.width;
                int height = this.image.texture.height;
                
                // Integer halving drops odd remainders: a 513x301 texture becomes 256x150, so
                // halving and then doubling need not give back the first size.
                int newWidth = width / 2;
                int newHeight = height / 2;
                
                // ResizeToTextureSize runs after resampling, so the RawImage rect is sized from
                // the new width and height rather than the old ones.
                TextureScale.Point(this.image.texture as Texture2D, newWidth, newHeight);
                TextureUtil.ResizeToTextureSize(this.image);
            });
            b0.Show();
            
            b0.SetLabel("Resize\n*2");
            b0.SetAction(() => {
                Color32[] pixels = TextureUtil.GetPixels32(this.image);
                if (pixels == null)
                    return;
                
                int width = this.image.texture.width;
                int height = this.image.texture.height;
                
                // Doubling turns 300x200 into 600x400. Each press quadruples the pixel count, so
                // repeated presses grow memory quickly.
                int newWidth = width * 2;
                int newHeight = height * 2;
                
                TextureScale.Point(this.image.texture as Texture2D, newWidth, newHeight);
                TextureUtil.ResizeToTextureSize(this.image);
            });
            b0.Show();

            // Moved back to the vertical group so the split and reset buttons stack under the rows
            // instead of joining the resize row.
            b0.SetParent(lGrp);
            b0.ResetAutoClick();
            b0.SetLabel("4分割");
            b0.SetAction(() => {
				CreateCropImages();
            });
            b0.Show();
            
            b0.SetLabel("リセット");
            b0.SetAction(() => {
                this.ResetPosition();
            });
            b0.Show();
            
            TextBuilder tb0 = new TextBuilder(null);
            tb0.SetOrigin(TextAnchor.LowerRight);
            tb0.SetPosition(-5, 10);
            tb0.SetColor(Color.white);
            tb0.SetAlinment(TextAnchor.LowerRight);
            tb0.SetFontSize(20);
            tb0.SetText("path/to/file");
            Text text = tb0.Show<Text>();
            
            // ObserveEveryValueChanged checks currentImageId every frame and emits when the value
            // differs, including a first value on subscribe. The label therefore shows the path of
            // the requested file. The subscription is tied to the label's GameObject.
            text.gameObject.ObserveEveryValueChanged(_ => this.currentImageId).Subscribe(_ =>  {
                text.text = this.snf.GetFilePath(this.currentImageId);
            });
        }

		// 画像を分割して、４つ表示する
		void CreateCropImages() { 
			// As in the resize handlers, a null pixel array stops the split before any panel is
			// made.
			Color32[] pixels = TextureUtil.GetPixels32(this.image);
			if (pixels == null)
				return;
			
			int width = this.image.texture.width;
			int height = this.image.texture.height;
			
			// 小さく表示するためのマスクを作成
			var pb0 = new PanelBuilder();
			// Clicking the panel removes it. The four tiles are parented to it, so they go with
			// it.
			pb0.WillDestroyOnClick(true);
			GameObject panel = pb0.Show();

			Texture2D tex;
			RawImageBuilder b1;

			b1 = new RawImageBuilder((GameObject)null);
			// Each call crops a half-width, half-height block starting at the given x and y. For a
			// 301x201 texture each tile is 150x100, and the last column and row are left out.
			// Tiles that start at y=0 are anchored to the lower corners, so row 0 is treated as
			// the bottom of the image.
			tex = TextureUtil.CropToTexture(pixels, width, height, 0, 0, width / 2, height / 2);
			b1.SetTexture(tex);
			b1.SetSizeByTexture(256, 256);
			b1.SetParent(panel);
			b1.SetOrigin(TextAnchor.LowerLeft);
			b1.Show();
			
			b1 = new RawImageBuilder((GameObject)null);
			tex = TextureUtil.CropToTexture(pixels, width, height, 0, height / 2, width / 2, height / 2);
			b1.SetTexture(tex);
			b1.SetSizeByTexture(256, 256);
			b1.SetParent(panel);
			b1.SetOrigin(TextAnchor.UpperLeft);
			b1.Show();
			
			b1 = new RawImageBuilder((GameObject)null);
			tex = TextureUtil.CropToTexture(pixels, width, height, width / 2, 0, width / 2, height / 2);
			b1.SetTexture(tex);
			b1.SetSizeByTexture(256, 256);
			b1.SetParent(panel);
			b1.SetOrigin(TextAnchor.LowerRight);
			b1.Show();
			
			b1 = new RawImageBuilder((GameObject)null);
			tex = TextureUtil.CropToTexture(pixels, width, height, width / 2, height / 2, width / 2, height / 2);
			b1.SetTexture(tex);
			b1.SetSizeByTexture(256, 256);
			b1.SetParent(panel);
			b1.SetOrigin(TextAnchor.UpperRight);
			b1.Show();
		}

        /// <summary>
        /// Puts the image back at its parent's origin at scale 1 and leaves rotation unchanged. The
        /// null guard covers a call made before InitUi has built the image.
        /// </summary>
        void ResetPosition() { 
            if (this.image == null)
                return;
            
            var rt = this.image.transform as RectTransform;
            rt.localPosition = Vector3.zero;
            rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
       
        /// <summary>
        /// A PNG that fails to load leaves the previous texture and size in place and returns
        /// false. The callers here ignore the result.
        /// </summary>
        bool LoadImage(string path) { 
            Texture t = FileUtil.LoadPng(path);
            if (t == null)
                return false;
            
            image.texture = t;
            TextureUtil.ResizeToTextureSize(image);
            return true;
        }
        
        bool LoadImage(int id) {
            string path = this.snf.GetFilePath(id);
            // The cursor moves before loading, so the index label and arrow buttons follow the
            // requested id even when LoadImage(string) returns false.
            this.currentImageId = id;
            return LoadImage(path);
        }
    }
}
