namespace ZenmeVo
{
	/// <summary>
	/// 地形効果を指定します。
	/// </summary>
	public class TerrainEffectId
	{
		/// <summary>
		/// 基本地形です。
		/// </summary>
		public const int Default = 0;

		/// <summary>
		/// 水です。
		/// </summary>
		public const int Water = 1;

		/// <summary>
		/// 穴です。
		/// </summary>
		public const int Hole = 2;

		/// <summary>
		/// Direction effects start at 200, apart from the basic terrain values 0 to 2.
		/// </summary>
		public const int Up = 200;

		public const int Down = 201;

		public const int Left = 202;

		public const int Right = 203;
	}
}
