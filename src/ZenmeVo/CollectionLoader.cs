/*
 * A persistent singleton that builds, once per run, an ImageBuilder detail window for each item id
 * from OdsData and stores them in the static details dictionary keyed by id. It also keeps one
 * hidden sample button as a template. Start runs Load as a coroutine spread over frames. It sets
 * FinishedPercent to 100 five frames after Load completes, or at once if details was already
 * filled. While Load runs, FinishedPercent reports its progress.
 */
namespace ZenmeVo
{
    // アルバム
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Assertions;
    using UnityEngine.Purchasing;
    using UnityEngine.UI;


    using UniRx;

    using Util = Utility;

    public class CollectionLoader : com.valmeto.lib.core.Singleton<CollectionLoader>
    {
        public static Dictionary<int, ImageBuilder> details;

        /// <summary>
        /// Screenshot scale per item type, indexed by GetItemType: type 0 gets 7.5, type 1 gets 0.9
        /// and type 2 gets 2. Any other type throws IndexOutOfRangeException.
        /// </summary>
        private readonly float[] scales = new float[] { 7.5f, 0.9f, 2 };

        public float FinishedPercent { get; private set; }
        public GameObject Sample
        {
            get
            {
                // The template is created on first access when nothing exists yet.
                if (transform.childCount == 0) MakeSample();
                return transform.GetChild(0).gameObject;
            }
        }

        protected override void Awake()
        {
            // Set before base.Awake so that the base singleton setup sees it.
            Persistent = true;
            base.Awake();
        }

        void Start()
        {
            // ロード済みの場合はloadが走らないことは確認済み
            if (details != null)
            {
                FinishedPercent = 100;
                return;
            }

            Observable.FromCoroutine(Load)
                .DelayFrame(5)
                .Subscribe(_ =>
                {
                    FinishedPercent = 100;
                });
        }

        public static readonly int[] types = new[] { 2, 0, 1 };
        private void MakeSample()
        {
            // Both Sample and Load call this method, so the guard keeps exactly one sample.
            if (transform.childCount != 0) return;

            var builder = new ButtonBuilder();

            builder.SetParent(transform);
            builder.SetImage("2d/image/system/collection_base_00");

            var ib = new ImageBuilder((GameObject)null);
            ib.NonRaycastTarget();
            builder.SetChild(ib);

            var tb = new TextBuilder("× ∞ ");
            tb.SetAnchor(1, 0);
            tb.SetPivot(Vector2.zero);
            tb.SetOutline(Color.black, 1);
            tb.SetFontSize(35);
            tb.SetColor(Color.white);
            tb.ResizeForPreffedSize();
            tb.SetPosition(-90, 15);
            builder.SetChild(tb);

            var nib = new NumberImageBuilder(0);
            nib.SetNumberImage("2d/image/system/0123456789_b");
            nib.EnableZeroPadding();
            nib.SetSize(50, 25);
            nib.SetOrigin(TextAnchor.LowerRight);
            nib.SetPosition(-15, 15);
            builder.SetChild(nib);

            ib = new ImageBuilder("2d/image/system/txt_new", -1, false);
            ib.SetName("new");
            ib.SetPosition(0, 55);
            ib.SetSize(120, 40);
            ib.NonRaycastTarget();
            builder.SetChild(ib);

            var sample = builder.Show();
            // Kept inactive so the template itself never shows.
            sample.SetActive(false);
        }

        System.Collections.IEnumerator Load()
        {
            MakeSample();
            // Waits one frame after the sample is made before building details.
            yield return null;

            details = new Dictionary<int, ImageBuilder>();

            // ods読み込み
            var ids = OdsData.GetItemIds();
            for (var i=0; i<ids.Length; ++i)
            {
                var id = ids[i];
                ItemData data = OdsData.GetItem(id);
                var type = data.GetItemType();
                ImageBuilder ib;

                // collection_window書き込み
                ib = new ImageBuilder("2d/image/system/collection_window", -1, false);
                ib.SetName($"Collection_{id}");
                ib.NonRaycastTarget();
                ib.SetSizeBySprite();

                // タイトル書きこみ
                var tb = new TextBuilder(data.Name);
                tb.SetFontSize(35);
                tb.SetSize(300, 70);
                tb.ResizeForBestFit();
                tb.SetAlinment(TextAnchor.MiddleCenter);
                tb.SetPosition(0, 240);
                ib.SetChild(tb);

                // 説明書きこみ
                tb = new TextBuilder(data.Info);
                tb.SetSize(445, 180);
                tb.SetWordWrap(HorizontalWrapMode.Wrap);
                tb.SetFontSize(30);
                tb.SetPivot(0, 1);
                tb.SetPosition(-220, -70);
                ib.SetChild(tb);

                // スクリーンショット書きこみ
                var ib2 = new ImageBuilder(data.ImagePath, -1, false);
                ib2.SetSizeBySprite();
                ib2.SetScale(scales[type], scales[type]);
                ib2.NonRaycastTarget();
                ib2.SetPosition(0, 70);
                ib.SetChild(ib2);

                // A repeated id overwrites the earlier entry instead of throwing, because the
                // indexer is used rather than Add.
                details[ids[i]] = ib;

                // Dividing by Length + 1 keeps the value below 100 inside the loop. With 50 ids it
                // ends at 49/51*100 ≈ 96.1, and Start later sets 100.
                FinishedPercent = 1f * i / (ids.Length + 1) * 100;
                int yieldCount=100;
                
                // Yields a frame at i = 0, 100, 200 and so on, so 250 items pause three times.
                if (i % yieldCount == 0) yield return null;
            }
        }
    }
}
