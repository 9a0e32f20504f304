/*
 * A class-only attribute carrying a Name string, which is null when constructed without arguments.
 */
using System;

namespace com.valmeto.lib.core
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PrefabAttribute : Attribute
	{
		public readonly string Name;
		public PrefabAttribute (string name)
		{
			Name = name;
		}

		public PrefabAttribute ()
		{
			Name = null;
		}
	}
}
