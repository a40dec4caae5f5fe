using System.Collections;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Patterns
{
    /// <summary>
    /// A side list or tab collection that a navigation view model creates, initialises and
    /// refreshes with the selection it is given; items can be added and removed as in a list.
    /// </summary>
    public interface INavigationChildCollection : IList, ICleanup
    {
        void Initialise();

        void Refresh(object parameter);

        /// <summary>
        /// Starts the collection on the parameter its screen was opened or refreshed with.
        /// </summary>
        void BeginNavigation(object parameter);

        void Clear();

        void AddRange(IEnumerable items);

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        int Count { get; }
    }
}
