using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Cleanup of the items of a list of view models.
    /// </summary>
    public static class ListCleanupExtensions
    {
        /// <summary>
        /// Cleans up every item of the list that can be cleaned up; the items stay in the list.
        /// </summary>
        public static void CleanupItems<T>(this IList<T> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items.OfType<ICleanup>().ToList())
            {
                item.Cleanup();
            }
        }
    }
}
