/*
 * Shows an integer as a row of digit sprite images under this object, one child image per digit.
 * Init must run first: it builds the images and the layout reference that UpdateImages uses. After
 * that, setting Number redraws the images only when the value changes. Positions below
 * NumberOfDigits are filled with a padding sprite, and extra images are added or destroyed as the
 * digit count grows or shrinks. When the image count changes, the layout group is switched on, and
 * Update switches it off again one frame later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
namespace ZenmeVo {
    public class NumberImageController : MonoBehaviour {
        int numberOfDigits;
        int number;
        public int NumberOfDigits { get { return numberOfDigits; } }
        public int Number {
            get {
                return this.number;
            }
            set {
                if(number != value) {
                    number = value;
                    UpdateImages();
                }
            }
        }
        List<Image> images;
        string imageId = "2d/image/system/0123456789";
        const string DefaultImageId = "2d/image/system/0123456789";
        const int EmptySpriteIndex = 10;
        const int ZeroSpriteIndex = 0;
        /// <summary>
        /// Sprite index used to fill unused digit positions: 0 when zero padding is on, 10 when it
        /// is off.
        /// </summary>
        int paddingSpriteIndex = EmptySpriteIndex;
        public string NumberImage {
            get {
                if(string.IsNullOrEmpty(imageId)) {
                    return DefaultImageId;
                }
                return imageId;
            }
            set {
                imageId = value;
            }
        }
        public bool EnableZeroPadding {
            get {
                return paddingSpriteIndex == 0;
            }
            set {
                if(value) {
                    paddingSpriteIndex = ZeroSpriteIndex;
                } else {
                    paddingSpriteIndex = EmptySpriteIndex;
                }
            }
        }
        /// <summary>
        /// Call this before setting Number, because UpdateImages indexes images and uses layout,
        /// and both are null until Create and this method have run.
        /// </summary>
        public void Init (int initialNumber, int digits = 0) {
            number = initialNumber;
            numberOfDigits = digits;
            Create();
            // Turning the fitter off and setting layout before the first UpdateImages keeps
            // resizing under the control of the layout toggle in UpdateImages and Update.
            GetComponent<ContentSizeFitter>().enabled = false;
            layout = GetComponent<LayoutGroup>();
            UpdateImages();
        }
        //生成
        void Create () {
            DeleteImages();
            images = new List<Image>();
            // Always builds max(digits, 1) images, so images[0] exists even when digits is 0 and
            // the zero case in UpdateImages can write to it directly.
            for (int i = Mathf.Max(numberOfDigits - 1, 0); 0 <= i; i--) {
                var b = new ImageBuilder(NumberImage, 0);
                b.SetParent(gameObject);
                b.NonRaycastTarget();
                images.Insert(0, b.Show<Image>());
            }
        }
        //イメージ削除
        void DeleteImages() {
            if(images == null) {
                return;
            }
            for (int i = 0; i < images.Count; i++) {
                Destroy(images[i].gameObject);
            }
            images.Clear();
            // The list is set to null so a repeated DeleteImages call returns early instead of
            // touching destroyed objects.
            images = null;
        }
        void DeleteImage(int i) {
            Destroy(images[i].gameObject);
            images.RemoveAt(i);
        }
        private LayoutGroup layout;
        //更新
        void UpdateImages ()
        {
            int index = 0;
            // Zero yields no digits from the enumeration, so it is drawn as a single zero sprite
            // in slot 0.
            if (number == 0) {
                images [0].sprite = ResourceManager.GetSprite (this.NumberImage,ZeroSpriteIndex);
                index += 1;
            } else {
                foreach (int digit in Util.EnumDigit (this.number)) {
                    if (images.Count <= index) {
                        var b = new ImageBuilder (NumberImage,digit);
                        b.SetParent (gameObject);
                        b.NonRaycastTarget();
                        var image = b.Show ();
                        // Appended images take the first sibling position, so higher list indices
                        // appear earlier in the hierarchy.
                        image.transform.SetAsFirstSibling ();
                        images.Add (image.GetComponent<Image>());
                        this.layout.enabled = true;
                    } else {
                        images [index].sprite = ResourceManager.GetSprite (this.NumberImage,digit);
                    }
                    ++index;
                }
            }
            // For example, with 4 digits and number 57, slots 0 and 1 get digits and slots 2 and 3
            // get the padding sprite.
            for (; index < numberOfDigits; ++index) {
                images [index].sprite = ResourceManager.GetSprite (this.NumberImage,this.paddingSpriteIndex);
            }
            // Removes images beyond both the digit count and NumberOfDigits. With NumberOfDigits
            // 4, going from 12345 to 7 fills slot 0, pads slots 1 to 3, and deletes slot 4.
            while (index < images.Count) {
                DeleteImage (index);
                this.layout.enabled = true;
            }
        }
        void Update() {
            if(layout != null && layout.enabled) {
                // Unity バグ回避
                RxUtil.DoNextFrame(() => {
                    if(layout != null) {
                        layout.enabled = false;
                    }
                });
            }
        }
    }
}
