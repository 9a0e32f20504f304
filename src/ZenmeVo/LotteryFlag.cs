/*
 * Item-kind numbers matching the bit indices SetRandom passes to Util.IsFlagOn; Default has the
 * low 24 bits set.
 */
namespace ZenmeVo {
	public class LotteryFlag {
		public const int GoldApple = 0;
		public const int Clock = 1;
		public const int Heart = 2;
		public const int Sticker = 3;
		public const int Coin = 4;
		public const int StageCube = 5;
		public const int Default = 0xFFFFFF;
	}
}
