using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface
{
    /// <summary>
    /// Hands a view's control instance to its view model once the view has set it.
    /// </summary>
    public interface IControlInstanceProvider : ICleanup
    {
        object Instance { get; }

        bool IsDisposed { get; }

        T CastInstanceAs<T>() where T : FrameworkElement;

        THandler GetBehaviorHandler<THandler>() where THandler : class, IBehaviorHandler, new();

        Task WaitForInstanceAsync();
    }
}
