// Stand-in for UnityScript's runtime (UnityScript.Lang): not its code, only the members that the
// game's converted scripts call. Array is a growable list of objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set => items[index] = value;
		}

		public void Add(object value) => items.Add(value);

		public IEnumerator GetEnumerator() => new Enumerator(this);

		/// <summary>Walks an Array and can write a new value back at the current place.</summary>
		internal sealed class Enumerator : IEnumerator
		{
			readonly Array array;
			int index = -1;

			internal Enumerator(Array array) { this.array = array; }

			public object Current => array[index];

			public bool MoveNext() => ++index < array.length;

			public void Reset() => index = -1;

			internal void Update(object value) => array[index] = value;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object enumerable) => ((IEnumerable)enumerable).GetEnumerator();

		/// <summary>A loop variable that was assigned is written back into the Array it came from.</summary>
		public static void Update(IEnumerator enumerator, object value)
		{
			if (enumerator is Array.Enumerator walker)
				walker.Update(value);
		}
	}
}
