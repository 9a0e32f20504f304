/*
 * A scroll list laid out as a grid. SetLayout sizes the cells through CheckScroll, then adds a
 * GridLayoutController to the content with the column count, cell size, spacing and padding.
 * CheckScroll fills in missing cell sizes from the view rect. It then either sizes the content for
 * scrolling or, in just-fit mode, stretches the cells to fill the view and switches the
 * ScrollController off.
 */
namespace ZenmeVo
{
    using UnityEngine;

    using Util = Utility;

    /// <summary>
    /// リストサイズ未決なので作成途中での使用は非推奨。
    /// passで対応する列数とbuilderのリストとブレンダ生成時に指定したprefab、もしくはSetPrefabでの指定で
    /// 表示サイズもb.SetUiSizeで設定して実装しているため、それがない場合はnullからの生成。
    /// 読みこんだprefab上のViewにマスクがついてなくてもAdd(b.SetMaskAsContentFrame())を使うことでつけることができる。
    /// アイコンボタン一覧表染みたことが出来る
    /// </summary>
    public class GridListBuilder : UIListBuilder
    {
        /// <summary>
        /// Kept within 1 to 100 by SetColumn.
        /// </summary>
        protected int column;
        protected Vector2 UiSize;
        protected Vector2 UiSpacing;

        private bool justFit;

        /// <summary>
        /// -1 means unset, in which case CheckScroll takes the content's child count instead.
        /// </summary>
        protected int layoutCount;//子要素の数
        public GridListBuilder(int column = 1)
        {
            Init(null);
            SetColumn(column);
            layoutCount = -1;
        }
        public GridListBuilder(GameObject viewPrefab, int column = 1)
        {
            Init(viewPrefab);
            SetColumn(column);
            layoutCount = -1;
        }

        public void SetColumn(int n) => column = Util.Clip(n, 1, 100);

        public void SetUiSize(int w, int h) => UiSize = new Vector2(w, h);

        public void SetUiSpacing(float w, float h) => UiSpacing = new Vector2(w, h);

        public void JustFitSize(bool justFit = true) => this.justFit = justFit;
        /// <summary>
        /// Fixes the item count used for the row math; SetLayout then sets DontFitSize because the
        /// count is positive.
        /// </summary>
        public void JustFitSize(int layoutCount)
        {
            justFit = true;
            this.layoutCount = layoutCount;
        }

        protected override void SetLayout(ScrollController sc, Rect rect)
        {
            CheckScroll(sc, rect);

            //uisize -> localconent
            var controller = sc.content.gameObject.AddComponent<GridLayoutController>();
            controller.constraintCount = column;
            controller.cellSize = UiSize;
            controller.spacing = UiSpacing;
            controller.padding = viewPadding;
            controller.DontFitSize = layoutCount > 0;
        }

        protected override void CheckScroll(ScrollController sc, Rect rect)
        {
            // Only replaced while not positive, so a value given once is kept on later calls.
            if (layoutCount <= 0) layoutCount = sc.content.childCount;
            // 初会だけ

            // uiサイズの縦横側を画面サイズ固定ならそこから決める
            var w = (column - 1) * UiSpacing.x;
            if (UiSize.x <= 0 || justFit)
            {
                // For a rect 500 wide with 3 columns, spacing x 10 and horizontal padding 20: w is
                // 20, so each cell is (500-20-20)/3 ≈ 153.3 wide.
                var ws = rect.width - w - (viewPadding.horizontal);
                UiSize.x = ws / column;
            }

            // height
            // 枠の行数を求める、画面サイズから行数を決めることはないので計算が終わるとx,yを揃えられる
            var lineCount = Mathf.CeilToInt(layoutCount * 1f / column);
            var h = (lineCount - 1) * UiSpacing.y;

            if (justFit)
            {
                var hs = rect.height - h - (viewPadding.vertical);
                UiSize.y = hs / lineCount;
            }
            else if (UiSize.y <= 0)
            {
                // Without just-fit, a non-positive height falls back to 100.
                UiSize.y = 100;
            }

            if (justFit)
            {
                // justfitの時はレイアウトが静的に組みあがってるのでScrollControllerは機能させない。
                if (sc.enabled)
                {
                    ScrollBarHide(true);
                    sc.horizontal = false;
                    sc.vertical = false;
                    sc.enabled = false;
                }
            }
            else
            {
                //size -> contentsize
                sc.content.sizeDelta = new Vector2(UiSize.x * column + w + viewPadding.horizontal, UiSize.y * lineCount + h + viewPadding.vertical);

                sc.horizontal = (UiSize.x * column + w + viewPadding.horizontal > rect.width);
            }
        }
    }
}
