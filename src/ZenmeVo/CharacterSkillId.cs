namespace ZenmeVo
{
	/// <summary>
	/// キャラクターのスキルIDです。
	/// </summary>
	public class CharacterSkillId
	{
		/// <summary>
		/// スキルなしです。
		/// </summary>
		public const int None = 0;

		/// <summary>
		/// Skill IDs are stored as plain ints; keep each value unique and do not renumber existing
		/// ones.
		/// </summary>
		public const int LongBlankTime = 1;

		public const int LongItemTime = 2;

		public const int NoDamageByFalling = 3;
	}
}
