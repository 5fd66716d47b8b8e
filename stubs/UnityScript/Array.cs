// Stand-in for UnityScript.Lang.Array, UnityScript's dynamic array: only the members that the
// game's code uses. It wraps the System.Array that it is made from.
namespace UnityScript.Lang
{
	public class Array
	{
		private readonly System.Array items;

		public Array(System.Array items)
		{
			this.items = items;
		}

		public static implicit operator Array(System.Array items)
		{
			return new Array(items);
		}

		public int length
		{
			get { return items.Length; }
		}

		public object this[int index]
		{
			get { return items.GetValue(index); }
		}
	}
}
