/*
 * An abstract builder for a scroll view whose content is a list of child builders. Items are
 * queued in builders through the Set, Insert, Append and Remove methods. Before the view exists
 * these calls only change the list; once it exists they also create, replace or destroy the
 * matching content objects and keep the ScrollController's page count in step. Show instantiates
 * the view, builds the queued items into its content, and applies background, scrolling and
 * scrollbar options. It leaves item placement to the derived SetLayout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeVo {
    public abstract class UIListBuilder : UIBuilder {
        protected List<UIBuilder> builders;
        /// <summary>
        /// Counts the leading builders entries already processed into content. An index below this
        /// value has been built.
        /// </summary>
        private int created;

        private string bgImage;
        protected RectOffset viewPadding;
        private Color viewColor;
        protected float barSize;
        private bool barHide;
        private bool scrollSnap;

        private bool enableBg;

        private Rect scrollerRect;

        private bool dontDragMove;
        private bool hasEventTrigger;
        private bool childActive;

        private bool enableLabelWrap;

        /// <summary>
        /// This method hides the base Init rather than overriding it, so the base constructor never
        /// runs it. A derived builder must call it before use, since it creates builders and sets
        /// the defaults: bar size 20, a white view, background on and children active.
        /// </summary>
        public void Init(GameObject viewPrefab = null) {
            this.prefab = viewPrefab;
            this.builders = new List<UIBuilder>();
            barSize = 20;
            this.viewColor = Color.white;
            this.enableBg = true;
            this.childActive = true;
        }

        public void SetBgImage(string imagePath) {
            this.bgImage = imagePath;
        }

        public void SetColor(Color color) {
            this.viewColor = color;
        }

        public void SetColor(float r, float g, float b, float a = 1.0f) {
            this.viewColor = new Color(r, g, b, a);
        }

        public void SetAlpha(float a) {
            this.viewColor.a = a;
        }

        public void SetLabelWordWrap() {
            enableLabelWrap = true;
        }

        /// <summary>
        /// Text items get a fixed 100x100 size.
        /// </summary>
        public void SetText(int index, string text) {
            var tb = new TextBuilder(text);
            tb.SetSize(100, 100);
            SetBuilder(index, tb);
        }

        public void InsertText(int index, string text) {
            var tb = new TextBuilder(text);
            tb.SetSize(100, 100);
            InsertBuilder(index, tb);
        }

        public void AppendText(string text) {
            var tb = new TextBuilder(text);
            tb.SetSize(100, 100);
            AppendBuilder(tb);
        }

        public void SetImage(int index, string spritePath) {
            var ib = new ImageBuilder(spritePath);
            ib.SetSizeBySprite();
            SetBuilder(index, ib);
        }

        public void InsertImage(int index, string spritePath) {
            var ib = new ImageBuilder(spritePath);
            ib.SetSizeBySprite();
            InsertBuilder(index, ib);
        }

        public void AppendImage(string spritePath) {
            var ib = new ImageBuilder(spritePath);
            ib.SetSizeBySprite();
            AppendBuilder(ib);
        }

        /// <summary>
        /// The fixed 100x100 size is set after SetSizeBySprite, so it replaces the sprite-based
        /// size. The Append variants keep the sprite size.
        /// </summary>
        public void SetButton(int index, string image, string label, UnityEngine.Events.UnityAction action) {
            var bb = new ButtonBuilder();
            bb.SetImage(image);
            bb.SetSizeBySprite();
            if(label != null) bb.SetLabel(label, enableLabelWrap);
            bb.SetAction(action);
            bb.SetSize(100, 100);
            SetBuilder(index, bb);
        }

        public void SetButton(int index, string label, UnityEngine.Events.UnityAction action) {
            SetButton(index, null, label, action);
        }

        public void InsertButton(int index, string image, string label, UnityEngine.Events.UnityAction action) {
            var bb = new ButtonBuilder();
            bb.SetImage(image);
            bb.SetSizeBySprite();
            if(label != null) bb.SetLabel(label, enableLabelWrap);
            bb.SetAction(action);
            bb.SetSize(100, 100);
            InsertBuilder(index, bb);
        }

        public void InsertButton(int index, string label, UnityEngine.Events.UnityAction action) {
            InsertButton(index, null, label, action);
        }

        /// <summary>
        /// Wraps a parameterless action so that every append path registers through
        /// SetActionWithButton.
        /// </summary>
        public void AppendButton(string image, string label, UnityEngine.Events.UnityAction action) {
            AppendButton(image, label, button => action());
        }

        public void AppendButton(string image, string label, UnityEngine.Events.UnityAction<UnityEngine.UI.Button> action) {
            var bb = new ButtonBuilder();
            bb.SetImage(image);
            bb.SetSizeBySprite();
            if(label != null) bb.SetLabel(label, enableLabelWrap);
            bb.SetActionWithButton(action);
            AppendBuilder(bb);
        }

        public void AppendButton(string label, UnityEngine.Events.UnityAction action) {
            AppendButton(null, label, action);
        }

        public void AppendButton(string label, UnityEngine.Events.UnityAction<UnityEngine.UI.Button> action) {
            AppendButton(null, label, action);
        }

        /// <summary>
        /// Out-of-range indexes are ignored. If the item was already built, its content child at
        /// the same index is detached first, so it stops counting among the content's children
        /// before the deferred Destroy. The new object is then built and moved to that sibling
        /// index.
        /// </summary>
        public virtual void SetBuilder(int index, UIBuilder builder) {
            if(!Util.IsValidIndex(builders, index)) return;
            builders[index] = builder;

            if(go != null && index < created) {
                var sc = go.GetComponentInChildren<ScrollController>(true);
                var target = sc.content.GetChild(index);
                target.parent = null;
                GameObject.Destroy(target.gameObject);

                builder.SetParent(sc.content);
                target = builder.Show<Transform>();
                target.gameObject.SetActive(childActive);
                target.SetSiblingIndex(index);
                if(go.activeSelf) sc.ResetLayout();
            }
        }

        /// <summary>
        /// Insertion at index == created is allowed and adds right after the built items. The new
        /// object is placed at its index, and maxPage and created each grow by one. Layout and
        /// scroll checks run only while the view is active.
        /// </summary>
        public virtual void InsertBuilder(int index, UIBuilder builder) {
            builders.Insert(index, builder);

            if(go != null && index <= created) {
                var sc = go.GetComponentInChildren<ScrollController>(true);
                builder.SetParent(sc.content);
                var obj = builder.Show();
                obj.SetActive(childActive);
                obj.transform.SetSiblingIndex(index);
                if(go.activeSelf) {
                    sc.ResetLayout();
                    CheckScroll(sc);
                }
                sc.maxPage++;
                created++;
            }
        }

        /// <summary>
        /// Once the view exists, the new item is built immediately at the end of content; otherwise
        /// it waits for Show.
        /// </summary>
        public virtual void AppendBuilder(UIBuilder builder) {
            builders.Add(builder);

            if(go != null) {
                var sc = go.GetComponentInChildren<ScrollController>(true);
                builder.SetParent(sc.content);
                var obj = builder.Show();
                obj.SetActive(childActive);
                if(go.activeSelf) {
                    sc.ResetLayout();
                    CheckScroll(sc);
                }
                sc.maxPage++;
                created++;
            }
        }

        /// <summary>
        /// Returns false for any index outside the list, including -1 from the overload below when
        /// the builder is absent. When a built item is removed, the current page is wrapped into
        /// the new page range: with page 5 and maxPage reduced to 4, (5 - 1) % 4 + 1 gives 1.
        /// </summary>
        public virtual bool RemoveBuilder(int index) {
            if(index >= 0 && index < builders.Count) {
                builders.RemoveAt(index);

                if(go != null && index < created) {
                    var sc = go.GetComponentInChildren<ScrollController>(true);
                    var target = sc.content.GetChild(index);
                    target.parent = null;
                    GameObject.Destroy(target.gameObject);
                    if(go.activeSelf) sc.ResetLayout();
                    sc.maxPage = Util.Dec(sc.maxPage, 1, int.MaxValue);
                    sc.page = (sc.page - 1) % sc.maxPage + 1;
                    created--;
                }
                return true;
            } else return false;
        }

        public bool RemoveBuilder(UIBuilder builder) {
            return RemoveBuilder(builders.IndexOf(builder));
        }

        public UIBuilder GetBuilder(int index) {
            return builders[index];
        }

        public int GetBuilderCount() {
            return builders.Count;
        }

        public void SetPadding(RectOffset padding) {
            this.viewPadding = padding;
        }

        public void SetPadding(int left, int right, int top, int bottom) {
            this.viewPadding = new RectOffset(left, right, top, bottom);
        }

        public void SetBarSize(int s) {
            barSize = s;
        }

        public void ScrollBarHide(bool hide = true) {
            barHide = hide;
        }

        public void ScrollSnap(bool snap = true) {
            scrollSnap = snap;
        }

        public void DisableBg(bool disable = true) {
            enableBg = !disable;
        }

        public void SetScrollerRect(Rect rect) {
            this.scrollerRect = rect;
        }

        public void SetScrollerRect(Vector2 position, Vector2 size) {
            this.scrollerRect = new Rect(position, size);
        }

        public void SetScrollerRect(float x, float y, float w, float h) {
            this.scrollerRect = new Rect(x, y, w, h);
        }

        public void DontDragMove(bool dontMove = true) {
            this.dontDragMove = dontMove;
        }

        public void SetEventTrigger(bool setTrigger = true) {
            this.hasEventTrigger = setTrigger;
        }

        /// <summary>
        /// Derived classes place the content items within the scroller rect that Show passes in.
        /// </summary>
        protected abstract void SetLayout(ScrollController sc, Rect rect);

        /// <summary>
        /// A hook called after items are added to an active view; it does nothing by default.
        /// </summary>
        protected virtual void CheckScroll(ScrollController sc, Rect rect) { }
        protected void CheckScroll(ScrollController sc) {
            CheckScroll(sc, sc.GetComponent<RectTransform>().rect);
        }

        /// <summary>
        /// Builds every pending entry in order. Null entries create no object but still advance
        /// created.
        /// </summary>
        protected virtual void CreateChild(RectTransform content) {
            while(created < builders.Count) {
                if(builders[created] != null) {
                    builders[created].SetParent(content);
                    var obj = builders[created].Show();
                    obj.SetActive(childActive);
                }
                created++;
            }
        }

        /// <summary>
        /// Builds the view hidden. The childActive value applies to items added through Set, Insert
        /// or Append before Show, which resets it to true.
        /// </summary>
        public GameObject PreLoad(bool childActive = true) {
            CreateObject();
            go.SetActive(false);
            this.childActive = childActive;
            return go;
        }

        /// <summary>
        /// The first call sets the scroll view prefab default, resets created, and builds through
        /// the base Show, which also creates the base children. Later calls only reapply transform
        /// settings to the existing object.
        /// </summary>
        private void CreateObject() {
            if(go == null) {
                if(this.prefab == null) this.prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultScrollView");
                created = 0;
                base.Show();
            } else {
                InitTransform(go);
            }
        }

        /// <summary>
        /// Show can be called again: the object is reused, only unbuilt items are created, and
        /// options are applied anew. The scroller first takes the view's size, then scrollerRect
        /// overrides it when that rect is not all zero.
        /// </summary>
        public override GameObject Show() {
            //Prefabからのインスタンス化
            CreateObject();

            //親サイズの取得
            var re = go.GetComponent<RectTransform>();
            // Requires a ScrollController somewhere under the view, inactive ones included, since
            // its content hosts the items.
            var scrollController = go.GetComponentInChildren<ScrollController>(true);
            var sr = scrollController.GetComponent<RectTransform>();

            //新しいサイズとして設定
            sr.sizeDelta = re.sizeDelta;

            //子のインスタンス化し、式で入った順にLayoutGroup内に追加
            childActive = true;
            CreateChild(scrollController.content);

            go.SetActive(true);

            //背景はデフォルトで登録
            var image = go.GetComponent<Image>();
            // Assumes the view root has an Image; a disabled background removes that component
            // entirely.
            if(!enableBg) {
                GameObject.Destroy(image);
            } else {
                if(bgImage != null) {
                    image.sprite = ResourceManager.GetSprite(bgImage);
                    // A non-zero sprite border means nine-slice data exists, so the image is drawn
                    // sliced to keep its corners unstretched.
                    var border = image.sprite.border;
                    //スライス設定があるなら
                    if(border != Vector4.zero) {
                        //スライス表示
                        image.type = Image.Type.Sliced;
                    }
                }
                image.color = viewColor;
            }

            //イベントトリガー
            if(hasEventTrigger) {
                if(go.GetComponent<EventTrigger>() == null) go.AddComponent<EventTrigger>();
            }

            if(scrollSnap) scrollController.scrollSnap = true;
            if(dontDragMove) scrollController.dontDragMove = true;
            // Sets one page per entry in builders, null entries included.
            scrollController.maxPage = builders.Count;

            //スクロールエリアを外部から設定
            if(scrollerRect != Rect.zero) {
                sr.sizeDelta = scrollerRect.size;
                sr.anchoredPosition = scrollerRect.position;
            }

            // Padding defaults to zero before SetLayout reads it.
            if(viewPadding == null) viewPadding = new RectOffset(0, 0, 0, 0);
            SetLayout(scrollController, sr.rect);

            //バーを実装するか？
            if(barHide) {
                //バーを非表示
                if(scrollController.horizontalScrollbar != null) {
                    GameObject.Destroy(scrollController.horizontalScrollbar.gameObject);
                    scrollController.horizontalScrollbar = null;
                }
                if(scrollController.verticalScrollbar != null) {
                    GameObject.Destroy(scrollController.verticalScrollbar.gameObject);
                    scrollController.verticalScrollbar = null;
                }
            } else {
                // This branch needs both scrollbars present, and each bar's x size becomes
                // barSize. The root grows by barSize when the room the builder's size leaves
                // around the scroller is smaller than barSize. For example, with size (300, 200),
                // a 300x200 scroller and barSize 20, a horizontal view gets 20 extra height. size
                // is zero unless SetSize was called.
                var hRect = scrollController.horizontalScrollbar.GetComponent<RectTransform>();
                hRect.sizeDelta = new Vector2(barSize, hRect.sizeDelta.y);
                //サイズ変更
                if(scrollController.horizontal && size.y - sr.sizeDelta.y < barSize) {
                    re.sizeDelta += new Vector2(0, barSize);
                }
                //表示・非表示
                hRect.gameObject.SetActive(scrollController.horizontal);

                var vRect = scrollController.verticalScrollbar.GetComponent<RectTransform>();
                vRect.sizeDelta = new Vector2(barSize, vRect.sizeDelta.y);
                // The width check also subtracts scrollerRect.xMin. Unlike the height check, it
                // does not depend on vertical scrolling being enabled.
                if(size.x - sr.sizeDelta.x - this.scrollerRect.xMin < barSize) {
                    re.sizeDelta += new Vector2(barSize, 0);
                }
                vRect.gameObject.SetActive(scrollController.vertical);
            }
            return go;
        }
    }
}
