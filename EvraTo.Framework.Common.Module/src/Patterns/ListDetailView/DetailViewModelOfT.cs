using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.Patterns.ListDetailView
{
    /// <summary>
    /// Detail View Model base class
    /// </summary>
    /// <typeparam name="T">A model type that represents the selected item</typeparam>
    public abstract partial class DetailViewModel<T> : DetailViewModel
        where T : class
    {
        protected DetailViewModel()
        {
        }

        protected DetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// The navigation parameter as the detail's item type; null when it is another type.
        /// </summary>
        public T NavParameter
        {
            get { return Parameter as T; }
        }

        /// <summary>
        /// NavParameter is announced before the base handling runs, so anything the base triggers
        /// sees the new value through bindings.
        /// </summary>
        protected override void OnParameterChanged()
        {
            RaisePropertyChanged(() => NavParameter);
            base.OnParameterChanged();
        }
    }
}
