using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.OfficeInspection
{
    /// <summary>
    /// The navigation of the OfficeInspection area: each method opens the registered view its name stands for.
    /// </summary>
    public class OfficeInspectionNavigation : BaseModuleNavigation, IOfficeInspectionNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public OfficeInspectionNavigation(IModuleService moduleService)
            : base("OfficeInspection", moduleService)
        {
        }

        /// <inheritdoc />
        public void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.OfficeInspection.OfficeInspectionsStartParameters parameter)
        {
            NavigateToView("OfficeInspection", "InspectionNavigateStartExistingView", parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionDashboard()
        {
            NavigateToView("OfficeInspection", "InspectionDashboardView");
        }
    }
}
