/*
 * A plain mutable pair of x and y values of any one type; the default struct value leaves both at
 * T's default.
 */
namespace ZenmeVo
{
	/// <summary>
	/// 2次元の座標
	/// </summary>
	public struct Pos2<T>
	{
		public T x;
		public T y;

		public Pos2(T x, T y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
