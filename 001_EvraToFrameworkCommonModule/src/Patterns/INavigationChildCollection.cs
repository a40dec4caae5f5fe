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

        void Clear();

        void AddRange(IEnumerable items);
    }
}
