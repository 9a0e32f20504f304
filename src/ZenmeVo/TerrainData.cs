using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class TerrainData : IOdsData {
		public const string DefaultName = "";
		[SerializeField] private string name;
		public const float DefaultHeight = 0f;
		[SerializeField] private float height;
		[SerializeField] private float charHeight;
		/// <summary>
		/// Side is set in the constructor, so a new instance holds DefaultSide.
		/// </summary>
		public const int DefaultSide = -1;
		[SerializeField] private int side;
		public const int DefaultEffect = 0;
		[SerializeField] private int effect;
		
		/// <summary>
		/// The constructor sets no member to the Default constants beyond
		/// those shown here.
		/// </summary>
		public TerrainData() {
			Name = string.Empty;
			Height = 0f;
			CharHeight = 0f;
			Side = DefaultSide;
			Effect = 0;
		}
		
		public string Name {
			get => name;
			set => name = value;
		}

		public float Height {
			get => height;
			set => height = value;
		}
		
		public float CharHeight {
			get => charHeight;
			set => charHeight = value;
		}

		public int Side {
			get => side;
			set => side = value;
		}

		public int Effect {
			get => effect;
			set => effect = value;
		}

		public static TerrainData Default = new TerrainData();
	}
}
