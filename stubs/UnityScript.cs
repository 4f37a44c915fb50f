// Stand-in for the UnityScript runtime library that ships with the engine: the dynamic Array, only
// the members the game's scripts call. See README.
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
