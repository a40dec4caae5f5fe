/*
 * Returns up to elementsCount items in random order by sorting each item on a new Guid; shorter
 * sources return every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public static class ListExtensions
    {
        public static List<T> GetRandomElements<T>(this IEnumerable<T> list,int elementsCount)
        {
            return list.OrderBy(it => Guid.NewGuid()).Take(elementsCount).ToList();
        }
    }
}
