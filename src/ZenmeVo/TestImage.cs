/*
 * Shows images from ImageId.all, or a PNG picked from the cache directory, in one UI Image that
 * can be moved and scaled by hand. Pinches scale the image and drags move it unless a picker menu
 * is open; buttons step through ids, scale in steps of 0.1 and reset position and scale. LoadImage
 * is the only place currentImageId changes, and the bottom-right label watches it to show the
 * current id name. currentTex follows whichever texture was last applied.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;

namespace ZenmeVo
{
    /// <summary>
    /// 画像のテストを行うコンポーネント
    /// </summary>
    public class TestImage : MonoBehaviour
    {
        /// <summary>
        /// デフォルトのカメラズーム値 ビューポートサイズ
        /// </summary>
        const float DefaultOrthographicSize = 3f;

        int currentImageId;

        /// <summary>
        /// Set while the image picker is open so gestures do not move the image behind it.
        /// </summary>
        bool isRunningMenu;

        Image image;

        /// <summary>
        /// 現在のテクスチャ
        /// </summary>
        public Texture2D currentTex;

        void Start()
        {
            // InitUi must run first: it creates the Image without which LoadImage and
            // ResetPosition return early.
            InitUi();
            LoadImage(0);
            ResetPosition();
        }

        void Update()
        {
            if (this.isRunningMenu)
            {
                return;
            }

            if (GameInput.Instance.IsPinching())
            {
                float d = GameInput.Instance.GetDeltaPinchMagnitude();
                d *= 0.03f;
                // A pinch delta of 10 adds 0.3 to the x and y scale; z is left unchanged.
                image.rectTransform.localScale += new Vector3(d, d, 0);
            }
            else if (GameInput.Instance.IsButton())
            {
                // Drag deltas are scaled by 1, so the image moves one to one with the drag.
                float d = 1f;
                float x = GameInput.Instance.GetDx();
                float y = GameInput.Instance.GetDy();
                x *= d;
                y *= d;
                float z = 0f;
                image.rectTransform.Translate(new Vector3(x, y, z));
            }
        }

        void OnGUI()
        {
            var d = LinearLayoutDrawer.Create();
            d.Draw();
            d.Draw();
            d.DrawStringf("current:{0}/{1}", this.currentImageId, ImageId.all.Length);
            if (this.image != null)
            {
                var r = this.image.transform as RectTransform;
                d.DrawStringf("image size: {0}, {1}", r.sizeDelta.x, r.sizeDelta.y);
                d.DrawStringf("sprite size: {0}, {1}", this.image.sprite.rect.width, this.image.sprite.rect.height);
                d.DrawStringf("pos: {0}", r.localPosition);
                d.DrawStringf("scale: {0}", r.localScale);
            }
        }

        #region UI
        void InitUi()
        {
            var i = new ImageBuilder();
            this.image = i.Show<Image>();

            ButtonBuilder.SetDefaultSize(100, 100);
            ButtonBuilder b;

            var group = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            group.SetPosition(-5, -5);
            group.SetOrigin(TextAnchor.UpperRight);
            group.SetChildAlignment(TextAnchor.UpperRight);
            group.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent = group.Show();

            b = new ButtonBuilder();
            b.SetParent(parent);
            b.SetLabel("画像切替");
            b.SetAction(() => {
                this.isRunningMenu = true;
                UIUtil.OpenImageIdList(delegate (int index, int imageId) {
                    this.isRunningMenu = false;
                    // A negative id from the picker is ignored and the current image stays.
                    if (imageId < 0)
                    {
                        return;
                    }
                    this.LoadImage(imageId);
                });
            });
            b.Show();

            b.SetLabel("ファイラー");
            b.SetAction(() => {
                // The chosen PNG is shown as a sprite with a centred pivot and the Image sized to
                // its pixels; this path changes neither currentImageId nor the label.
                Filer.Instance.Open(new Color(0, 0, 0, 0.9f), AppPath.GetCacheDirectory(), delegate(string path0) {
                    var tex = FileUtil.LoadPng(path0);
                    this.currentTex = tex;
                    this.image.sprite = Sprite.Create(
                        tex,
                        new Rect(0, 0, tex.width, tex.height),
                        new Vector2(0.5f, 0.5f)
                    );
                    UIUtil.SetUiSize(image, tex.width, tex.height);
                });
            });
            b.Show();

            var group0 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            group0.SetParent(parent);
            group0.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent0 = group0.Show();
            b.SetParent(parent0);

            b.SetLabel("←");
            // Holding an arrow repeats the step; the bounds 0 and Length-1 are passed to Util.Decr
            // and Util.Incr.
            b.SetAutoClickByPress(5, 10);
            b.SetAction(() =>
            {
                int index = Util.Decr(this.currentImageId, 0, ImageId.all.Length - 1);
                this.LoadImage(index);
            });
            b.Show();

            b.SetLabel("→");
            b.SetAutoClickByPress(5, 10);
            b.SetAction(() =>
            {
                int index = Util.Incr(this.currentImageId, 0, ImageId.all.Length - 1);
                this.LoadImage(index);
            });
            b.Show();

            var group1 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            group1.SetParent(parent);
            group1.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent1 = group1.Show();
            b.SetParent(parent1);

            b.SetLabel("縮小");
            b.SetAutoClickByPress(5, 10);
            b.SetAction(() => {
                RectTransform r = this.image.transform as RectTransform;
                // Each press takes 0.1 off the x and y scale, so from 1 ten presses reach 0; z
                // stays because the vector's z is 0.
                r.localScale -= new Vector3(0.1f, 0.1f);
            });
            b.Show();

            b.SetLabel("拡大");
            b.SetAutoClickByPress(5, 10);
            b.SetAction(() => {
                RectTransform r = this.image.transform as RectTransform;
                r.localScale += new Vector3(0.1f, 0.1f);
            });
            b.Show();

            b.SetParent(parent);
            // Auto-click is cleared so reset fires once per press.
            b.ResetAutoClick();
            b.SetLabel("リセット");
            b.SetAction(() => {
                this.ResetPosition();
            });
            b.Show();

            var t = new TextBuilder();
            t.SetOrigin(TextAnchor.LowerRight);
            t.SetPosition(-5, 10);
            t.SetColor(Color.white);
            t.SetAlinment(TextAnchor.LowerRight);
            t.SetFontSize(20);
            t.SetText("path/to/file");
            UnityEngine.UI.Text text = t.Show<UnityEngine.UI.Text>();

            // The label is rewritten whenever currentImageId changes, showing that entry of
            // ImageId.all.
            text.gameObject
                .ObserveEveryValueChanged(_ => this.currentImageId)
                .Subscribe(_ =>
                {
                    text.text = ImageId.all[this.currentImageId];
                });
        }

        /// <summary>
        /// Moves the image back to its parent's origin at unit scale.
        /// </summary>
        void ResetPosition()
        {
            if (this.image == null)
            {
                return;
            }

            RectTransform r = this.image.transform as RectTransform;
            r.localPosition = Vector3.zero;
            r.localScale = new Vector3(1, 1, 1);
        }
        #endregion
        #region Loader

        /// <summary>
        /// Returns false and changes nothing when the Image is missing, the index is out of range
        /// or the sprite cannot be loaded.
        /// </summary>
        bool LoadImage(int id)
        {
            if (this.image == null)
            {
                return false;
            }

            if (!Util.IsValidIndex(ImageId.all, id))
            {
                return false;
            }

            var iid = ImageId.all[id];
            var sprite = ResourceManager.GetSprite(iid);
            if (sprite == null)
            {
                return false;
            }

            this.image.sprite = sprite;
            // Resizing happens after the sprite is swapped, so it works from the new texture.
            TextureUtil.ResizeToTextureSize(this.image);

            // The id and currentTex are updated only after every check has passed.
            this.currentImageId = id;
            this.currentTex = this.image.sprite.texture;

            return true;
        }
        #endregion
    }
}
