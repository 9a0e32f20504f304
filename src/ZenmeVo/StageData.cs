/*
 * Serializable stage row with a name, several int settings, item ids and a BGM id; the constructor
 * sets Name, CharId, MapId, PositionType, ScrollType, ItemIds and BgmId to the values of their
 * Default constants, with BgmId starting at 2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class StageData : IOdsData {
		public const string DefaultName = "";
		[SerializeField] private string name;
		public const int DefaultCharId = 0;
		[SerializeField] private int charId;
		public const int DefaultMapId = 0;
		[SerializeField] private int mapId;
		public const int DefaultPositionType = 0;
		[SerializeField] private int positionType;
		public const int DefaultScrollType = 0;
		[SerializeField] private int scrollType;
		public const int DefaultTapOperation = 0;
		[SerializeField] private int tapOperation;
		public const int ItemLength = 3;
		public const int DefaultItemId = -1;
		public readonly int[] DefaultItemIds = new int[0];
		[SerializeField] private int[] itemIds;
		public const int DefaultBgmId = 2;
		[SerializeField] private int bgmId;

		public StageData() {
			Name = string.Empty;
			CharId = 0;
			MapId = 0;
			PositionType = 0;
			ScrollType = 0;
			ItemIds = DefaultItemIds;
			BgmId = 2;
		}

		public string Name {
			get => name;
			set => name = value;
		}

		public int CharId {
			get => charId;
			set => charId = value;
		}
		
		public int MapId {
			get => mapId;
			set => mapId = value;
		}

		public int PositionType {
			get => positionType;
			set => positionType = value;
		}
		
		public int ScrollType {
			get => scrollType;
			set => scrollType = value;
		}
		
		public int TapOperation {
			get => tapOperation;
			set => tapOperation = value;
		}
		
		public int[] ItemIds {
			get => itemIds;
			// Copies only non-negative ids into a new array, so DefaultItemId -1 marks an empty
			// slot: {3, -1, 7} is stored as {3, 7}. The caller's array is never kept, and a null
			// value throws on value.Length.
			set {
				var newValue = new List<int>();
				for (var i = 0; i < value.Length; i++) {
					if (0 <= value[i]) {
						newValue.Add(value[i]);
					}
				}
				itemIds = newValue.ToArray();
			}
		}

		public int BgmId {
			get => bgmId;
			set => bgmId = value;
		}

		public static StageData Default = new StageData();
	}
}
