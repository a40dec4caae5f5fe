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
        public void NavigateIncidentReport(object value, object value2, object value3, System.DateTime dateTime)
        {
            NavigateToView("HazOcs", "StartDetailView", new HazOcs.HazOcsParameter { SelectedIncidentId = value as string, IncidentFilter = { IncidentIds = new List<string> { value as string }, VesselIds = new List<string> { value2 as string }, StartDateTime = Convert.ToDateTime(value3), EndDateTime = dateTime } });
        }

        /// <inheritdoc />
        public void NavigateInspections(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            NavigateToView("Inspection", "StartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToModule(string text, string text2)
        {
            NavigateToModuleView(text, text2, null);
        }
    }
}
