// Stand-in for the UnityScript and Boo runtime libraries that ship with the engine: the dynamic
// Array and Boo's equality helper, only the members the game's scripts call. See README.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public int length { get { return Count; } }

		public void push(object value)
		{
			Add(value);
		}

		public void Push(object value)
		{
			Add(value);
		}

		public void clear()
		{
			Clear();
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}
	}
}
