// Stand-in for Telerik UI for WPF's CollectionExtensions: list helpers.
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls
{
    public static class CollectionExtensions
    {
        public static void RemoveAll<T>(this IList<T> list, Predicate<T> match)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                }
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
