using System.Collections.Generic;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// The values a view of the HazOcs area is opened with.
    /// </summary>
    public class HazOcsParameter
    {
        /// <summary>
        /// Gets or sets IncidentFilter.
        /// </summary>
        public IncidentFilter IncidentFilter { get; set; } = new IncidentFilter();

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ReportId.
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets TypeClassificationIds.
        /// </summary>
        public List<HazOccTypeDetailResponse> TypeClassificationIds { get; set; }

        /// <summary>
        /// Gets or sets PopupTitle.
        /// </summary>
        public string PopupTitle { get; set; }

        /// <summary>
        /// Gets or sets SelectedIncidentId.
        /// </summary>
        public string SelectedIncidentId { get; set; }

        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets HazOccSearchText.
        /// </summary>
        public string HazOccSearchText { get; set; }

        /// <summary>
        /// Gets or sets ParentReportId.
        /// </summary>
        public string ParentReportId { get; set; }

        /// <summary>
        /// Gets or sets FleetManagerClosureComments.
        /// </summary>
        public string FleetManagerClosureComments { get; set; }

        /// <summary>
        /// Gets or sets HseqManagerClosureComments.
        /// </summary>
        public string HseqManagerClosureComments { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets ExecuteMethod.
        /// </summary>
        public System.Action<object> ExecuteMethod { get; set; }

        /// <summary>
        /// Gets or sets IncidentDate.
        /// </summary>
        public System.DateTime IncidentDate { get; set; }

        /// <summary>
        /// Gets or sets IaeId.
        /// </summary>
        public string IaeId { get; set; }

        /// <summary>
        /// Gets or sets CanLinkChildHazoccReports.
        /// </summary>
        public bool CanLinkChildHazoccReports { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets IsInViewMode.
        /// </summary>
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Gets or sets ReferenceNumber.
        /// </summary>
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets IncidentTypeId.
        /// </summary>
        public string IncidentTypeId { get; set; }

        /// <summary>
        /// Gets or sets IsFromVoyage.
        /// </summary>
        public bool IsFromVoyage { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action<bool> OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets OnSaveRefreshOffhireLink.
        /// </summary>
        public System.Action<string> OnSaveRefreshOffhireLink { get; set; }

        /// <summary>
        /// Gets or sets HazoccDetail.
        /// </summary>
        public object HazoccDetail { get; set; }

        /// <summary>
        /// Gets or sets IncidentCommonDetail.
        /// </summary>
        public object IncidentCommonDetail { get; set; }

        /// <summary>
        /// Gets or sets IsFromPendingActions.
        /// </summary>
        public bool IsFromPendingActions { get; set; }

        /// <summary>
        /// Gets or sets OccurenceDate.
        /// </summary>
        public System.DateTime? OccurenceDate { get; set; }

        /// <summary>
        /// Gets or sets StatementId.
        /// </summary>
        public string StatementId { get; set; }

        /// <summary>
        /// Gets or sets HasAccessToMedicalManager.
        /// </summary>
        public bool HasAccessToMedicalManager { get; set; }

        /// <summary>
        /// Gets or sets IncidentVisibilities.
        /// </summary>
        public object IncidentVisibilities { get; set; }

        /// <summary>
        /// Gets or sets InnId.
        /// </summary>
        public string InnId { get; set; }

        /// <summary>
        /// Gets or sets IsActionClosed.
        /// </summary>
        public bool IsActionClosed { get; set; }

        /// <summary>
        /// Gets or sets IsStatusFilterAll.
        /// </summary>
        public bool? IsStatusFilterAll { get; set; }

        /// <summary>
        /// Gets or sets SelectedNotification.
        /// </summary>
        public IncidentNotification SelectedNotification { get; set; }

        /// <summary>
        /// Gets or sets IsSeverityFilterAll.
        /// </summary>
        public bool IsSeverityFilterAll { get; set; }

        /// <summary>
        /// Gets or sets IsTypeFilterAll.
        /// </summary>
        public bool IsTypeFilterAll { get; set; }

        /// <summary>
        /// Gets or sets FleetId.
        /// </summary>
        public string FleetId { get; set; }

        /// <summary>
        /// Gets or sets IncidentId.
        /// </summary>
        public object IncidentId { get; set; }

        /// <summary>
        /// Gets or sets MenuType.
        /// </summary>
        public string MenuType { get; set; }
    }
}
