/*
 * A collection grid cell for one item id: InitContent caches child widgets by index and wires the
 * click, and ChangeContent draws the cell from save data, either as a locked placeholder or with
 * sprite, count and "new" badge. Click either explains a locked item or opens a detail panel.
 * While that panel is open, it watches which entry is first in the panel's scroll content and
 * clears that item's "new" flag.
 */
using com.valmeto.lib.core;
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace ZenmeVo
{
    public class CollectionContent : ContentChanger<int>
    {
        Image buttonImage;
        Image itemImage;
        NumberImageController nc;
        Text text;
        GameObject newImage;
        ItemData data;

        /// <summary>
        /// Indexed by the value of GetItemType: type 0 is drawn at 3x, 1 at 0.4x, 2 at 0.8x; any
        /// other type value throws an index exception.
        /// </summary>
        readonly float[] scales = {
        3f,
        0.4f,
        0.8f,
        };

        protected override void InitContent()
        {
            // Child order is fixed: 0 item image, 1 text, 2 number controller, 3 "new" badge;
            // reordering the prefab breaks every lookup.
            buttonImage = this.GetComponent<Image>();
            itemImage = this.transform.GetChild(0).GetComponent<Image>();
            text = this.transform.GetChild(1).GetComponent<Text>();
            nc = this.transform.GetChild(2).GetComponent<NumberImageController>();
            newImage = this.transform.GetChild(3).gameObject;

            this.GetComponent<Button>().onClick.AddListener(this.Click);

            // The number controller's first child is destroyed before the image path, padding and
            // Init(0, 2) are applied.
            UnityEngine.Object.Destroy(nc.transform.GetChild(0).gameObject);
            nc.NumberImage = "2d/image/system/0123456789_b";
            nc.EnableZeroPadding = true;
            nc.Init(0, 2);
        }

        protected override void ChangeContent()
        {
            this.data = OdsData.GetItem(this.key);
            this.gameObject.name = string.Format("Collection_{0}", this.key);

            // Locked items get the other base sprite and hide every child; the early return skips
            // code that reads item data.
            if (!Singleton<SaveManager>.Instance.Data.IsCollection(this.key)) {
                this.buttonImage.sprite = ResourceManager
                    .GetSprite("2d/image/system/collection_base_01", -1);

                this.itemImage.gameObject.SetActive(false);
                this.text.gameObject.SetActive(false);
                this.nc.gameObject.SetActive(false);
                this.newImage.SetActive(false);

                return;
            }

            this.buttonImage.sprite = ResourceManager
                .GetSprite("2d/image/system/collection_base_00", -1);

            var type = this.data.GetItemType();
            this.itemImage.gameObject.SetActive(true);
            this.itemImage.sprite = ResourceManager.GetSprite(this.data.ImagePath, -1);
            itemImage.SetNativeSize();
            itemImage.rectTransform.localScale = new Vector2(scales[type], scales[type]);
            // Type 2 items hide the text, so they show neither "×" nor "× ∞".
            this.text.gameObject.SetActive(type != 2);
            // Non-rare items show their saved count after "×"; rare items hide the counter and
            // show an infinity mark instead.
            this.nc.gameObject.SetActive(!this.data.IsRare());

            if (this.nc.gameObject.activeSelf) {
                nc.Number = Singleton<SaveManager>.Instance.Data.GetItemCount(this.key);
                this.text.text = "×";
            } else {
                this.text.text = "× ∞ ";
            }

            this.newImage
                .SetActive(Singleton<SaveManager>.Instance.Data.IsNewItem(this.key));
        }

        void Click()
        {
            if (!Singleton<SaveManager>.Instance.Data.IsCollection(this.key)) {
                // Locked type 1 items show their unlock condition in an OK dialog; other locked
                // items only play the reject sound.
                if (this.data.GetItemType() == 1) {
                    var builder = new DialogBuilder(DialogType.Ok, true);
                    builder.SetText(this.data.Condition);
                    builder.Show();
                    Singleton<SoundManager>.Instance.PlaySe("sound/se_kettei", 0f, false);
                } else {
                    Singleton<SoundManager>.Instance.PlaySe("sound/se_no", 0f, false);
                }

                return;
            }

            Singleton<SoundManager>.Instance.PlaySe("sound/se_kettei", 0f, false);

            var panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            panelBuilder.ShowCloseButton(true);

            var panel = panelBuilder.Show();

            var type = this.data.GetItemType();
            // The detail builder is picked by item type, like the scales table. Show returns the
            // panel that is searched below.
            var cb = Util.GetMain<HomeScene>().cb[type];
            cb.SetParent(panel);
            panel = cb.Show(CollectionLoader.details[this.key]);

            var content = panel.GetComponentInChildren<ScrollController>().content;

            // Captured by the closure, so each frame compares against the last name already
            // handled.
            string FirstChildName = null;

            // Runs every frame while the panel exists and fires once per new first child, only
            // when the content sits exactly at x = 0.
            panel.UpdateAsObservable()
                .Select((_) => content.GetChild(0).name)
                .Where((name) => FirstChildName != name && content.localPosition.x == 0)
                .Subscribe((name) => {
                    FirstChildName = name;

                    // Expects names like "Collection_12", the format set in ChangeContent, giving
                    // item id 12.
                    Singleton<SaveManager>.Instance.Data.RemoveNew(int.Parse(FirstChildName.Split('_')[1]));
                    Singleton<SaveManager>.Instance.Save();

                    // Hides the badge on the matching grid cell right away, without waiting for
                    // ChangeContent.
                    var newObj = GameObject.Find(FirstChildName + "/new");
                    if (newObj != null) {
                        newObj.SetActive(false);
                    }
                });
        }
    }
}
