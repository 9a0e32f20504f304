/*
 * Serializable world row with a name, a condition, character ids, stage ids and comic titles; the
 * character ids are given as one packed int and split by the CharId setter.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class WorldData : IOdsData {
		public const int StageLength = 8;
		public const int ComicLength = 3;
		public const string DefaultName = "";
		[SerializeField] private string name;
		public const int DefaultCondition = -1;
		[SerializeField] private int condition;
		public const int DefaultCharId = 0;
		// ReSharper disable once InconsistentNaming
		[SerializeField] private int[] charIds;
		public const int DefaultStageId = 0;
		[SerializeField] private int[] stageIds;
		// ReSharper disable once InconsistentNaming
		[SerializeField] private string[] comicTitles;

		public WorldData() {
			Name = string.Empty;
			Condition = -1;
			CharId = 0;
			StageIds = new int[0];
			ComicTitles = new string[0];
		}
		
		public string Name {
			get => name;
			set => name = value;
		}

		public int Condition {
			get => condition;
			set => condition = value;
		}

		public int CharId {
			get => charIds[0];
			// Values over 100 are split into value / 100 and value % 100, so 1203 gives {12, 3}
			// and 42 gives {42}; the getter returns only the first element, so it reads back 12,
			// not 1203.
			set {
				var newValue = new System.Collections.Generic.List<int>();
				if (100 < value) {
					newValue.Add(value / 100);
				}
				newValue.Add(value % 100);
				charIds = newValue.ToArray();
			}
		}
		
		public int[] CharIds => charIds;

		public int[] StageIds {
			get => stageIds;
			set => stageIds = value;
		}
		public string[] ComicTitles {
			get => comicTitles;
			set => comicTitles = value;
		}

		public static WorldData Default = new WorldData();
	}
}
