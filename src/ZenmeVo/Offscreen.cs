/*
 * Wraps an off-screen camera and canvas, both obtained from Util, together with a RenderTexture
 * that the camera renders into, so UI placed on the canvas can be captured as a Texture2D. The
 * constructor fetches the camera first because InitRenderTexture assigns the texture to it.
 * BecomeParent moves a UIBuilder's elements onto the canvas, and CreateTexture2d reads the texture
 * back either at once or, through a coroutine, after the frame ends. Dispose releases the texture
 * and asks Util to destroy the camera and canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ZenmeVo
{
    /// <summary>
    /// オフスクリーンレンダリングクラス
    /// </summary>
    public class Offscreen
    {
        private Camera camera;
        private Canvas canvas;
        private RenderTexture renderTexture;

        public Offscreen(int width, int height, int depth = 24)
        {
            Init();
            InitRenderTexture(width, height, depth);
        }

        public Camera Camera { get { return this.camera; } }
        public Canvas Canvas { get { return this.canvas; } }
        /// <summary>
        /// Width and Height report -1 once Dispose has released the texture.
        /// </summary>
        public int Width { get { return this.renderTexture == null ? -1 : this.renderTexture.width; } }
        public int Height { get { return this.renderTexture == null ? -1 : this.renderTexture.height; } }
        
        /// <summary>
        /// 平行投影のカメラビューの高さ
        /// </summary>
        public float OrthographicSize
        {
            get
            {
                // After Dispose the camera field is null, so reads give 0 and writes are ignored.
                if (this.camera == null)
                {
                    return 0f;
                }

                return this.camera.orthographicSize;
            }

            set
            {
                if (this.camera == null)
                {
                    return;
                }

                this.camera.orthographicSize = value;
            }
        }

        private void InitRenderTexture(int width, int height, int depth)
        {
            // Any earlier texture is released first, so the camera is never left bound to an old
            // one.
            DisposeTexture();

            this.renderTexture = new RenderTexture(width, height, depth);
            this.camera.targetTexture = this.renderTexture;
            // Point filtering samples the texture without smoothing between neighbouring pixels.
            this.renderTexture.filterMode = FilterMode.Point;
        }

        private void Init()
        {
            this.camera = Util.GetOffscreenCamera(true);
            this.canvas = Util.GetOffscreenCanvas(true);
        }

        public void Dispose()
        {
            DisposeTexture();

            if (this.camera != null)
            {
                this.camera = null;
                Util.DestroyOffscreenCamera();
            }

            if (this.canvas != null)
            {
                this.canvas = null;
                Util.DestroyOffscreenCanvas();
            }
        }

        private void DisposeTexture()
        {
            if (this.renderTexture != null)
            {
                if (this.camera != null)
                {
                    // The camera is detached before Release so that it no longer targets the
                    // released texture.
                    this.camera.targetTexture = null;
                }
                this.renderTexture.Release();
                this.renderTexture = null;
            }
        }

        /// <summary>
        /// 指定したUIBuilderの親を自レンダーテクスチャのCanvasに設定する。
        /// SetParentする前にエレメントが生成されていないと親子関係を設定できないので注意。
        /// </summary>
        /// <param name="builder"></param>
        public void BecomeParent(UIBuilder builder)
        {
            builder.SetParent(this.canvas);
        }

        public Texture2D CreateTexture2d(TextureFormat format)
        {
            // The -1 width and height are passed unchanged to
            // TextureUtil.RenderTextureToTexture2d, matching the defaults of the other overload.
            return TextureUtil.RenderTextureToTexture2d(this.renderTexture, -1, -1, format);
        }

        public Texture2D CreateTexture2d(int width = -1, int height = -1, TextureFormat format = TextureFormat.RGBA32)
        {
            return TextureUtil.RenderTextureToTexture2d(this.renderTexture, width, height, format);
        }

        public void CreateTexture2d(
            MonoBehaviour mb, UnityAction<Texture2D> action, int width = -1, int height = -1, TextureFormat format = TextureFormat.RGBA32)
        {
            // The coroutine runs on mb, so it stops if mb's GameObject is deactivated or destroyed
            // before the frame ends.
            mb.StartCoroutine(CraeteTexture2dCoroutine(action, width, height, format));
        }

        public IEnumerator CraeteTexture2dCoroutine(
            UnityAction<Texture2D> action, int width = -1, int height = -1, TextureFormat format = TextureFormat.RGBA32)
        {
            // Waiting for the end of the frame lets the camera finish rendering before the pixels
            // are read. The texture is still created even when action is null.
            yield return new WaitForEndOfFrame();

            var tex = TextureUtil.RenderTextureToTexture2d(this.renderTexture, width, height, format);

            if (action != null)
            {
                action(tex);
            }
        }

        public IEnumerator CraeteTexture2dCoroutine(UnityAction<Texture2D> action, TextureFormat format)
        {
            yield return new WaitForEndOfFrame();

            var tex = TextureUtil.RenderTextureToTexture2d(this.renderTexture, -1, -1, format);

            if (action != null)
            {
                action(tex);
            }
        }
    }
}
