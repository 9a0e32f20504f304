/*
 * Shows one sticker by item id key in a list cell: an image, a "×" label and a two-digit count of
 * copies not yet placed. Key 100000 shows the original sticker image, or a placeholder when there
 * is none, and negative keys hide the cell. A click selects the sticker in StickerEditScene when
 * it can be used, otherwise it plays a refusal sound.
 */
using UnityEngine;
using UnityEngine.UI;
using com.valmeto.lib.core;
using UniRx;

namespace ZenmeVo {
	public class StickerContent : ContentChanger<int> {

		Image itemImage;
		NumberImageController nc;
		Text text;

		/// <summary>
		/// Owned copies minus those StickerSetter has already placed; 5 owned and 2 placed gives 3.
		/// </summary>
		int count{
			get{ return SaveUtil.GetItemCount(key) - Singleton<StickerSetter>.Instance.Count(key); }
		}

		protected override void InitContent(){
			itemImage = transform.GetChild(0).GetComponent<Image>();
			itemImage.transform.localScale = new Vector2(0.4f, 0.4f);
			text = transform.GetChild(1).GetComponent<Text>();
			nc = transform.GetChild(2).GetComponent<NumberImageController>();
			GetComponent<Button>().onClick.AddListener(()=>{
				// && binds tighter than ||: the original sticker needs its file, while any other
				// key needs a positive count.
				if(key == 100000 && FileUtil.OriginalStickerExists() || 0 < count){
					Util.GetMain<StickerEditScene>().SelectSticker(key);
					Singleton<SoundManager>.Instance.PlaySe("sound/se_kettei");
				}
				else{
					Singleton<SoundManager>.Instance.PlaySe("sound/se_no");
				}
			});
			
			Destroy(nc.transform.GetChild(0).gameObject);
			nc.NumberImage = "2d/image/system/0123456789_b";
			nc.EnableZeroPadding = true;
			nc.Init(0, 2);
			// Refreshes the digits whenever count changes, but only for ordinary non-rare sticker
			// keys.
			nc.ObserveEveryValueChanged(_ => count)
				.Where(_ => 0 <= key && key != 100000 && !OdsData.GetItem(key).IsRare())
				.Subscribe(count => nc.Number = count)
			;
			Destroy(transform.GetChild(3).gameObject);
		}
		
		protected override void ChangeContent(){
			if(key < 0){
				gameObject.SetActive(false);
				return;
			}
			gameObject.SetActive(true);
			
			if(key == 100000){
				nc.gameObject.SetActive(false);

				if(FileUtil.OriginalStickerExists()){
					var s = Util.GetMain<StickerEditScene>().OriginalStickerSprite;
					itemImage.sprite = s;
					// Fits the sprite's longer side to 256: a 512 by 300 image is divided by
					// max(2, 1.17) = 2, giving 256 by 150.
					itemImage.rectTransform.sizeDelta = s.rect.size / Mathf.Max(s.rect.width / 256, s.rect.height / 256);
				}
				else{
					itemImage.sprite = ResourceManager.GetSprite("2d/image/system/image_nodata");
					itemImage.rectTransform.sizeDelta = new Vector2(256, 256);
					text.gameObject.SetActive(false);
					return;
				}
			}
			else{
				nc.gameObject.SetActive(!OdsData.GetItem(key).IsRare());
				itemImage.sprite = ResourceManager.GetStickerImage(key);
			}
			if(key != 100000) itemImage.SetNativeSize();
			text.gameObject.SetActive(true);
			// Rare stickers hide the digits and show an infinity mark instead.
			if(nc.gameObject.activeSelf){
				nc.Number = count;
				text.text = "×";
			}
			else{
				text.text = "× ∞ ";
			}
		}
	}
}
