using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Describes a range of items added to or removed from a collection in one operation.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class NotifyCollectionRangeChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        /// <param name="action">Whether the items were added or removed.</param>
        /// <param name="items">The items.</param>
        public NotifyCollectionRangeChangedEventArgs(NotifyCollectionChangedAction action, IList<T> items)
        {
            Action = action;
            var list = (IList)new List<T>(items ?? new List<T>());
            NewItems = action == NotifyCollectionChangedAction.Remove ? null : list;
            OldItems = action == NotifyCollectionChangedAction.Remove ? list : null;
        }

        /// <summary>
        /// Gets whether the items were added or removed.
        /// </summary>
        public NotifyCollectionChangedAction Action { get; }

        /// <summary>
        /// Gets the added items, or null.
        /// </summary>
        public IList NewItems { get; }

        /// <summary>
        /// Gets the removed items, or null.
        /// </summary>
        public IList OldItems { get; }
    }
}
