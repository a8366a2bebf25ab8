// Replacement of the Java compatibility shims (java.util) of the maker's framework, written from src's callers.
// No Map here: src imports game beside java.util.
using System.Collections.Generic;

namespace java.util
{
	/// <summary> Java's Vector: an ordered list of objects. </summary>
	public class Vector
	{
		private readonly List<object> list_ = new List<object>();
		public void AddElement(object obj) { list_.Add(obj); }
		public object ElementAt(int index) { return list_[index]; }
		public object FirstElement() { return list_[0]; }
		public object LastElement() { return list_[list_.Count - 1]; }
		public int IndexOf(object obj) { return list_.IndexOf(obj); }
		public void InsertElementAt(object obj, int index) { list_.Insert(index, obj); }
		public void RemoveAllElements() { list_.Clear(); }
		public bool RemoveElement(object obj) { return list_.Remove(obj); }
		public void RemoveElementAt(int index) { list_.RemoveAt(index); }
		public void SetElementAt(object obj, int index) { list_[index] = obj; }
		public int Size() { return list_.Count; }
	}

	public static class JTool
	{
		/// <summary> Java's new T[a][b]...: a jagged array with every level allocated, for example int[][] of {2, 3}. </summary>
		public static T MakeArray<T>(int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}
		private static System.Array Make(System.Type type, int[] dims, int level)
		{
			System.Type element = type.GetElementType();
			System.Array a = System.Array.CreateInstance(element, dims[level]);
			if (level + 1 < dims.Length)
			{
				for (int i = 0; i < dims[level]; i++) a.SetValue(Make(element, dims, level + 1), i);
			}
			return a;
		}
	}
}
