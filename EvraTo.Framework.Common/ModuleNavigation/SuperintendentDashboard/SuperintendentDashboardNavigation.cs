/*
 * Although constructed for the "SuperintendentDashboard" area, every method opens a view of
 * another module: the HazOcs detail view, the Inspection start view, or any module view by name.
 * None of the methods takes or forwards a navigation context.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard
{
    /// <summary>
    /// The navigation of the SuperintendentDashboard area: each method opens the registered view its name stands for.
    /// </summary>
    public class SuperintendentDashboardNavigation : BaseModuleNavigation, ISuperintendentDashboardNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SuperintendentDashboardNavigation(IModuleService moduleService)
            : base("SuperintendentDashboard", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateIncidentReport(object selectedIncidentId, object vesselId, object startDateTime, System.DateTime endDateTime)
        {
            // The nested IncidentFilter initializer sets properties on the filter object the new
            // HazOcsParameter already holds, so that object must exist. A non-string id becomes
            // null through `as`, leaving a null entry in its list. Convert.ToDateTime turns a null
            // start into DateTime.MinValue.
            NavigateToView("HazOcs", "StartDetailView", new HazOcs.HazOcsParameter { SelectedIncidentId = selectedIncidentId as string, IncidentFilter = { IncidentIds = new List<string> { selectedIncidentId as string }, VesselIds = new List<string> { vesselId as string }, StartDateTime = Convert.ToDateTime(startDateTime), EndDateTime = endDateTime } });
        }

        /// <inheritdoc />
        public void NavigateInspections(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            // The caller's Inspection parameters are passed on unchanged.
            NavigateToView("Inspection", "StartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToModule(string moduleName, string viewName)
        {
            // Passing null hands no parameter object to the view that opens.
            NavigateToModuleView(moduleName, viewName, null);
        }
    }
}
