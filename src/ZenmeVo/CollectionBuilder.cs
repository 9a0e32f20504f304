/*
 * Builds a horizontally paged scroll view from a list of child UI builders, opening at a chosen
 * page and adding left and right arrow buttons when the scroll controller ends up horizontal. Show
 * stores the start page, sets a hidden scroll bar and snapping, and lets the base Show call
 * CreateChild to place the children. MakeArrow then installs the ScrollController's pageChange
 * callback, which shows the next or previous builder at the position the controller passes in.
 * Insert, append and remove edit the builders list and, once the view exists, recheck the scroll
 * direction, adjust maxPage and page, and relayout. The page field is shared by CreateChild,
 * MakeArrow and the callback; it counts from 0, while ScrollController.page counts from 1.
 */
namespace ZenmeVo
{
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.Assertions;
    using UniRx;
    using Util = Utility;
    public class CollectionBuilder : HorizontalListBuilder
    {
        /// <summary>
        /// Picks the arrow sprite set: 1 selects the _01 images, and any other value selects the
        /// _00 images.
        /// </summary>
        private int arrowType;
        /// <summary>
        /// x is added to half the view width to push each arrow outward from the center; y is the
        /// shared vertical offset of both arrows.
        /// </summary>
        private Vector2 arrowPosition;
        /// <summary>
        /// Zero-based index of the first shown builder. The Show overloads set it, the pageChange
        /// callback moves it, and MakeArrow hands it to sc.page as page + 1.
        /// </summary>
        private int page;

        public CollectionBuilder(int arrowType = 0)
        {
            Init(ResourceManager.GetPrefab("prefabs/ui/DefaultScrollView"));
            this.arrowType = arrowType;
        }

        /// <summary>
        /// Replaces the list entry only and leaves an already shown view as it is. An index outside
        /// the list throws ArgumentOutOfRangeException.
        /// </summary>
        public override void SetBuilder(int index, UIBuilder builder)
        {
            this.builders[index] = builder;
        }

        public override void InsertBuilder(int index, UIBuilder builder)
        {
            this.builders.Insert(index, builder);
            // Before Show, go is null, so only the list changes and CreateChild places the builder
            // later.
            if (go != null)
            {
                var sc = go.GetComponentInChildren<ScrollController>();
                CheckScroll(sc);
                ++sc.maxPage;
                // ビルダーを追加したときにスクロール方向が変わる場合は矢印ボタンを生成。
                if (sc.horizontal && sc.pageChange == null) MakeArrow(sc);
                sc.ResetLayout();
            }
        }

        public override void AppendBuilder(UIBuilder builder)
        {
            this.builders.Add(builder);
            if (go != null)
            {
                var sc = go.GetComponentInChildren<ScrollController>();
                CheckScroll(sc);
                ++sc.maxPage;
                // As in InsertBuilder, arrows are made once only: pageChange stays null until
                // MakeArrow has run.
                if (sc.horizontal && sc.pageChange == null) MakeArrow(sc);
                sc.ResetLayout();
            }
        }

