// A small replacement of the NGUI toolkit, written from its callers.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	/// <summary>
	/// Starts with eight slots; NGUI's buffer starts null, then 32.
	/// </summary>
	public T[] buffer = new T[8];
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add (T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, buffer.Length << 1);
		buffer[size++] = item;
	}

	public void Clear () { size = 0; }

	public IEnumerator<T> GetEnumerator ()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator(); }
}
