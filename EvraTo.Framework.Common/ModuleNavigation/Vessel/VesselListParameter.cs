using EvraTo.Contracts.Custom.Vessel;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Vessel;
namespace EvraTo.Framework.Common.ModuleNavigation.Vessel
{
    /// <summary>
    /// The values a view of the Vessel area is opened with.
    /// </summary>
    public class VesselListParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets UserMenuFilter.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem UserMenuFilter { get; set; }

        /// <summary>
        /// Gets or sets WelnerenId.
        /// </summary>
        public string WelnerenId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets IsOverdue.
        /// </summary>
        public bool IsOverdue { get; set; }

        /// <summary>
        /// Gets or sets OnSaveRefresh.
        /// </summary>
        public System.Action OnSaveRefresh { get; set; }

        /// <summary>
        /// Gets or sets CurrentMappedFleet.
        /// </summary>
        public object CurrentMappedFleet { get; set; }

        /// <summary>
        /// Gets or sets MappedFleets.
        /// </summary>
        public object MappedFleets { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets FilePath.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets ManagementEndDate.
        /// </summary>
        public System.DateTime? ManagementEndDate { get; set; }

        /// <summary>
        /// Gets or sets ManagementStartDate.
        /// </summary>
        public System.DateTime? ManagementStartDate { get; set; }

        /// <summary>
        /// Gets or sets MappedFleetIds.
        /// </summary>
        public System.Collections.Generic.List<string> MappedFleetIds { get; set; }

        /// <summary>
        /// Gets or sets TechnicalOfficeId.
        /// </summary>
        public string TechnicalOfficeId { get; set; }

        /// <summary>
        /// Gets or sets CurrentResponsibility.
        /// </summary>
        public object CurrentResponsibility { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets UpcomingResponsibility.
        /// </summary>
        public object UpcomingResponsibility { get; set; }

        /// <summary>
        /// Gets or sets DocAttachmentId.
        /// </summary>
        public string DocAttachmentId { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets IsFromResponsibilty.
        /// </summary>
        public bool IsFromResponsibilty { get; set; }

        /// <summary>
        /// Gets or sets IsNewImage.
        /// </summary>
        public bool IsNewImage { get; set; }

        /// <summary>
        /// Gets or sets ManagementType.
        /// </summary>
        public string ManagementType { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action<object> OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets SharedEntity.
        /// </summary>
        public object SharedEntity { get; set; }

        /// <summary>
        /// Gets or sets SurveyServicesList.
        /// </summary>
        public List<VesselDrydockIwsResponse> SurveyServicesList { get; set; }

        /// <summary>
        /// Gets or sets TechnicalOffice.
        /// </summary>
        public string TechnicalOffice { get; set; }

        /// <summary>
        /// Gets or sets VdiId.
        /// </summary>
        public string VdiId { get; set; }

        /// <summary>
        /// Gets or sets ClaimId.
        /// </summary>
        public string ClaimId { get; set; }

        /// <summary>
        /// Gets or sets CoyId.
        /// </summary>
        public string CoyId { get; set; }

        /// <summary>
        /// Gets or sets DocumentId.
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets EFormName.
        /// </summary>
        public string EFormName { get; set; }

        /// <summary>
        /// Gets or sets EstimatedManagementEndDate.
        /// </summary>
        public System.DateTime? EstimatedManagementEndDate { get; set; }

        /// <summary>
        /// Gets or sets EstimatedManagementStartDate.
        /// </summary>
        public System.DateTime? EstimatedManagementStartDate { get; set; }

        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public VesselPreviewFilter Filter { get; set; } = new VesselPreviewFilter();

        /// <summary>
        /// Gets or sets HasElevatedAccess.
        /// </summary>
        public bool HasElevatedAccess { get; set; }

        /// <summary>
        /// Gets or sets ProcurementEndDate.
        /// </summary>
        public System.DateTime? ProcurementEndDate { get; set; }

        /// <summary>
        /// Gets or sets ProcurementStartDate.
        /// </summary>
        public System.DateTime? ProcurementStartDate { get; set; }

        /// <summary>
        /// Gets or sets ReportHistoryId.
        /// </summary>
        public string ReportHistoryId { get; set; }

        /// <summary>
        /// Gets or sets ReportId.
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// Gets or sets UserId.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets VesselImageMaxSize.
        /// </summary>
        public double VesselImageMaxSize { get; set; }

        /// <summary>
        /// Gets or sets SelectedTab.
        /// </summary>
        public string SelectedTab { get; set; }

        /// <summary>
        /// Gets or sets VlkIdMaintenanceType.
        /// </summary>
        public string VlkIdMaintenanceType { get; set; }

        /// <summary>
        /// Creates an empty parameter.
        /// </summary>
        public VesselListParameter()
        {
        }

        /// <summary>
        /// Creates the parameter of a vessel.
        /// </summary>
        public VesselListParameter(string parentId, string vesselId)
        {
            ParentId = parentId;
            VesselId = vesselId;
        }
    }
}
