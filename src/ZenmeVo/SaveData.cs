/*
 * Player save state in three layers: SaveData is the ZeroFormatter-serialized record,
 * SaveDataEditor wraps one SaveData and applies the rules for coins, items, once-per-day tickets,
 * progress, scores and login bonus, and SaveUtil is a static facade over
 * SaveManager.Instance.Data. SaveUtil's mutating calls write the file right away unless doSave is
 * false, which lets a caller make several changes and save once. The editor expects the
 * collections that CreateInitalSaveData allocates to be present.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using ZeroFormatter;

namespace ZenmeVo {
	/// <summary>
	/// Every call goes through SaveManager.Instance.Data, which loads or creates the save file on
	/// first use.
	/// </summary>
	public class SaveUtil {
		//===============
		// 所持金
		//===============
		public static int AddCoin(int addend, bool doSave = true) {
			int coin = SaveManager.Instance.Data.AddCoin(addend);
			if (doSave) {
				SaveManager.Instance.Save();
			}
			return coin;
		}

		//===============
		// Popupチケット
		//===============
		public static bool HasMiniGameTicket() {
			return SaveManager.Instance.Data.HasMiniGameTicket();
		}
		public static bool UseMiniGameTicket(bool doSave = true) {
			// Checking first means a missing ticket returns false without touching the timestamp
			// or the file.
			if (!SaveManager.Instance.Data.HasMiniGameTicket()) {
				return false;
			}
			SaveManager.Instance.Data.ConsumeMiniGameTicket();
			if (doSave) {
				SaveManager.Instance.Save();
			}
			return true;
		}

		//===============
		// 動画チケット
		//===============
		public static bool HasAdTicket() {
			return 0 <= SaveManager.Instance.Data.FindAdTicket();
		}
		public static bool UseAdTicket(bool doSave = true) {
			// Takes the first available slot that FindAdTicket reports, so slots are used from
			// index 0 upward.
			int i = SaveManager.Instance.Data.FindAdTicket();
			if (i < 0) {
				return false;
			}
			SaveManager.Instance.Data.ConsumeAdTicket(i);
			if (doSave) {
				SaveManager.Instance.Save();
			}
			return true;
		}

		//===============
		// アイテム
		//===============
		public static int AddItem(int itemId, int addend, bool doSave = true) {
			int num = SaveManager.Instance.Data.AddItem(itemId, addend);
			if (doSave) {
				SaveManager.Instance.Save();
			}
			return num;
		}
		public static void SetItem(int itemId, int n, bool doSave = true) {
			SaveManager.Instance.Data.SetItem(itemId, n);
			if (doSave) {
				SaveManager.Instance.Save();
			}
		}
		public static void ClearItem(int itemId, bool doSave = true) {
			SaveManager.Instance.Data.ClearItem(itemId);
			if (doSave) {
				SaveManager.Instance.Save();
			}
		}
		public static bool CanAddItem(int itemId, int addend, int itemMax = SaveDataEditor.ItemMax) {
			return SaveManager.Instance.Data.CanAddItem(itemId, addend, itemMax);
		}
		public static int MaxAddItem(int itemId, int itemMax = SaveDataEditor.ItemMax) {
			return SaveManager.Instance.Data.MaxAddItem(itemId, itemMax);
		}
		public static int GetItemCount(int itemId) {
			return SaveManager.Instance.Data.GetItemCount(itemId);
		}
		public static bool HasItem(int itemId, int n = 1) {
			return SaveManager.Instance.Data.IsHaveItem(itemId, n);
		}
		public static bool IsCollection(int itemId) {
			return SaveManager.Instance.Data.IsCollection(itemId);
		}

		//===============
		// ハイスコア
		//===============
		public static bool UpdateTopScore(int charId, int score, bool doSave = true) {
			// Saves only when a new record was set; an equal or lower score returns false and
			// nothing is written.
			if (SaveManager.Instance.Data.UpdateTopScore(charId, score)) {
				if (doSave) {
					SaveManager.Instance.Save();
				}
				return true;
			}
			return false;
		}
		public static int GetTopScore(int charId) {
			return SaveManager.Instance.Data.GetTopScore(charId);
		}

		//===============
		// ログインボーナス
		//===============
		public static int GetLoginBonusDay() {
			return SaveManager.Instance.Data.GetLoginBonusDay();
		}
	}

	/// <summary>
	/// ZeroFormatter needs public virtual properties; the Index numbers fix the binary layout, so
	/// existing save files stay readable only while each number keeps its type and meaning, and new
	/// fields take new numbers.
	/// </summary>
	[ZeroFormattable]
	public class SaveData {
		[Index(0)] public virtual int Version { get; set; }

		//===============
		// 所持金
		//===============
		[Index(1)] public virtual int Coin { get; set; }

		//===============
		// アイテム
		//===============
		[Index(2)] public virtual Dictionary<int, int> Item { get; set; }
		/// <summary>
		/// Ids listed here count as new; SetItem adds an id the first time it enters Item.
		/// </summary>
		[Index(3)] public virtual IList<int> NewItem { get; set; }

		//===============
		// 合い言葉のもりすけ
		//===============
		[Index(4)] public virtual Dictionary<int, int> Progress { get; set; }

		//===============
		// Popupチケット
		//===============
		[Index(5)] public virtual DateTime LastUseTimeForMiniGame { get; set; }

		//===============
		// 動画チケット
		//===============
		[Index(6)] public virtual IList<DateTime> LastViewedTimeForAd { get; set; }

		//===============
		// インフォメーション
		//===============
		[Index(7)] public virtual int PopupInformationVersion { get; set; }
		[Index(8)] public virtual int PopupInformationCount { get; set; }

		//===============
		// ハイスコア
		//===============
		[Index(9)] public virtual Dictionary<int, int> TopScore { get; set; }

		//===============
		// ログインボーナス
		//===============
		[Index(10)] public virtual DateTime LastLoginBonusTime { get; set; }
		[Index(11)] public virtual int LoginBonusDay { get; set; }
	}

	public class SaveDataEditor {
		public const int LatestVersion = 1;

		private readonly SaveData data;

		public SaveDataEditor(SaveData data) {
			this.data = data;
		}

		//===============
		// 所持金
		//===============
		public const int CoinMin = 0, CoinMax = int.MaxValue;
		public int Coin {
			get => data.Coin;
			// The setter and AddCoin both pass through Util helpers bounded by CoinMin and
			// CoinMax.
			set => data.Coin = Util.Clip(value, CoinMin, CoinMax);
		}
		public int AddCoin(int addend) {
			data.Coin = Util.Inc(data.Coin, CoinMin, CoinMax, addend);
			return data.Coin;
		}

		//===============
		// 合い言葉のもりすけ
		//===============
		private static readonly int[] DefaultItemId = { 500 };
		public const int AdTicketMax = 3, ItemMin = 0, ItemMax = 99;
		private const int ProgressMaxValue = int.MaxValue;

		//===============
		// Popupチケット
		//===============
		public bool HasMiniGameTicket() {
			// Availability comes from TimeUtil.IsAfterDay on the last use time in local time;
			// Consume stamps the current time and Store resets it to DateTime.MinValue.
			return TimeUtil.IsAfterDay(data.LastUseTimeForMiniGame, GetTimeOption.Local);
		}
		public void ConsumeMiniGameTicket() {
			data.LastUseTimeForMiniGame = TimeUtil.GetCurrentTime(GetTimeOption.Local);
		}
		public void StoreMiniGameTicket() {
			data.LastUseTimeForMiniGame = DateTime.MinValue;
		}
		/// <summary>
		/// Returns false after consuming an available ticket and true after storing one.
		/// </summary>
		public bool ToggleMiniGameTicket() {
			if (HasMiniGameTicket()) {
				ConsumeMiniGameTicket();
				return false;
			} else {
				StoreMiniGameTicket();
				return true;
			}
		}

		//===============
		// 動画チケット
		//===============
		public int FindAdTicket() {
			// Scans the AdTicketMax slots in order and returns the first available index, or -1;
			// LastViewedTimeForAd must hold at least AdTicketMax entries.
			for (int i = 0; i < AdTicketMax; i++) {
				if (HasAdTicket(i)) {
					return i;
				}
			}
			return -1;
		}
		public bool HasAdTicket(int i) {
			return TimeUtil.IsAfterDay(data.LastViewedTimeForAd[i], GetTimeOption.Local);
		}
		public void ConsumeAdTicket(int i) {
			data.LastViewedTimeForAd[i] = TimeUtil.GetCurrentTime(GetTimeOption.Local);
		}
		public void StoreAdTicket(int i) {
			data.LastViewedTimeForAd[i] = DateTime.MinValue;
		}
		public bool ToggleAdTicket(int i) {
			if (HasAdTicket(i)) {
				ConsumeAdTicket(i);
				return false;
			} else {
				StoreAdTicket(i);
				return true;
			}
		}

		//===============
		// アイテム
		//===============
		public int AddItem(int itemId, int addend) {
			// Writes through SetItem and then reads back, so the result reflects SetItem's
			// clipping and the default and rare overrides: an owned rare item reads back ItemMax
			// even after a negative addend.
			SetItem(itemId, GetItemCount(itemId) + addend);
			return GetItemCount(itemId);
		}
		public bool CanAddItem(int itemId, int addend, int itemMax = ItemMax) {
			// Inclusive test: with 90 owned and a max of 99, adding 9 is allowed but adding 10 is not.
			return itemMax >= GetItemCount(itemId) + addend;
		}
		public int MaxAddItem(int itemId, int itemMax = ItemMax) {
			// Headroom up to itemMax, e.g. 9 with 90 owned and the default 99; it is 0 for the
			// default item and owned rare items at the default max, and negative if itemMax is
			// below the count.
			return itemMax - GetItemCount(itemId);
		}
		public void SetItem(int itemId, int num) {
			if (IsDefaultItem(itemId)) {
				return;
			}
			// Only the first insertion marks the item new, so setting 0 keeps the key: the item
			// stays a collection entry and is not flagged again later.
			if (!data.Item.ContainsKey(itemId)) {
				data.NewItem.Add(itemId);
			}
			data.Item[itemId] = Util.Clip(num, ItemMin, ItemMax);
		}
		public bool IsNewItem(int itemId) {
			return data.NewItem.Contains(itemId);
		}
		public void RemoveNew(int itemId) {
			data.NewItem.Remove(itemId);
		}
		public int GetItemCount(int itemId) {
			if (IsDefaultItem(itemId)) {
				return ItemMax;
			}
			if (data.Item.ContainsKey(itemId)) {
				// An owned rare item, by OdsData.GetItem(itemId).IsRare(), counts as full whatever
				// number is stored.
				return OdsData.GetItem(itemId).IsRare() ? ItemMax : data.Item[itemId];
			}
			return ItemMin;
		}

		public bool IsHaveItem(int itemId, int n = 1) {
			return n <= GetItemCount(itemId);
		}
		public bool IsCollection(int itemId) {
			// True once the id has any entry, even with a count of 0; only ClearItem or
			// ClearAllItem removes it.
			return IsDefaultItem(itemId) || data.Item.ContainsKey(itemId);
		}
		private bool IsDefaultItem(int itemId) {
			return Array.IndexOf(DefaultItemId, itemId) >= 0;
		}
		
		public void ClearItem(int itemId) {
			data.Item.Remove(itemId);
			data.NewItem.Remove(itemId);
		}
		public void ClearAllItem() {
			data.Item.Clear();
			data.NewItem.Clear();
		}

		//===============
		// インフォメーション
		//===============
		public int LastPopupInformationVersion() {
			return data.PopupInformationVersion;
		}
		public void SetPopupInformationVersion(int version) {
			data.PopupInformationVersion = version;
			// A new version restarts the count, so the counter applies to the stored version only.
			ResetPopupInformationCount();
		}
		public int GetPopupInformationCount() {
			return data.PopupInformationCount;
		}
		public void ResetPopupInformationCount() {
			data.PopupInformationCount = 0;
		}
		public void AdvancePopUpInformationCount() {
			data.PopupInformationCount += 1;
		}

		//===============
		// 合い言葉のもりすけ
		//===============
		public int GetProgress(int eventId) {
			if (!data.Progress.ContainsKey(eventId)) {
				return 0;
			}
			return data.Progress[eventId];
		}
		public int AdvanceProgress(int eventId, int maxValue = ProgressMaxValue, int addend = 1) {
			// Clips to 0..maxValue with Util.Clip and stores through SetProgress, so a result of 0
			// removes the entry: progress 1 with addend -1 leaves no key, and GetProgress then
			// returns 0.
			int tmp = Util.Clip(GetProgress(eventId) + addend, 0, maxValue);
			SetProgress(eventId, tmp);
			return GetProgress(eventId);
		}
		public void SetProgress(int eventId, int n) {
			// Zero is stored as absence, matching GetProgress's default, so the dictionary holds
			// only non-zero progress.
			if (n == 0) {
				ClearProgress(eventId);
			} else {
				data.Progress[eventId] = Util.Clip(n, 0, int.MaxValue);
			}
		}
		public void ClearProgress(int eventId) {
			if (!data.Progress.ContainsKey(eventId)) {
				return;
			}
			data.Progress.Remove(eventId);
		}

		//===============
		// ハイスコア
		//===============
		public bool UpdateTopScore(int charId, int score) {
			int ts = GetTopScore(charId);
			// A new record must be strictly greater: with 120 stored, a score of 120 returns false
			// and nothing changes.
			if (score <= ts) {
				return false;
			}
			SetTopScore(charId, score);
			return true;
		}
		public void SetTopScore(int charId, int score) {
			// Zero removes the key, and GetTopScore reads a missing key as 0.
			if (score == 0) {
				ClearTopScore(charId);
			} else {
				data.TopScore[charId] = Util.Clip(score, 0, int.MaxValue);
			}
		}
		public int GetTopScore(int charId) {
			if (!data.TopScore.ContainsKey(charId)) {
				return 0;
			}
			return data.TopScore[charId];
		}
		public void ClearTopScore(int charId) {
			if (!data.TopScore.ContainsKey(charId)) {
				return;
			}
			data.TopScore.Remove(charId);
		}

		//===============
		// ログインボーナス
		//===============
		public int GetLoginBonusDay(bool get = true) {
			// 安変したらアプリを再起動する必要あり
			if (get) {
				DateTime now = TimeUtil.GetCurrentTime(GetTimeOption.ServerOnly);
				DateTime lastTime = data.LastLoginBonusTime;
				// When this test passes, the stored day is returned, the next day is stored
				// wrapping at Popup.Instance.bonusLength, and the time is stamped; otherwise -1
				// means no bonus now and nothing changes. With bonusLength 7 and stored day 6, the
				// call returns 6 and stores 0.
				if (TimeUtil.IsAfter(lastTime.AddDays(1), now)) {
					int n = data.LoginBonusDay;
					if (TimeUtil.IsAfter(data.LastLoginBonusTime.AddDays(2), now)) {
						// 連続ログインが2を超えていたので0に戻す
						n = 0;
					}
					data.LoginBonusDay = (n+1) % Popup.Instance.bonusLength;
					data.LastLoginBonusTime = now;
					return n;
				} else {
					return -1;
				}
			} else {
				// With get false the stored day is only read, with no time check and no write.
				return data.LoginBonusDay;
			}
		}
		public void SetLoginBonusDay(int day) {
			data.LoginBonusDay = day;
		}
		public void BackLoginBonusTime() {
			// Puts the last bonus time one day before now, taking server time or local time.
			data.LastLoginBonusTime = TimeUtil.GetCurrentTime(GetTimeOption.ServerOrLocal).AddDays(-1);
		}
		public void UnsetLoginBonusTime() {
			data.LastLoginBonusTime = DateTime.MinValue;
		}
		
		//===============
		// 新アルゴリズム
		//===============
		public int IntAdd(string key, int add, bool nowSave = false) {
			return this.IntAdd(key, add, 0, int.MaxValue, nowSave);
		}

		public int IntAdd(string key, int add, int max, bool nowSave = false) {
			return this.IntAdd(key, add, 0, max, nowSave);
		}

		public int IntAdd(string key, int add, int min, int max, bool nowSave = false) {
			return 0;
		}

		//===============
		// デバッグ
		//===============
		public override string ToString() {
			// Json.NET dump of the wrapped data, for inspection.
			return JsonConvert.SerializeObject(data);
		}

		//===============
		// 初期化
		//===============
		public static SaveData CreateInitalSaveData() {
			// Builds a save with every collection allocated, because the editor indexes and adds
			// to them without null checks.
			var newData = new SaveData();
			newData.Version = LatestVersion;
			
			//===============
			// 所持金
			//===============
			newData.Coin = CoinMin;

			//===============
			// アイテム
			//===============
			newData.Item = new Dictionary<int, int>();
			// Seeded with the default item ids, so id 500 starts flagged as new.
			newData.NewItem = new List<int>(DefaultItemId);
			
			//===============
			// 合い言葉のもりすけ
			//===============
			newData.Progress = new Dictionary<int, int>();

			//===============
			// Popupチケット
			//===============
			newData.LastUseTimeForMiniGame = DateTime.MinValue;

			//===============
			// 動画チケット
			//===============
			newData.LastViewedTimeForAd = new DateTime[AdTicketMax];
			// The list is an array of exactly AdTicketMax slots, so its length is fixed and the
			// editor only indexes it; each slot starts at DateTime.MinValue, the same value
			// StoreAdTicket writes.
			for (int i = 0; i < AdTicketMax; i++) {
				newData.LastViewedTimeForAd[i] = DateTime.MinValue;
			}

			//===============
			// インフォメーション
			//===============
			newData.PopupInformationVersion = 0; // バージョンが低いほど、上にある
			newData.PopupInformationCount = 0;

			//===============
			// ハイスコア
			//===============
			newData.TopScore = new Dictionary<int, int>();

			//===============
			// ログインボーナス
			//===============
			newData.LastLoginBonusTime = DateTime.MinValue;
			newData.LoginBonusDay = 0;

			return newData;
		}
	}
}
