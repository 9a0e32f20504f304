/*
 * Serializable item row whose Id alone decides its category through GetItemType, and that category
 * decides how ImagePath is stored; Rare packs flags as decimal digits that IsRare and CanGet read
 * back.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class ItemData : IOdsData {
		public const int TypeStage = 0;
		public const int TypeSticker = 1;
		public const int TypeCharacter = 2;
		public const int TypeMisc = 3;
		public const int TypeUnknown = -1;

		public const int OriginalStickerId = 100000;
		
		public const int Coin = 1000;
		public const int GoldApple = 1001;
		public const int Clock = 1002;
		public const int Heart = 1003;

		private readonly string[] dir = { "cube/stage/", "sticker/", "cube/char/" };

		public const string DefaultImagePath = "";
		[SerializeField] private string imagePath;
		
		public const string DefaultName = "";
		[SerializeField] private string name;
		
		public const int DefaultRare = 0;
		[SerializeField] private int rare;
		
		[SerializeField] private string info;
		[SerializeField] private string condition;

		public ItemData() {
			ImagePath = string.Empty;
			Name = string.Empty;
			Rare = 0;
			Info = string.Empty;
			Condition = string.Empty;
		}

		public string ImagePath {
			get => imagePath;
			// The prefix is chosen from Id at assignment time, so Id must be set first (in the
			// constructor Id is still -1, so the raw value is kept); stickers store their Id
			// instead of the value, e.g. Id 100005 gives 2d/image/sticker/100005.
			set {
				if (value.StartsWith("2d/image/")) {
					imagePath = value;
				} else if (GetItemType() == TypeStage) {
					imagePath = "2d/image/" + dir[TypeStage] + value;
				} else if (GetItemType() == TypeCharacter) {
					imagePath = "2d/image/" + dir[TypeCharacter] + value;
				} else if (GetItemType() == TypeSticker) {
					imagePath = "2d/image/" + dir[TypeSticker] + Id.ToString();
				} else {
					imagePath = value;
				}
			}
		}

		public string Name {
			get => name;
			set => name = value;
		}

		public int Rare {
			get => rare;
			set => rare = value;
		}

		public bool IsRare() {
			return Rare % 10 == 1;
		}
		/// <summary>
		/// With pattern 1000 or more, the thousands parts are compared unless Rare is 99000 or
		/// above, so Rare 3011 matches 3000; below 1000, pattern must be nonzero and selects one
		/// digit, so pattern 10 reads 301 % 10 = 1 from Rare 3011.
		/// </summary>
		public bool CanGet(int pattern) {
			if (pattern >= Coin) {
				return Rare >= 99000 || Rare / Coin == pattern / Coin;
			}
			return Rare / pattern % 10 == 1;
		}

		public string Info {
			get => info;
			set => info = value;
		}

		public string Condition {
			get => condition;
			set => condition = value;
		}

		public int GetItemType() {
			return GetItemType(Id);
		}

		/// <summary>
		/// Ranges: below 0 unknown, 0 to 499 stage, 500 to 999 character, 1000 to 99999 misc (so
		/// Coin 1000 is misc), 100000 and up sticker.
		/// </summary>
		public static int GetItemType(int id) {
			if (id < 0) {
				return TypeUnknown;
			}
			if (id < 500) {
				return TypeStage;
			}
			if (id < Coin) {
				return TypeCharacter;
			}
			if (id < OriginalStickerId) {
				return TypeMisc;
			}
			return TypeSticker;
		}

		public static ItemData Default = new ItemData();
	}
}
