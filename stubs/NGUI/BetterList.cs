// Stands in for NGUI's BetterList<T>: a list with a public buffer and size.
public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
			if (buffer != null && size > 0) System.Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		return System.Array.IndexOf(buffer, item, 0, size);
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		// No range check here, unlike NGUI's BetterList, which ignores an index outside 0 to
		// size-1.
		--size;
		if (index < size) System.Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public void Clear() { size = 0; }

	public T[] ToArray()
	{
		T[] a = new T[size];
		if (size > 0) System.Array.Copy(buffer, a, size);
		return a;
	}
}
