using EvraTo.Contracts.Custom.PortPlanning;
namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The values a view of the PortPlanning area is opened with.
    /// </summary>
    public class PortPlanningStartParameter
    {
        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets LnpId.
        /// </summary>
        public string LnpId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets PortHeaderDetails.
        /// </summary>
        public PortPlanningHeaderDetails PortHeaderDetails { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets FilterChanged.
        /// </summary>
        public object FilterChanged { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            StartDate = null;
            EndDate = null;
            PortHeaderDetails = null;
            FilterChanged = null;
        }

        /// <summary>
        /// Creates the parameter of the views opened in <paramref name="navigationContext"/>.
        /// </summary>
        public PortPlanningStartParameter(EvraTo.Framework.Common.Services.INavigationContext navigationContext = null)
        {
            NavigationContext = navigationContext;
        }

        /// <summary>
        /// Gets the context the views are opened in.
        /// </summary>
        public EvraTo.Framework.Common.Services.INavigationContext NavigationContext { get; private set; }

        /// <summary>
        /// Gets the name of the vessel.
        /// </summary>
        public string VesselName { get; private set; }

        /// <summary>
        /// Sets the period shown.
        /// </summary>
        public void SetDates(System.DateTime startDate, System.DateTime endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        /// <summary>
        /// Takes the vessel name from the selected menu item.
        /// </summary>
        public System.Threading.Tasks.Task SetVesselName()
        {
            VesselName = MenuItem?.DisplayText;
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
