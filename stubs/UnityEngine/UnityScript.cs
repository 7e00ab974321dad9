// Stand-in for the UnityScript runtime: the dynamic Array and parseInt that CarSpawn, WeaponAim and
// PackButton use.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(IEnumerable values) { foreach (var v in values) items.Add(v); }
		public static implicit operator Array(System.Array values) => new Array(values);

		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Add(object value) => items.Add(value);
		public void Clear() => items.Clear();
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value.Trim());
	}
}
