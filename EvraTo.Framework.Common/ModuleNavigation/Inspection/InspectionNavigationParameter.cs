using EvraTo.Contracts.Custom.Inspections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.DataServices.Shared.Contracts.Vessel;
namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// The values a view of the Inspection area is opened with.
    /// </summary>
    public class InspectionNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets InspectionId.
        /// </summary>
        public string InspectionId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets AreAccessible.
        /// </summary>
        public bool? AreAccessible { get; set; }

        /// <summary>
        /// Gets or sets InspectionType.
        /// </summary>
        public string InspectionType { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets RatingId.
        /// </summary>
        public string RatingId { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets SectionId.
        /// </summary>
        public string SectionId { get; set; }

        /// <summary>
        /// Gets or sets InspectionClosedDate.
        /// </summary>
        public System.DateTime? InspectionClosedDate { get; set; }

        /// <summary>
        /// Gets or sets IsInspectionDeleted.
        /// </summary>
        public bool IsInspectionDeleted { get; set; }

        /// <summary>
        /// Gets or sets AttachmentParameters.
        /// </summary>
        public EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters AttachmentParameters { get; set; }

        /// <summary>
        /// Gets or sets TplId.
        /// </summary>
        public string TplId { get; set; }

        /// <summary>
        /// Gets or sets OnSaveChanged.
        /// </summary>
        public System.Action<object> OnSaveChanged { get; set; }

        /// <summary>
        /// Gets or sets InspectionTypeId.
        /// </summary>
        public string InspectionTypeId { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets Comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets Detail.
        /// </summary>
        public InspectionFindingDetail Detail { get; set; }

        /// <summary>
        /// Gets or sets CommentSource.
        /// </summary>
        public string CommentSource { get; set; }

        /// <summary>
        /// Gets or sets InspectionReportStatusId.
        /// </summary>
        public string InspectionReportStatusId { get; set; }

        /// <summary>
        /// Gets or sets SectionName.
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// Gets or sets FleetId.
        /// </summary>
        public string FleetId { get; set; }

        /// <summary>
        /// Gets or sets InspectionStartDate.
        /// </summary>
        public System.DateTime? InspectionStartDate { get; set; }

        /// <summary>
        /// Gets or sets IsRootAndDirectCauseMandatory.
        /// </summary>
        public bool IsRootAndDirectCauseMandatory { get; set; }

        /// <summary>
        /// Gets or sets MenuType.
        /// </summary>
        public string MenuType { get; set; }

        /// <summary>
        /// Gets or sets OnSaveContinueChanged.
        /// </summary>
        public System.Action<object> OnSaveContinueChanged { get; set; }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets DctId.
        /// </summary>
        public string DctId { get; set; }

        /// <summary>
        /// Gets or sets FileName.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets FindingId.
        /// </summary>
        public string FindingId { get; set; }

        /// <summary>
        /// Gets or sets ImageName.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets IsTemplateGradingScaleApplicable.
        /// </summary>
        public bool IsTemplateGradingScaleApplicable { get; set; }

        /// <summary>
        /// Gets or sets SubModuleId.
        /// </summary>
        public string SubModuleId { get; set; }

        /// <summary>
        /// Gets or sets VstVersionNo.
        /// </summary>
        public int? VstVersionNo { get; set; }

        /// <summary>
        /// Gets or sets Caption.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets FilePath.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets FindingClearedDate.
        /// </summary>
        public System.DateTime? FindingClearedDate { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime FromDate { get; set; }

        /// <summary>
        /// Gets or sets IsNewImage.
        /// </summary>
        public bool IsNewImage { get; set; }

        /// <summary>
        /// Gets or sets PtrId.
        /// </summary>
        public string PtrId { get; set; }

        /// <summary>
        /// Gets or sets ShowQuestions.
        /// </summary>
        public bool ShowQuestions { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets UserId.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets CompanyId.
        /// </summary>
        public string CompanyId { get; set; }

        /// <summary>
        /// Gets or sets HistoricalRatingDetails.
        /// </summary>
        public List<HistoricalInspectionReportResponse> HistoricalRatingDetails { get; set; }

        /// <summary>
        /// Gets or sets ImageType.
        /// </summary>
        public string ImageType { get; set; }

        /// <summary>
        /// Gets or sets IsCoverImage.
        /// </summary>
        public bool IsCoverImage { get; set; }

        /// <summary>
        /// Gets or sets IsSection.
        /// </summary>
        public bool IsSection { get; set; }

        /// <summary>
        /// Gets or sets IsSelectFindingsTab.
        /// </summary>
        public bool IsSelectFindingsTab { get; set; }

        /// <summary>
        /// Gets or sets IsSelectPhotosTab.
        /// </summary>
        public bool IsSelectPhotosTab { get; set; }

        /// <summary>
        /// Gets or sets IsSendToOffice.
        /// </summary>
        public bool IsSendToOffice { get; set; }

        /// <summary>
        /// Gets or sets SeniorCrewList.
        /// </summary>
        public List<OnboardSeniorOfficer> SeniorCrewList { get; set; }

        /// <summary>
        /// Gets or sets CloudEntityExtensionDetails.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails { get; set; }

        /// <summary>
        /// Gets or sets CloudFileName.
        /// </summary>
        public string CloudFileName { get; set; }

        /// <summary>
        /// Gets or sets DatId.
        /// </summary>
        public string DatId { get; set; }

        /// <summary>
        /// Gets or sets EttId.
        /// </summary>
        public string EttId { get; set; }

        /// <summary>
        /// Gets or sets FindingDetails.
        /// </summary>
        public List<EvraTo.Contracts.Custom.Common.InspectionRatingFindingDetail> FindingDetails { get; set; }

        /// <summary>
        /// Gets or sets InspectionDetail.
        /// </summary>
        public object InspectionDetail { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets IsSaveContinue.
        /// </summary>
        public bool IsSaveContinue { get; set; }

        /// <summary>
        /// Gets or sets IsSectionRiskRatingApplicable.
        /// </summary>
        public bool IsSectionRiskRatingApplicable { get; set; }

        /// <summary>
        /// Gets or sets OnCaptionChanged.
        /// </summary>
        public System.Action<string> OnCaptionChanged { get; set; }

        /// <summary>
        /// Gets or sets OnInspectionDeleted.
        /// </summary>
        public System.Action<string> OnInspectionDeleted { get; set; }

        /// <summary>
        /// Gets or sets OnReopenComplete.
        /// </summary>
        public System.Action<string> OnReopenComplete { get; set; }

        /// <summary>
        /// Gets or sets ParentViewId.
        /// </summary>
        public string ParentViewId { get; set; }

        /// <summary>
        /// Gets or sets PreviousInspectionId.
        /// </summary>
        public string PreviousInspectionId { get; set; }

        /// <summary>
        /// Gets or sets RequiredToSync.
        /// </summary>
        public bool RequiredToSync { get; set; }

        /// <summary>
        /// Gets or sets ScreeningId.
        /// </summary>
        public string ScreeningId { get; set; }

        /// <summary>
        /// Gets or sets SectionHierarchy.
        /// </summary>
        public object SectionHierarchy { get; set; }

        /// <summary>
        /// Gets or sets TemplateName.
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or sets VesselIds.
        /// </summary>
        public System.Collections.Generic.List<string> VesselIds { get; set; }

        /// <summary>
        /// Gets or sets ActionToBePerformed.
        /// </summary>
        public System.Action<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> ActionToBePerformed { get; set; }

        /// <summary>
        /// Gets or sets CreateSubSectionFolder.
        /// </summary>
        public bool CreateSubSectionFolder { get; set; }

        /// <summary>
        /// Gets or sets DocumentMaxSize.
        /// </summary>
        public int DocumentMaxSize { get; set; }

        /// <summary>
        /// Gets or sets Photographs.
        /// </summary>
        public object Photographs { get; set; }

        /// <summary>
        /// Gets or sets ReportTypeList.
        /// </summary>
        public List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> ReportTypeList { get; set; }
    }
}