        /// <summary>
        /// Returns false and changes nothing when index is outside 0..Count-1. Otherwise it removes
        /// the builder and returns true whether or not a view exists yet.
        /// </summary>
        public override bool RemoveBuilder(int index)
        {
            if (0 <= index && index < this.builders.Count)
            {
                this.builders.RemoveAt(index);
                if (go != null)
                {
                    // Passing true also finds the controller when it sits on an inactive object.
                    var sc = go.GetComponentInChildren<ScrollController>(true);
                    // indexと表示されているcontentとの位置が重なっていた場合
                    if (sc.page - 1 <= index && index <= Util.Inc(sc.page - 1, 0, builders.Count, sc.content.childCount - 1))
                    {
                        var t = sc.content.GetChild(Util.Decr(index, 0, builders.Count, sc.page - 1));
                        // The child is detached before Destroy so that childCount drops at once.
                        // Destroy only takes effect at the end of the frame, and the count check
                        // below depends on the lower count.
                        t.SetParent(null);
                        Object.Destroy(t.gameObject);
                        // 削除したのに後ろから出てきた要素を数が合わないときに足して補正。
                        if (builders.Count != sc.content.childCount)
                        {
                            var b = builders[Util.Incr(sc.page - 1, 0, builders.Count - 1, sc.content.childCount)];
                            b.SetParent(sc.content);
                            b.Show();
                        }

                        CheckScroll(sc);

                        // スクロール方向が縦なら画像を枚数分並べてるので画像とそれを入れているgameObjectも消すする
                        if (!sc.horizontal && go.transform.childCount >= 3)
                        {
                            Object.Destroy(go.transform.GetChild(1).gameObject);
                            Object.Destroy(go.transform.GetChild(2).gameObject);
                        }

                        // バーの再計算
                        sc.ResetLayout();
                    }
                    // 削除によってmaxPageを1減らす。
                    sc.maxPage = Util.Dec(sc.maxPage, 1, int.MaxValue);
                    // 削除によってmaxPage、scene上の要素数が変わる可能性があるのでpageを再調整。
                    sc.page = (sc.page - 1) % sc.maxPage + 1;
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// The two-argument form returns the builder for chaining. The one-argument form sets x to
        /// 0 and returns nothing.
        /// </summary>
        public CollectionBuilder SetArrowPosition(float x, float y) { arrowPosition = new Vector2(x, y); return this; }
        public void SetArrowPosition(float y) => arrowPosition = new Vector2(0, y);

        // Inherited setters that chains call, returning this builder so the chain can go on.
        public new CollectionBuilder SetUiSpacing(float w) { base.SetUiSpacing(w); return this; }
        /// <summary>
        /// Turning infinity on makes CreateChild fill only about one view width, and it keeps both
        /// arrows visible.
        /// </summary>
        public new CollectionBuilder InfinityScroll(bool infinity = true) { base.InfinityScroll(infinity); return this; }
        public new CollectionBuilder DisableBg(bool disable = true) { base.DisableBg(disable); return this; }
        public new CollectionBuilder SetParent(GameObject go) { base.SetParent(go); return this; }
        public new CollectionBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new CollectionBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }

        /// <summary>
        /// Runs from base.Show. In infinity mode it adds builders from page onward, wrapping
        /// through the list, until their summed width passes the width of go's first child. It adds
        /// at most builders.Count of them, even when all fit. Otherwise it adds every builder and
        /// shifts content left so that page starts in view.
        /// </summary>
        protected override void CreateChild(RectTransform content)
        {
            float width = 0f;
            if (infinity)
            {
                // infinityの時はグリッドの横幅がw以下になるだけのindex要素から表示開始。
                var w = go.transform.GetChild(0).AsRectTransform().sizeDelta.x;
                var tmpIndex = page;
                for (int j = 0; j < this.builders.Count && width <= w; j++)
                {
                    builders[tmpIndex].SetParent(content);
                    var rect = builders[tmpIndex].Show<RectTransform>();

                    tmpIndex = Util.Incr(tmpIndex, builders.Count - 1);

                    // Unlike the other branch, UiSpacing is not added to the width here.
                    width += rect.sizeDelta.x;
                }
            }
            else
            {
                for (var index = 0; index < this.builders.Count; index++)
                {
                    builders[index].SetParent(content);
                    var rect = builders[index].Show<RectTransform>();
                    // Content moves left by the width of everything before page. With 200-wide
                    // builders, spacing 10 and page 2, width is 420 here, so content.x becomes
                    // -420.
                    if(index==page)content.localPosition = new Vector2(width * -1, 0);

                    width += rect.sizeDelta.x + this.UiSpacing;
                }
            }
        }

        public GameObject Show(UIBuilder startContent)
        {
            // IndexOf returns -1 for a builder not in the list, and Clip lifts that to 0, so the
            // first page opens.
            page = Util.Clip(builders.IndexOf(startContent), 0, builders.Count - 1);
            return Show();
        }

        public GameObject Show(int startPage)
        {
            page = Util.Clip(startPage, 0, builders.Count - 1);
            return Show();
        }

        public override GameObject Show()
        {
            // Hidden scroll bar and snapping are set before base.Show so the created view has
            // them.
            ScrollBarHide(true);
            ScrollSnap(true);
            base.Show();  // createChildを実行
            var scrollController = go.GetComponentInChildren<ScrollController>();
            if (scrollController.horizontal)
            {
                MakeArrow(scrollController);
            }
            return go;
        }
        private void MakeArrow(ScrollController sc)
        {
            // ずっと横。
            sc.horizontal = true;
            // The controller counts pages from 1, whereas page counts from 0.
            sc.page = page + 1;
            // 矢印ボタンを押せばsc.contentのページを捲ってくれるラムダ式。
            sc.pageChange = (change, position) =>
            {
                page = Util.Incr(page, 0, builders.Count - 1, change);
                var tmpIndex = page;

                // Moving forward, the builder to show is childCount - 1 steps past the new page,
                // after the last visible child. Moving back, it is the new page itself, which is
                // then placed first in content.
                if (change > 0)
                {
                    tmpIndex = Util.Incr(tmpIndex, 0, builders.Count - 1, sc.content.childCount - 1);
                }

                builders[tmpIndex].SetAnchor(0f, 1f);
                builders[tmpIndex].SetParent(sc.content);
                var o = builders[tmpIndex].Show<RectTransform>();
                // The controller supplies where the new builder goes.
                o.localPosition = position;
                if (change < 0) o.SetAsFirstSibling();
            };

            string l, r;
            switch (arrowType)
            {
                case 1:
                    l = "2d/image/system/arrow_l_01";
                    r = "2d/image/system/arrow_r_01";
                    break;
                default:
                    l = "2d/image/system/arrow_l_00";
                    r = "2d/image/system/arrow_r_00";
                    break;
            }
            var rt = go.GetComponent<RectTransform>();
            var builder = new ButtonBuilder();
            builder.SetParent(go);
            builder.SetImage(l);
            builder.SetSizeBySprite();
            builder.SetAutoClickByPress(5, 10);
            // Arrows sit at minus and plus (half of go's width + arrowPosition.x). A width of 600
            // with x 20 puts them at -320 and 320.
            builder.SetPosition((rt.sizeDelta.x / 2 + arrowPosition.x) * -1, arrowPosition.y);
            builder.SetAction(
                () => sc.PageScroll(-1)
            );
            var leftArrow = builder.Show();

            builder = new ButtonBuilder();
            builder.SetParent(go);
            builder.SetImage(r);
            builder.SetSizeBySprite();
            builder.SetAutoClickByPress(5, 10);
            builder.SetPosition(rt.sizeDelta.x / 2 + arrowPosition.x, arrowPosition.y);
            builder.SetAction(
                () => sc.PageScroll(1)
            );
            var rightArrow = builder.Show();
            // 無限スクロールの時は画像を切り出して左右に隣接画像を置いているためcontentから必ずはみ出るので無限スクロールの時は比較しないことでボタンをずっと表示させる。
            if (!infinity)
            {
                // Outside infinity mode both arrows start hidden and are re-evaluated once per
                // frame.
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                // Repeat(NextFrame) fires every frame. AddTo(go) ends the subscription when go is
                // destroyed.
                Observable.Repeat(Observable.NextFrame())
                    .Subscribe(_ =>
                    {
                        // 矢印ボタンのオブジェクトと要素の位置が重なっていたら左矢印ボタンを非表示。差が出た瞬間だけトグル。
                        if (leftArrow.activeSelf == CheckOverlaps(sc, sc.content.GetChild(0))) leftArrow.SetActive(!leftArrow.activeSelf);
                        // 矢印ボタンのオブジェクトと最後の要素の位置が重なっていたら右矢印ボタンを非表示。差が出た瞬間だけトグル。
                        if (rightArrow.activeSelf == CheckOverlaps(sc, sc.content.GetChild(sc.content.childCount - 1))) rightArrow.SetActive(!rightArrow.activeSelf);
                    }).AddTo(go);
            }
        }

        /// <summary>
        /// Moves the child's rect into the controller's local space by adding the content and child
        /// local positions, then tests overlap with the controller's rect. A visible first child
        /// hides the left arrow, and a visible last child hides the right arrow.
        /// </summary>
        private bool CheckOverlaps(ScrollController sc, Transform child)
        {
            var scRect = sc.GetComponent<RectTransform>().rect;
            var childRect = child.AsRectTransform().rect;
            // childrenのcontentのcontentに対する相対位置にcontentの座標分足してcontentを基準にした座標にする。
            childRect.position += (Vector2)(sc.content.localPosition + child.localPosition);
            return scRect.Overlaps(childRect);
        }

        protected override void CheckScroll(ScrollController sc, Rect rect)
        {
            // コンテンツの要素のrectの間のスペースを考慮して画面横幅より寛容賞があるかどうか。
            var width = (sc.content.childCount - 1) * this.UiSpacing + this.viewPadding.horizontal;

            for (var i = 0; i < sc.content.childCount; i++)
            {
                width += sc.content.GetChild(i).AsRectTransform().rect.width;
            }
            // Width is the sum of child widths, plus one UiSpacing between each pair, plus
            // horizontal padding. For example, three 200-wide children with spacing 10 and padding
            // 20 give 640, so a 600-wide rect turns horizontal on.
            sc.horizontal = width > rect.width;
        }
    }
}
