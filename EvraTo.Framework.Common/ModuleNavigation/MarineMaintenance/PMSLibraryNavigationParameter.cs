using System.Collections.Generic;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The values a view of the MarineMaintenance area is opened with.
    /// </summary>
    public class PMSLibraryNavigationParameter
    {
        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets MappedComponents.
        /// </summary>
        public List<ComponentExplorerSearchResponse> MappedComponents { get; set; }

        /// <summary>
        /// Gets or sets ParentComponentId.
        /// </summary>
        public string ParentComponentId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Gets or sets PgrId.
        /// </summary>
        public string PgrId { get; set; }

        /// <summary>
        /// Gets or sets PtrId.
        /// </summary>
        public string PtrId { get; set; }

        /// <summary>
        /// Gets or sets HasEventsCounter.
        /// </summary>
        public bool HasEventsCounter { get; set; }

        /// <summary>
        /// Gets or sets HasRevolutionCounter.
        /// </summary>
        public bool HasRevolutionCounter { get; set; }

        /// <summary>
        /// Gets or sets HasRunningHrsCounter.
        /// </summary>
        public bool HasRunningHrsCounter { get; set; }

        /// <summary>
        /// Gets or sets IsCalendarBasedIntervalJob.
        /// </summary>
        public bool IsCalendarBasedIntervalJob { get; set; }

        /// <summary>
        /// Gets or sets IsStandingJob.
        /// </summary>
        public bool IsStandingJob { get; set; }

        /// <summary>
        /// Gets or sets OnComponentsSelected.
        /// </summary>
        public object OnComponentsSelected { get; set; }

        /// <summary>
        /// Gets or sets SpareId.
        /// </summary>
        public string SpareId { get; set; }

        /// <summary>
        /// Gets or sets ValidateComponentsWithJobInterval.
        /// </summary>
        public bool ValidateComponentsWithJobInterval { get; set; }

        /// <summary>
        /// Gets or sets VesselIds.
        /// </summary>
        public object VesselIds { get; set; }
    }
}
