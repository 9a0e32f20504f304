/*
 * Collects settings for a UI Image (sprite, image type, color, raycast and event-trigger flags)
 * and applies them in Show after the base builder instantiates the prefab. A sprite can be given
 * at once, or lazily as a path plus index that Show loads first, and a size-from-sprite request is
 * then deferred until that load. Chainable setters hide the base ones so calls keep this type.
 * RawImageBuilder reuses this prefab lookup and flag handling.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{

    public class ImageBuilder : UIBuilder
    {
        Sprite sprite;
        Image.Type imageType;
        protected Color color;
        bool hasEventTrigger;
        protected bool nonRaycastTarget;
        string spritePath;
        /// <summary>
        /// Index stored with spritePath for the lazy load. -1 is the default that every setter
        /// passes.
        /// </summary>
        int spriteIndex = -1;
        /// <summary>
        /// Set when SetSizeBySprite is called while a lazy path is pending, so Show resizes after
        /// loading the sprite.
        /// </summary>
        bool willResizeBySprite;

        public ImageBuilder(GameObject prefab = null) : base()
        {
            Init(prefab);
            color = Color.white;
        }
        /// <summary>
        /// With lazy set, only the path and index are stored and the sprite loads in Show.
        /// Otherwise ResourceManager loads it now.
        /// </summary>
        public ImageBuilder(string spritePath, int spriteIndex = -1, bool lazy = false) : base()
        {
            Init();
            if( lazy )
            {
                SetSpriteLazy(spritePath, spriteIndex);
            }
            else
            {
                SetSprite(spritePath, spriteIndex);
            }
            color = Color.white;
        }
        public ImageBuilder(string spritePath, bool lazy) : base()
        {
            Init();
            if (lazy)
            {
                SetSpriteLazy(spritePath);
            }
            else
            {
                SetSprite(spritePath);
            }
            color = Color.white;
        }
        public ImageBuilder(Sprite sprite) : base()
        {
            Init();
            this.sprite = sprite;
            color = Color.white;
        }

        public void SetSprite(Sprite sprite)
        {
            this.sprite = sprite;
        }
        public void SetSprite(string spritePath, int spriteIndex=-1)
        {
            SetSprite(ResourceManager.GetSprite(spritePath, spriteIndex));
        }

        /// <summary>
        /// spriteIndex is stored with the path, and Show loads the lazy path with that index.
        /// </summary>
        public void SetSpriteLazy(string spritePath, int spriteIndex = -1)
        {
            this.spritePath = spritePath;
            this.spriteIndex = spriteIndex;
        }

        public ImageBuilder SetColor(Color color)
        {
            this.color = color;
            return this;
        }
        public void SetColor(float r, float g, float b, float a=1.0f)
        {
            color = new Color(r, g, b, a);
        }

        public void SetAlpha(float a)
        {
            color.a = a;
        }

        /// <summary>
        /// Without a loaded sprite, this only records the request (when a lazy path is set) and
        /// leaves the size alone. With a sprite, the size becomes the sprite rect's pixel size.
        /// </summary>
        public ImageBuilder SetSizeBySprite()
        {
            if (spritePath != null)
            {
                willResizeBySprite = true;
            }
            if (sprite == null)
            {
                return this;
            }

            SetSize(sprite.rect.width, sprite.rect.height);
            return this;
        }

        public void SetSizeBySprite(Vector2 size)
        {
            SetSizeBySprite(size.x, size.y);
        }
        
        /// <summary>
        /// Fits the sprite inside w by h while keeping its aspect ratio. A 200x100 sprite in 50x50
        /// is divided by max(4, 2) = 4, giving 50x25. Without a sprite, the box is used as it is.
        /// </summary>
        public void SetSizeBySprite(float w, float h)
        {
            if ( sprite == null )
            {
                SetSize(w, h);
                return;
            }

            var spriteSize = sprite.rect.size;
            SetSize(spriteSize / Mathf.Max(spriteSize.x / w, spriteSize.y / h));
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new ImageBuilder SetParent(GameObject go) { base.SetParent(go); return this; }
        public new ImageBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new ImageBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }
        public new ImageBuilder SetAnchorMin(float x, float y) { base.SetAnchorMin(x, y); return this; }
        public new ImageBuilder SetAnchorMax(float x, float y) { base.SetAnchorMax(x, y); return this; }
        public new ImageBuilder SetOrigin(TextAnchor anchor) { base.SetOrigin(anchor); return this; }
        public new ImageBuilder SetScale(float w, float h) { base.SetScale(w, h); return this; }

        internal void SetImageType(Image.Type imageType)
        {
            this.imageType = imageType;
        }

        public void SetTiledType()
        {
            SetImageType(Image.Type.Tiled);
        }

        public void SetSlicedType()
        {
            SetImageType(Image.Type.Sliced);
        }

        public void SetEventTrigger(bool set=true)
        {
            hasEventTrigger = set;
        }

        public void NonRaycastTarget(bool nonTarget=true)
        {
            nonRaycastTarget = nonTarget;
        }

        protected virtual GameObject GetDefaultPrefab()
        {
            return ResourceManager.GetPrefab("prefabs/ui/DefaultImage");
        }

        public override GameObject Show()
        {
            // Returns null before creating anything when no prefab can be found.
            if( prefab == null )
            {
                prefab = GetDefaultPrefab();
                if (prefab == null)
                {
                    return null;
                }
            }
            // A lazy path is loaded on every Show, since spritePath is never cleared. The deferred
            // resize runs only after the load so it can read the sprite's rect.
            if( spritePath != null )
            {
                SetSprite(spritePath, spriteIndex);
                if( willResizeBySprite )
                {
                    SetSizeBySprite();
                }
            }
            base.Show();
            var image = go.GetComponent<Image>();
            if (image != null)
            {
                if( sprite != null )
                {
                    // The wrap mode is set on the sprite's texture itself, so every image using
                    // that texture is affected.
                    if (imageType == Image.Type.Tiled)
                    {
                        sprite.texture.wrapMode = TextureWrapMode.Repeat;
                    }
                    image.sprite = sprite;
                    image.type = imageType;
                    Vector4 border = image.sprite.border;
                    // A sprite with nonzero borders is always drawn sliced, overriding the chosen
                    // type, Tiled included.
                    if ( border != Vector4.zero)
                    {
                        image.type = Image.Type.Sliced;
                    }
                }
                image.color = color;
                // This flag only ever turns raycasting off. When it is false, the prefab's setting
                // is kept.
                if( nonRaycastTarget )
                {
                    image.raycastTarget = false;
                }
            }
            // An EventTrigger is added only if the object lacks one, so a prefab's existing
            // trigger is kept.
            if (hasEventTrigger)
            {
                if (go.GetComponent<UnityEngine.EventSystems.EventTrigger>() == null)
                {
                    go.AddComponent<UnityEngine.EventSystems.EventTrigger>();
                }
            }
            return go;
        }
    }
}
