namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// A view shown in a navigation context: which view, with which parameter.
    /// </summary>
    public class NavigationInfo
    {
        private object _parameter;

        /// <summary>
        /// Creates the navigation info of the current view of <paramref name="navigationContext"/>.
        /// </summary>
        /// <param name="navigationContext">The context the view is shown in.</param>
        /// <param name="addToHistory">Whether the navigation is kept in the context's history.</param>
        public NavigationInfo(INavigationContext navigationContext, bool addToHistory = true)
        {
            NavigationContext = navigationContext;
            AddToHistory = addToHistory;
        }

        /// <summary>
        /// Creates the navigation info of a registered view.
        /// </summary>
        public NavigationInfo(string moduleName, string viewName, object parameter)
        {
            ModuleName = moduleName;
            ViewName = viewName;
            _parameter = parameter;
            AddToHistory = true;
        }

        /// <summary>
        /// Gets the context the view is shown in.
        /// </summary>
        public INavigationContext NavigationContext { get; internal set; }

        /// <summary>
        /// Gets whether the navigation is kept in the history.
        /// </summary>
        public bool AddToHistory { get; private set; }

        /// <summary>
        /// Gets the module of the view.
        /// </summary>
        public string ModuleName { get; internal set; }

        /// <summary>
        /// Gets the registered name of the view.
        /// </summary>
        public string ViewName { get; internal set; }

        /// <summary>
        /// Gets the view object once created.
        /// </summary>
        public object View { get; internal set; }

        /// <summary>
        /// Gets the view model of the view once created.
        /// </summary>
        public object ViewModel { get; internal set; }

        /// <summary>
        /// Gets the parameter the view was opened with.
        /// </summary>
        public object Parameter
        {
            get { return _parameter; }
        }

        /// <summary>
        /// Replaces the parameter, so that returning to the view restores the given state.
        /// </summary>
        public void SetParameter(object parameter)
        {
            _parameter = parameter;
        }
    }
}
