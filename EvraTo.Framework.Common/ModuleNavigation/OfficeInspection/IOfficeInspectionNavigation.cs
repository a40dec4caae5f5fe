namespace EvraTo.Framework.Common.ModuleNavigation.OfficeInspection
{
    /// <summary>
    /// Opens the views of the OfficeInspection area.
    /// </summary>
    public interface IOfficeInspectionNavigation
    {
        /// <summary>
        /// Opens the view InspectionNavigateStartExisting stands for.
        /// </summary>
        void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.OfficeInspection.OfficeInspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view NavigateInspectionDashboard stands for.
        /// </summary>
        void NavigateInspectionDashboard();
    }
}
