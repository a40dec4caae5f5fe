using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.View
{
    /// <summary>
    /// A view opened in the shell: its title, its navigation context and the view itself.
    /// </summary>
    public class ShellTab : ObservableObject
    {
        private bool _isDirty;

        /// <summary>
        /// Creates the tab of <paramref name="view"/> shown in <paramref name="navigationContext"/>.
        /// </summary>
        public ShellTab(string title, INavigationContext navigationContext, object view)
        {
            Title = title;
            NavigationContext = navigationContext;
            View = view;
            navigationContext.IsDirtyChanged += (sender, e) => IsDirty = navigationContext.IsDirty;
        }

        /// <summary>
        /// Gets the title shown on the tab.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the context the view is shown in.
        /// </summary>
        public INavigationContext NavigationContext { get; private set; }

        /// <summary>
        /// Gets the view.
        /// </summary>
        public object View { get; private set; }

        /// <summary>
        /// Gets whether the view holds unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            private set { Set(() => IsDirty, ref _isDirty, value); }
        }
    }
}
