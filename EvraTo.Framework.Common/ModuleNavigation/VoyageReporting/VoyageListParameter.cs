using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// The values a view of the VoyageReporting area is opened with.
    /// </summary>
    public class VoyageListParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets VesselDetail.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview VesselDetail { get; set; }

        /// <summary>
        /// Gets or sets FilterEndDate.
        /// </summary>
        public System.DateTime? FilterEndDate { get; set; }

        /// <summary>
        /// Gets or sets FilterStartDate.
        /// </summary>
        public System.DateTime? FilterStartDate { get; set; }

        /// <summary>
        /// Gets or sets EventEntryDate.
        /// </summary>
        public System.DateTime? EventEntryDate { get; set; }

        /// <summary>
        /// Gets or sets EventExitDate.
        /// </summary>
        public System.DateTime? EventExitDate { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets PlaId.
        /// </summary>
        public string PlaId { get; set; }

        /// <summary>
        /// Gets or sets IsEventInIceCondition.
        /// </summary>
        public bool IsEventInIceCondition { get; set; }

        /// <summary>
        /// Gets or sets SpaId.
        /// </summary>
        public string SpaId { get; set; }

        /// <summary>
        /// Gets or sets VoyageActivity.
        /// </summary>
        public EvraTo.Contracts.Custom.VoyageReporting.VoyageActivityReport VoyageActivity { get; set; }

        /// <summary>
        /// Gets or sets CanEditView.
        /// </summary>
        public bool CanEditView { get; set; }

        /// <summary>
        /// Gets or sets IsAutoViewOpen.
        /// </summary>
        public bool IsAutoViewOpen { get; set; }

        /// <summary>
        /// Gets or sets IsFromSeaPassage.
        /// </summary>
        public bool IsFromSeaPassage { get; set; }

        /// <summary>
        /// Gets or sets PsfId.
        /// </summary>
        public string PsfId { get; set; }

        /// <summary>
        /// Gets or sets DvrId.
        /// </summary>
        public string DvrId { get; set; }

        /// <summary>
        /// Gets or sets StatusId.
        /// </summary>
        public string StatusId { get; set; }

        /// <summary>
        /// Gets or sets VoyageId.
        /// </summary>
        public string VoyageId { get; set; }

        /// <summary>
        /// Gets or sets FaopDate.
        /// </summary>
        public System.DateTime? FaopDate { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets IsFromVerificationHistory.
        /// </summary>
        public bool IsFromVerificationHistory { get; set; }

        /// <summary>
        /// Gets or sets IsSelectEngineStep.
        /// </summary>
        public bool IsSelectEngineStep { get; set; }

        /// <summary>
        /// Gets or sets CanModifyActivityType.
        /// </summary>
        public bool CanModifyActivityType { get; set; }

        /// <summary>
        /// Gets or sets EventId.
        /// </summary>
        public string EventId { get; set; }

        /// <summary>
        /// Gets or sets EventName.
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// Gets or sets PpfId.
        /// </summary>
        public string PpfId { get; set; }

        /// <summary>
        /// Gets or sets IsFuelConsumptionVerificationApplicable.
        /// </summary>
        public bool IsFuelConsumptionVerificationApplicable { get; set; }

        /// <summary>
        /// Gets or sets PortDetails.
        /// </summary>
        public object PortDetails { get; set; }

        /// <summary>
        /// Gets or sets EospDate.
        /// </summary>
        public System.DateTime? EospDate { get; set; }

        /// <summary>
        /// Gets or sets HeaderDates.
        /// </summary>
        public EvraTo.Contracts.Custom.VoyageReporting.PortCallHeaderDetail HeaderDates { get; set; }

        /// <summary>
        /// Gets or sets CurrentNoonDate.
        /// </summary>
        public System.DateTime? CurrentNoonDate { get; set; }

        /// <summary>
        /// Gets or sets LastEventDate.
        /// </summary>
        public System.DateTime? LastEventDate { get; set; }

        /// <summary>
        /// Gets or sets LastEventDateFromIceConditionEntry.
        /// </summary>
        public System.DateTime? LastEventDateFromIceConditionEntry { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets ChtId.
        /// </summary>
        public string ChtId { get; set; }

        /// <summary>
        /// Gets or sets EnhancedNoonReportId.
        /// </summary>
        public string EnhancedNoonReportId { get; set; }

        /// <summary>
        /// Gets or sets EventDateForValidation.
        /// </summary>
        public System.DateTime? EventDateForValidation { get; set; }

        /// <summary>
        /// Gets or sets ExpectedDistance.
        /// </summary>
        public decimal? ExpectedDistance { get; set; }

        /// <summary>
        /// Gets or sets IsBunkeringTabSelected.
        /// </summary>
        public bool IsBunkeringTabSelected { get; set; }

        /// <summary>
        /// Gets or sets IsDigitalVerificationSelected.
        /// </summary>
        public bool IsDigitalVerificationSelected { get; set; }

        /// <summary>
        /// Gets or sets BunkeringId.
        /// </summary>
        public string BunkeringId { get; set; }

        /// <summary>
        /// Gets or sets IsFromEnvManager.
        /// </summary>
        public bool IsFromEnvManager { get; set; }

        /// <summary>
        /// Gets or sets IsVesselLoadedFlag.
        /// </summary>
        public object IsVesselLoadedFlag { get; set; }

        /// <summary>
        /// Gets or sets VerificationAwtSignOffResponseEntity.
        /// </summary>
        public object VerificationAwtSignOffResponseEntity { get; set; }

        /// <summary>
        /// Gets or sets EventViewName.
        /// </summary>
        public string EventViewName { get; set; }

        /// <summary>
        /// Gets or sets FcdId.
        /// </summary>
        public object FcdId { get; set; }

        /// <summary>
        /// Gets or sets IsClarificationRemarkColumn.
        /// </summary>
        public bool IsClarificationRemarkColumn { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets CanEditConsumption.
        /// </summary>
        public bool CanEditConsumption { get; set; }

        /// <summary>
        /// Gets or sets CanEditEventAfterVerification.
        /// </summary>
        public bool CanEditEventAfterVerification { get; set; }

        /// <summary>
        /// Gets or sets Comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets ComparisionReportDetails.
        /// </summary>
        public object ComparisionReportDetails { get; set; }

        /// <summary>
        /// Gets or sets DaughterVesselId.
        /// </summary>
        public string DaughterVesselId { get; set; }

        /// <summary>
        /// Gets or sets DaughterVesselName.
        /// </summary>
        public string DaughterVesselName { get; set; }

        /// <summary>
        /// Gets or sets IsAutoOpenCharterView.
        /// </summary>
        public bool IsAutoOpenCharterView { get; set; }

        /// <summary>
        /// Gets or sets IsBunkeringLCVMissing.
        /// </summary>
        public bool IsBunkeringLCVMissing { get; set; }

        /// <summary>
        /// Gets or sets IsFromCIICorrectionTab.
        /// </summary>
        public bool IsFromCIICorrectionTab { get; set; }

        /// <summary>
        /// Gets or sets IsFromConfirmPortCall.
        /// </summary>
        public bool IsFromConfirmPortCall { get; set; }

        /// <summary>
        /// Gets or sets IsFromVoyage.
        /// </summary>
        public bool IsFromVoyage { get; set; }

        /// <summary>
        /// Gets or sets PdlId.
        /// </summary>
        public string PdlId { get; set; }

        /// <summary>
        /// Gets or sets PortCallParameter.
        /// </summary>
        public object PortCallParameter { get; set; }

        /// <summary>
        /// Gets or sets PortEventConditionResponse.
        /// </summary>
        public object PortEventConditionResponse { get; set; }

        /// <summary>
        /// Gets or sets ReportUtcPredictedDateTime.
        /// </summary>
        public object ReportUtcPredictedDateTime { get; set; }

        /// <summary>
        /// Gets or sets SaveCommentAction.
        /// </summary>
        public System.Action<string> SaveCommentAction { get; set; }

        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets VerificationResponseEntity.
        /// </summary>
        public VoyageDigitalVerificationDetail VerificationResponseEntity { get; set; }

        /// <summary>
        /// Gets or sets VoyCode.
        /// </summary>
        public object VoyCode { get; set; }
    }
}
