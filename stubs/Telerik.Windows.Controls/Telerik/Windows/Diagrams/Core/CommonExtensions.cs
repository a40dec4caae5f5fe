// Stand-in for Telerik UI for WPF's CommonExtensions: sequence helpers.
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Diagrams.Core
{
    public static class CommonExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
