// Stand-in for Boo.Lang.Runtime.RuntimeServices, the runtime helpers that UnityScript's compiler
// calls: only the members that the game's code uses.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b)
		{
			return a + b;
		}

		public static string op_Addition(string a, object b)
		{
			return a + b;
		}

		public static string op_Addition(object a, string b)
		{
			return a + b;
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			return Convert.ChangeType(value, toType);
		}

		public static bool EqualityOperator(object a, object b)
		{
			return Equals(a, b);
		}
	}
}
