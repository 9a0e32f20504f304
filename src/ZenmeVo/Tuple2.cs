namespace ZenmeVo
{
	/// <summary>
	/// 2つの値の組
	/// </summary>
	public struct Tuple2<A, B>
	{
		/// <summary>
		/// Public mutable fields; assigning the struct copies both members.
		/// </summary>
		public A a;
		public B b;

		public Tuple2(A a, B b)
		{
			this.a = a;
			this.b = b;
		}
	}
}
