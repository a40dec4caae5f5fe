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
        void NavigateIncidentReport(object value, object value2, object value3, System.DateTime dateTime);

        /// <summary>
        /// Opens the view NavigateInspections stands for.
        /// </summary>
        void NavigateInspections(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view <paramref name="text2"/> of module <paramref name="text"/> (the module's start view when it has none of that name).
        /// </summary>
        void NavigateToModule(string text, string text2);
    }
}
