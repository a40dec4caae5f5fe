using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.Common.ViewModel.Marine.OfficeHazOcc
{
    /// <summary>
    /// The values an office hazardous-occurrence view is opened with.
    /// </summary>
    public class OfficeHazOccNavigationParameter
    {
        public OfficeHazOccNavigationParameter()
        {
            IncidentFilter = new IncidentFilter();
        }

        /// <summary>
        /// Gets or sets the filter the opened list starts with.
        /// </summary>
        public IncidentFilter IncidentFilter { get; set; }

        /// <summary>
        /// Gets or sets the incident to select once the list loads.
        /// </summary>
        public string SelectedIncidentId { get; set; }

        /// <summary>
        /// Gets or sets whether the view was opened from the pending actions.
        /// </summary>
        public bool IsFromPendingActions { get; set; }
    }
}
