using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc
{
    /// <summary>
    /// The navigation of the OfficeHazOcc area: each method opens the registered view its name stands for.
    /// </summary>
    public class OfficeHazOccNavigation : BaseModuleNavigation, IOfficeHazOccNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public OfficeHazOccNavigation(IModuleService moduleService)
            : base("OfficeHazOcc", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateToOfficeHazOccSafeActNaivigationView(object parameter)
        {
            NavigateToView("OfficeHazOcc", "OfficeHazOccSafeActNaivigationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToOfficeStartExisting(object parameter)
        {
            NavigateToView("OfficeHazOcc", "OfficeStartExistingView", parameter);
        }
    }
}
