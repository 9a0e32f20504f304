/*
 * Extends the image builder to show a RawImage with a Texture2D, loaded by FileUtil.LoadPng either
 * at once or lazily in Show. Show first loads a pending path and runs any deferred resize. It then
 * calls the image builder's Show, which instantiates the default raw-image prefab, and finally
 * sets the texture, color and raycast flag on the RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{

    public class RawImageBuilder : ImageBuilder
    {
        Texture2D texture;
        string texturePath;
        bool willResizeByTexture;
        float willResizeW;
        float willResizeH;

        public RawImageBuilder(GameObject prefab = null) : base(prefab)
        {
        }
        public RawImageBuilder(Texture2D texture) : base()
        {
            Init();
            color = Color.white;
            this.texture = texture;
        }
        public RawImageBuilder( string resourcePath, bool lazy=false) : base()
        {
            Init();
            color = Color.white;
            SetTexture(resourcePath, lazy);
        }

        protected override GameObject GetDefaultPrefab()
        {
            return ResourceManager.GetPrefab("prefabs/ui/DefaultRawImage");
        }
        public RawImageBuilder SetTexture(Texture2D t)
        {
            texture = t;
            return this;
        }
        public void SetTexture(string resourcePath, bool lazy = false)
        {
            if (lazy)
            {
                texturePath = resourcePath;
            }
            else
            {
                SetTexture(FileUtil.LoadPng(resourcePath));
            }
        }

        /// <summary>
        /// With a lazy path pending, this records the request for Show. The size is set now only if
        /// a texture is already present.
        /// </summary>
        public void SetSizeByTexture()
        {
            if (texturePath != null)
            {
                willResizeByTexture = true;
            }
            if (texture == null)
            {
                return;
            }

            SetSize(texture.width, texture.height);
        }

        public void SetSizeByTexture(Vector2 size)
        {
            SetSizeByTexture( size.x, size.y);
        }

        /// <summary>
        /// Fits the texture in w by h while keeping its aspect ratio. A 400x200 texture in 100x100
        /// is divided by max(4, 2) = 4, giving 100x50. With a lazy path pending, the box is stored
        /// for Show instead.
        /// </summary>
        public RawImageBuilder SetSizeByTexture(float w, float h)
        {
            if( texturePath != null)
            {
                willResizeByTexture = true;
                willResizeW = w;
                willResizeH = h;
                return this;
            }

            if (texture == null)
            {
                SetSize(w, h);
                return this;
            }

            SetSize(new Vector2( texture.width, texture.height) / Mathf.Max(texture.width / w, texture.height / h));
            return this;
        }

        // Inherited setters that chains call, returning this builder so the chain can go on.
        public new RawImageBuilder SetName(string s) { base.SetName(s); return this; }
        public new RawImageBuilder SetOrigin(TextAnchor anchor) { base.SetOrigin(anchor); return this; }
        public new RawImageBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new RawImageBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }


        public override GameObject Show()
        {
            if (texturePath != null)
            {
                SetTexture(texturePath);
                // The path is cleared before the resize calls because the two-argument resize
                // would otherwise only store the box again. Clearing it also lets a second Show
                // reuse the loaded texture.
                texturePath = null;
                if (willResizeByTexture)
                {
                    // A stored box of zero on either axis falls back to the texture's own pixel
                    // size.
                    if ( willResizeW != 0 && willResizeH != 0)
                    {
                        SetSizeByTexture(willResizeW, willResizeH);
                    }
                    else
                    {
                        SetSizeByTexture();
                    }
                }
            }

            var go = base.Show();
            var image = go.GetComponent<RawImage>();
            if (image != null)
            {
                if (texture != null)
                {
                    image.texture = texture;
                }
                // Color and the raycast flag are set again here because ImageBuilder.Show applies
                // them only to an Image component.
                image.color = color;
                if (nonRaycastTarget)
                {
                    image.raycastTarget = false;
                }
            }
            return go;
        }
    }
}
