/*
 * Serializable row with an integer Type, meant to match one of the four Type constants, and a
 * string Contents; the constructor starts both at their Default values, and Default is one shared
 * instance built that way.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class HelpData : IOdsData {
		public const int TypeTitle = 0;
		public const int TypeText = 1;
		public const int TypeImage = 2;
		public const int TypeInnerTitle = 3;
		
		public const int DefaultType = -1;
		[SerializeField] private int type;
		public const string DefaultString = "";
		[SerializeField] private string contents;

		public HelpData() {
			type = DefaultType;
			contents = DefaultString;
		}
		
		public int Type {
			get => type;
			set => type = value;
		}

		public string Contents {
			get => contents;
			set => contents = value;
		}

		public static HelpData Default = new HelpData();
	}
}
