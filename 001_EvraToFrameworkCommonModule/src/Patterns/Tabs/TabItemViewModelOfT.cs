using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.Patterns.Tabs
{
    /// <summary>
    /// A tab whose parameter has a known type; it refreshes through <see cref="Refresh(T)"/>.
    /// </summary>
    public abstract class TabItemViewModel<T> : TabItemViewModel
    {
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isSelected = false)
            : base(navigationContext, title, isSelected)
        {
        }

        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canChangeTabOnDirty, bool isSelected = false)
            : base(navigationContext, title, canChangeTabOnDirty, isSelected)
        {
        }

        protected TabItemViewModel()
        {
        }

        /// <summary>
        /// The parameter as its type; a parameter of another type reads as the default.
        /// </summary>
        public new T Parameter
        {
            get { return base.Parameter is T parameter ? parameter : default(T); }
            set { base.Parameter = value; }
        }

        public override void Refresh(object parameter)
        {
            Refresh(parameter is T typed ? typed : default(T));
        }

        public virtual void Refresh(T parameter)
        {
        }
    }
}
