using System.Collections.Generic;

namespace GsNetTools
{
	public static class GsCollections
	{
		// Index of the first item equal to value, or -1.
		public static int Contains<T>(IList<T> items, T value)
		{
			if (items == null)
				return -1;
			for (int i = 0; i < items.Count; i++)
			{
				if (EqualityComparer<T>.Default.Equals(items[i], value))
					return i;
			}
			return -1;
		}
	}
}
