using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Patterns
{
    /// <summary>
    /// A detail or tab that a navigation view model creates, initialises and refreshes with the
    /// selection it is given.
    /// </summary>
    public interface INavigationChild : ICleanup
    {
        void Initialise();

        void Refresh(object parameter);
    }
}
