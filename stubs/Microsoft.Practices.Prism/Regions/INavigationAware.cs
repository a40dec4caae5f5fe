// Stand-in for Prism's INavigationAware: a view or view model told about navigation.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Implemented by navigation targets.
    /// </summary>
    public interface INavigationAware
    {
        /// <summary>
        /// Called after navigating to the target.
        /// </summary>
        void OnNavigatedTo(NavigationContext navigationContext);

        /// <summary>
        /// Whether this existing target handles the request.
        /// </summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        /// <summary>
        /// Called when navigating away from the target.
        /// </summary>
        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
