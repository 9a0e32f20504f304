/*
 * Mutable four-field value type; assignment copies all of a, b, c and d.
 */
namespace ZenmeVo
{
	/// <summary>
	/// 4つの値の組
	/// </summary>
	public struct Tuple4<A, B, C, D>
	{
		public A a;
		public B b;
		public C c;
		public D d;

		public Tuple4(A a, B b, C c, D d)
		{
			this.a = a;
			this.b = b;
			this.c = c;
			this.d = d;
		}
	}
}
