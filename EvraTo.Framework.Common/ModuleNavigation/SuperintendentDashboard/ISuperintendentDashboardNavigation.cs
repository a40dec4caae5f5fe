namespace EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard
{
    /// <summary>
    /// Opens the views of the SuperintendentDashboard area.
    /// </summary>
    public interface ISuperintendentDashboardNavigation
    {
        /// <summary>
        /// Opens the view NavigateIncidentReport stands for.
        /// </summary>
        void NavigateIncidentReport(object selectedIncidentId, object vesselId, object startDateTime, System.DateTime endDateTime);

        /// <summary>
        /// Opens the view NavigateInspections stands for.
        /// </summary>
        void NavigateInspections(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view <paramref name="viewName"/> of module <paramref name="moduleName"/> (the module's start view when it has none of that name).
        /// </summary>
        void NavigateToModule(string moduleName, string viewName);
    }
}
