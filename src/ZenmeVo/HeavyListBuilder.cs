/*
 * A virtualized grid list that instantiates only enough copies of sample to cover the visible
 * rows, counted in innerCount, and reuses them while scrolling. Each copy gets a ContentChanger of
 * type T, whose Init runs on new copies and whose Change runs when a copy moves to another key.
 * Show lays out the grid for the full data length, removes the GridLayoutController so that
 * SetTransform positions copies itself, and listens to scroll changes. SetDatas called after Show
 * refreshes the existing copies through ChangeDatas.
 */
namespace ZenmeVo
{
    using UnityEngine;
    using UnityEngine.Events;
    using System.Collections.Generic;

    using Util = Utility;

    public class HeavyListBuilder<T, TKey> : GridListBuilder where T : ContentChanger<TKey>
    {
        /// <summary>
        /// Show reads datas.Length, so keys must be set before Show.
        /// </summary>
        private TKey[] datas;
        private GameObject sample;

        private int showingIndex;
        private int innerCount;

        public HeavyListBuilder(GameObject sample, TKey[] datas = null) : base()
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public HeavyListBuilder(GameObject sample, List<TKey> datas) : base()
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public HeavyListBuilder(GameObject sample, int column, TKey[] datas = null) : base(column)
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public HeavyListBuilder(GameObject sample, int column, List<TKey> datas) : base(column)
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public HeavyListBuilder(GameObject viewPrefab, GameObject sample, int column, TKey[] datas = null) : base(viewPrefab, column)
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public HeavyListBuilder(GameObject viewPrefab, GameObject sample, int column, List<TKey> datas) : base(viewPrefab, column)
        {
            SetSample(sample);
            SetDatas(datas);
        }

        public void SetSample(GameObject sample) => this.sample = sample;

        public void SetDatas(TKey[] datas)
        {
            this.datas = datas;
            // Before Show, go is null and the keys are only stored.
            if (go != null) ChangeDatas();
        }

        public void SetDatas(List<TKey> datas)
        {
            // A null list throws NullReferenceException at ToArray.
            this.datas = datas.ToArray();
            if (go != null) ChangeDatas();
        }

        public override GameObject Show()
        {
            // Sizing uses the data length rather than the few copies created below, so the content
            // spans every key.
            layoutCount = datas.Length;
            base.Show();

            var sc = go.GetComponentInChildren<ScrollController>();
            Object.Destroy(sc.content.GetComponent<GridLayoutController>());
            // For a view 600 high with UiSize.y 100, spacing 10 and 3 columns: (600+90)/110 ≈ 6.27
            // rounds up to 7 rows, giving 21 copies.
            innerCount = Mathf.CeilToInt((sc.GetComponent<RectTransform>().sizeDelta.y + (UiSize.y - UiSpacing.y)) / (UiSize.y + UiSpacing.y)) * column;

            for (int i = 0; i < Mathf.Min(innerCount, datas.Length); i++)
            {
                GameObject tmpGo = Object.Instantiate(sample, sc.content, false);
                tmpGo.SetActive(true);
                SetTransform(tmpGo.GetComponent<RectTransform>(), i);
                // Init runs InitContent once for this copy; later rebinding uses Change.
                T t = tmpGo.AddComponent<T>();
                t.Init(datas[i]);
            }
            showingIndex = 0;
            sc.onValueChanged.AddListener(pos =>
            {
                // Copies never need reuse when every key already has one.
                if (datas.Length <= innerCount) return;

                // Finds the first row under the top edge. Content y 350 with spacing 10 and a
                // pitch of 110 gives floor(340/110)=3 rows, so index 9 with 3 columns, capped at
                // Length - innerCount.
                int newIndex = Util.Clip(Mathf.FloorToInt((sc.content.localPosition.y - UiSpacing.y) / (UiSize.y + UiSpacing.y)) * column, 0, datas.Length - innerCount);
                if (newIndex == showingIndex) return;

                int changeNum = Mathf.Abs(showingIndex - newIndex);
                // A jump longer than innerCount rebinds only the last innerCount keys. For
                // example, moving from 0 to 30 with 21 copies runs i from 9 to 29 and binds keys
                // 30 to 50.
                for (int i = Mathf.Max(changeNum - innerCount, 0); i < changeNum; i++)
                {
                    RectTransform rt;
                    int index;
                    if (showingIndex < newIndex)
                    {
                        // Scrolling forward, the top copy moves to the end and takes a key past
                        // the current window.
                        index = showingIndex + innerCount + i;
                        rt = sc.content.GetChild(0) as RectTransform;
                        rt.SetAsLastSibling();
                    }
                    else
                    {
                        // Scrolling back, the last copy moves to the front and takes a key before
                        // the window.
                        index = showingIndex - i - 1;
                        rt = sc.content.GetChild(sc.content.childCount - 1) as RectTransform;
                        rt.SetAsFirstSibling();
                    }
                    SetTransform(rt, index);
                    T tmpT = rt.GetComponent<T>();
                    tmpT.Change(datas[index]);
                }
                showingIndex = newIndex;
            });
            return go;
        }

        /// <summary>
        /// Clamps showingIndex so the window still fits the new keys. It rebinds or destroys copies
        /// starting from the last one, adds copies when the new data needs more, then updates
        /// layoutCount and the scroll state.
        /// </summary>
        private void ChangeDatas()
        {
            var sc = go.GetComponentInChildren<ScrollController>(true);
            showingIndex = Util.Clip(showingIndex, 0, Mathf.Max(datas.Length - innerCount, 0));
            for (int i = sc.content.childCount - 1; i >= 0; i--)
            {
                if (showingIndex + i < datas.Length)
                {
                    T t = sc.content.GetChild(i).GetComponent<T>();
                    SetTransform(sc.content.GetChild(i) as RectTransform, showingIndex + i);
                    t.Change(datas[showingIndex + i]);
                }
                else
                {
                    Object.Destroy(sc.content.GetChild(i).gameObject);
                }
            }

            for (int i = sc.content.childCount; i < Mathf.Min(innerCount, datas.Length); i++)
            {
                GameObject tmpGo = Object.Instantiate(sample, sc.content, false);
                tmpGo.SetActive(true);
                SetTransform(tmpGo.GetComponent<RectTransform>(), showingIndex + i);
                T t = tmpGo.AddComponent<T>();
                t.Init(datas[showingIndex + i]);
            }

            layoutCount = datas.Length;
            CheckScroll(sc);
        }

        /// <summary>
        /// Places a copy by its data index. Index 4 in 3 columns is column 1, row 1. With UiSize
        /// and spacing (100,100) and (10,10), pivot (0.5,0.5) and padding left and top 5, it lands
        /// at (110+55, -(110+55)) = (165,-165).
        /// </summary>
        private void SetTransform(RectTransform target, int index)
        {
            target.anchorMax = new Vector2(0, 1);
            target.anchorMin = new Vector2(0, 1);
            target.sizeDelta = UiSize;
            var sumsize = Vector2.Scale(UiSize + UiSpacing, new Vector2(index % column, index / column));
            var center = Vector2.Scale(UiSize, new Vector2(0, 1) - Vector2.Scale(target.pivot, new Vector2(-1, 1))) + new Vector2(viewPadding.left, viewPadding.top);
            target.anchoredPosition = Vector2.Scale(sumsize + center, new Vector2(1, -1));
        }
    }
}
