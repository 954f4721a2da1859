// UnityScript.Lang, UnityScript's runtime: Array, UnityRuntimeServices and UnityBuiltins as called
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>
	/// Adds nothing to ArrayList in this stub, while UnityScript's Array also offers its own
	/// members such as Push, Pop and length.
	/// </summary>
	public class Array : ArrayList
	{
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			if (list != null)
				return new ListUpdateableEnumerator(list);
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator le = e as ListUpdateableEnumerator;
			if (le != null)
				le.Update(newValue);
		}

		private class ListUpdateableEnumerator : IEnumerator
		{
			private IList list;
			private int current = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[current]; }
			}

			public bool MoveNext()
			{
				current++;
				return current < list.Count;
			}

			public void Reset()
			{
				current = -1;
			}

			public void Update(object newValue)
			{
				list[current] = newValue;
			}
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static int parseInt(double value)
		{
			return (int)value;
		}

		public static int parseInt(int value)
		{
			return value;
		}
	}
}
