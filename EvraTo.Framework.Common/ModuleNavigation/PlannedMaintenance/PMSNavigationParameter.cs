using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class PMSNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets ScheduleTaskId.
        /// </summary>
        public string ScheduleTaskId { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderId.
        /// </summary>
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets IsInViewMode.
        /// </summary>
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets SourceTypeId.
        /// </summary>
        public string SourceTypeId { get; set; }

        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets WorkPlanningId.
        /// </summary>
        public string WorkPlanningId { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets UserAuthorityDetail.
        /// </summary>
        public WorkPlanningCurrentUserDetail UserAuthorityDetail { get; set; }

        /// <summary>
        /// Gets or sets JobName.
        /// </summary>
        public string JobName { get; set; }

        /// <summary>
        /// Gets or sets ShowBlueRibbonActions.
        /// </summary>
        public bool ShowBlueRibbonActions { get; set; }

        /// <summary>
        /// Gets or sets StatusId.
        /// </summary>
        public string StatusId { get; set; }

        /// <summary>
        /// Gets or sets SafetyPrecautionSourceTypeId.
        /// </summary>
        public string SafetyPrecautionSourceTypeId { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets SaveAction.
        /// </summary>
        public System.Action SaveAction { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets VivId.
        /// </summary>
        public string VivId { get; set; }

        /// <summary>
        /// Gets or sets OnWorkPlanningDetailsSaved.
        /// </summary>
        public System.Action<string> OnWorkPlanningDetailsSaved { get; set; }

        /// <summary>
        /// Gets or sets RequestId.
        /// </summary>
        public string RequestId { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderHistoryId.
        /// </summary>
        public string WorkOrderHistoryId { get; set; }

        /// <summary>
        /// Gets or sets OnWorkPlanningJobSaved.
        /// </summary>
        public System.Action<bool> OnWorkPlanningJobSaved { get; set; }

        /// <summary>
        /// Gets or sets PartName.
        /// </summary>
        public string PartName { get; set; }

        /// <summary>
        /// Gets or sets JobDescription.
        /// </summary>
        public string JobDescription { get; set; }

        /// <summary>
        /// Gets or sets SparesList.
        /// </summary>
        public object SparesList { get; set; }

        /// <summary>
        /// Gets or sets MakerRefNo.
        /// </summary>
        public string MakerRefNo { get; set; }

        /// <summary>
        /// Gets or sets ValidDays.
        /// </summary>
        public int ValidDays { get; set; }

        /// <summary>
        /// Gets or sets HasSimOps.
        /// </summary>
        public bool HasSimOps { get; set; }

        /// <summary>
        /// Gets or sets ParentComponentId.
        /// </summary>
        public string ParentComponentId { get; set; }

        /// <summary>
        /// Gets or sets SkipDefault.
        /// </summary>
        public bool SkipDefault { get; set; }

        /// <summary>
        /// Gets or sets VesselInventoryId.
        /// </summary>
        public string VesselInventoryId { get; set; }

        /// <summary>
        /// Gets or sets DrawingPosition.
        /// </summary>
        public string DrawingPosition { get; set; }

        /// <summary>
        /// Gets or sets IntervalTypeId.
        /// </summary>
        public string IntervalTypeId { get; set; }

        /// <summary>
        /// Gets or sets PlateSheetNo.
        /// </summary>
        public string PlateSheetNo { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderRequest.
        /// </summary>
        public EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest WorkOrderRequest { get; set; }

        /// <summary>
        /// Gets or sets IsFromBreakInPassage.
        /// </summary>
        public bool IsFromBreakInPassage { get; set; }

        /// <summary>
        /// Gets or sets IsInEditMode.
        /// </summary>
        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Gets or sets JobType.
        /// </summary>
        public string JobType { get; set; }

        /// <summary>
        /// Gets or sets PtrId.
        /// </summary>
        public string PtrId { get; set; }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets ComponentName.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets EPermitId.
        /// </summary>
        public string EPermitId { get; set; }

        /// <summary>
        /// Gets or sets OrderNumber.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets PopupOrigin.
        /// </summary>
        public VesselModules PopupOrigin { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets AddLinkedEPermitItemAction.
        /// </summary>
        public System.Action<LinkedEPermitDetails> AddLinkedEPermitItemAction { get; set; }

        /// <summary>
        /// Gets or sets HideHseHeader.
        /// </summary>
        public bool HideHseHeader { get; set; }

        /// <summary>
        /// Gets or sets IsWorkOrder.
        /// </summary>
        public bool IsWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets OpenAddNewSparePopupAction.
        /// </summary>
        public System.Action<object> OpenAddNewSparePopupAction { get; set; }

        /// <summary>
        /// Gets or sets SpareDetail.
        /// </summary>
        public SearchSparePartRequest SpareDetail { get; set; }

        /// <summary>
        /// Gets or sets ComponentRuntimeId.
        /// </summary>
        public string ComponentRuntimeId { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets IsSafetyPrecautionsTabSelected.
        /// </summary>
        public bool IsSafetyPrecautionsTabSelected { get; set; }

        /// <summary>
        /// Gets or sets JobIntervalTypeId.
        /// </summary>
        public string JobIntervalTypeId { get; set; }

        /// <summary>
        /// Gets or sets LocationList.
        /// </summary>
        public object LocationList { get; set; }

        /// <summary>
        /// Gets or sets AddedIdentifiers.
        /// </summary>
        public object AddedIdentifiers { get; set; }

        /// <summary>
        /// Gets or sets CatalogItemMappedToInventory.
        /// </summary>
        public System.Action<EvraTo.Contracts.Custom.Catalogue.ValidateCatalogueResponse> CatalogItemMappedToInventory { get; set; }

        /// <summary>
        /// Gets or sets CatalogueId.
        /// </summary>
        public string CatalogueId { get; set; }

        /// <summary>
        /// Gets or sets IsCopy.
        /// </summary>
        public bool IsCopy { get; set; }

        /// <summary>
        /// Gets or sets IsMapSpare.
        /// </summary>
        public bool IsMapSpare { get; set; }

        /// <summary>
        /// Gets or sets IsSafetyPrecautionsHidden.
        /// </summary>
        public bool IsSafetyPrecautionsHidden { get; set; }

        /// <summary>
        /// Gets or sets JobGuidelineText.
        /// </summary>
        public string JobGuidelineText { get; set; }

        /// <summary>
        /// Gets or sets LinkedJobId.
        /// </summary>
        public string LinkedJobId { get; set; }

        /// <summary>
        /// Gets or sets MarketPlaceTexts.
        /// </summary>
        public List<MarketPlaceTextResponse> MarketPlaceTexts { get; set; }

        /// <summary>
        /// Gets or sets NewInventoryAddedOrUpdated.
        /// </summary>
        public System.Action<EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse> NewInventoryAddedOrUpdated { get; set; }

        /// <summary>
        /// Gets or sets PartDetail.
        /// </summary>
        public SparePartDetail PartDetail { get; set; }

        /// <summary>
        /// Gets or sets SelectedCatalogue.
        /// </summary>
        public CatalogueDetailsResponse SelectedCatalogue { get; set; }

        /// <summary>
        /// Gets or sets SelectedInventory.
        /// </summary>
        public VesselInventoryResponse SelectedInventory { get; set; }

        /// <summary>
        /// Gets or sets SelectedWorkOrders.
        /// </summary>
        public object SelectedWorkOrders { get; set; }

        /// <summary>
        /// Gets or sets UniqueIdentifierType.
        /// </summary>
        public UniqueIdentiferDialogType? UniqueIdentifierType { get; set; }

        /// <summary>
        /// Gets or sets ePermitHierarchyResponse.
        /// </summary>
        public VesselEPermitHierarchyResponse ePermitHierarchyResponse { get; set; }

        /// <summary>
        /// Gets or sets ePermitResponse.
        /// </summary>
        public VesselEPermitResponse ePermitResponse { get; set; }

        /// <summary>
        /// Gets or sets ComponentRuntimeHistoryId.
        /// </summary>
        public string ComponentRuntimeHistoryId { get; set; }

        /// <summary>
        /// Gets or sets ImageUrl.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets IsCrewCertificateRequiredForControlOfWork.
        /// </summary>
        public bool IsCrewCertificateRequiredForControlOfWork { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets OnHseAddedOrLinked.
        /// </summary>
        public System.Action<bool> OnHseAddedOrLinked { get; set; }

        /// <summary>
        /// Gets or sets OrderType.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }

        /// <summary>
        /// Gets or sets PgrId.
        /// </summary>
        public string PgrId { get; set; }

        /// <summary>
        /// Gets or sets PmsLibraryJobId.
        /// </summary>
        public string PmsLibraryJobId { get; set; }

        /// <summary>
        /// Gets or sets ReqQuantity.
        /// </summary>
        public int ReqQuantity { get; set; }

        /// <summary>
        /// Gets or sets RodId.
        /// </summary>
        public string RodId { get; set; }

        /// <summary>
        /// Gets or sets SelectedMenuItem.
        /// </summary>
        public object SelectedMenuItem { get; set; }

        /// <summary>
        /// Gets or sets SelectedTreeHierarchy.
        /// </summary>
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> SelectedTreeHierarchy { get; set; }

        /// <summary>
        /// Gets or sets TotalRecievedQuantity.
        /// </summary>
        public int TotalRecievedQuantity { get; set; }

        /// <summary>
        /// Gets or sets WorkPlanningStatusId.
        /// </summary>
        public string WorkPlanningStatusId { get; set; }

        /// <summary>
        /// Gets or sets AddedIdentifiersQuantity.
        /// </summary>
        public int AddedIdentifiersQuantity { get; set; }

        /// <summary>
        /// Gets or sets CatalogItemId.
        /// </summary>
        public string CatalogItemId { get; set; }

        /// <summary>
        /// Gets or sets ComponentRequest.
        /// </summary>
        public CopyComponentRequest ComponentRequest { get; set; }

        /// <summary>
        /// Gets or sets DialogQuestion.
        /// </summary>
        public string DialogQuestion { get; set; }

        /// <summary>
        /// Gets or sets EpmParentId.
        /// </summary>
        public string EpmParentId { get; set; }

        /// <summary>
        /// Gets or sets GoodReceiptSpareDetail.
        /// </summary>
        public object GoodReceiptSpareDetail { get; set; }

        /// <summary>
        /// Gets or sets IsCommentMandatory.
        /// </summary>
        public bool IsCommentMandatory { get; set; }

        /// <summary>
        /// Gets or sets IsCreateEPermit.
        /// </summary>
        public bool IsCreateEPermit { get; set; }

        /// <summary>
        /// Gets or sets IsFromComponent.
        /// </summary>
        public bool IsFromComponent { get; set; }

        /// <summary>
        /// Gets or sets IsFromLubeOilSetup.
        /// </summary>
        public bool IsFromLubeOilSetup { get; set; }

        /// <summary>
        /// Gets or sets IsMultiSelectEnabled.
        /// </summary>
        public bool IsMultiSelectEnabled { get; set; }

        /// <summary>
        /// Gets or sets IsRWDRejected.
        /// </summary>
        public bool IsRWDRejected { get; set; }

        /// <summary>
        /// Gets or sets IsRejectRWDView.
        /// </summary>
        public bool IsRejectRWDView { get; set; }

        /// <summary>
        /// Gets or sets JobTypeIds.
        /// </summary>
        public System.Collections.Generic.List<string> JobTypeIds { get; set; }

        /// <summary>
        /// Gets or sets LinkedBreakInListHeader.
        /// </summary>
        public object LinkedBreakInListHeader { get; set; }

        /// <summary>
        /// Gets or sets LocationDetails.
        /// </summary>
        public List<VesselInventoryLocation> LocationDetails { get; set; }

        /// <summary>
        /// Gets or sets LvdId.
        /// </summary>
        public string LvdId { get; set; }

        /// <summary>
        /// Gets or sets MappedRelatedJobs.
        /// </summary>
        public List<COWRelatedJobsDetailResponse> MappedRelatedJobs { get; set; }

        /// <summary>
        /// Gets or sets OnCloseOrCancelAction.
        /// </summary>
        public System.Action<object> OnCloseOrCancelAction { get; set; }

        /// <summary>
        /// Gets or sets OnEpermitsSelected.
        /// </summary>
        public System.Action<System.Collections.Generic.List<string>> OnEpermitsSelected { get; set; }

        /// <summary>
        /// Gets or sets OnRiskAssessmentSave.
        /// </summary>
        public System.Action<object> OnRiskAssessmentSave { get; set; }

        /// <summary>
        /// Gets or sets OnSaveAction.
        /// </summary>
        public System.Action<string> OnSaveAction { get; set; }

        /// <summary>
        /// Gets or sets Parameters.
        /// </summary>
        public List<RoundsJobParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets PermitName.
        /// </summary>
        public string PermitName { get; set; }

        /// <summary>
        /// Gets or sets RelatedJobsForSave.
        /// </summary>
        public System.Action<System.Collections.Generic.List<EvraTo.Contracts.Custom.PlannedMaintenance.COWRelatedJobsDetailResponse>> RelatedJobsForSave { get; set; }

        /// <summary>
        /// Gets or sets SaveButtonContent.
        /// </summary>
        public string SaveButtonContent { get; set; }

        /// <summary>
        /// Gets or sets SeaPassageHeader.
        /// </summary>
        public object SeaPassageHeader { get; set; }

        /// <summary>
        /// Gets or sets SelectedCrew.
        /// </summary>
        public object SelectedCrew { get; set; }

        /// <summary>
        /// Gets or sets SelectedPermitTypes.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedPermitTypes { get; set; }

        /// <summary>
        /// Gets or sets SharedSafetyPrecautionsObject.
        /// </summary>
        public object SharedSafetyPrecautionsObject { get; set; }

        /// <summary>
        /// Gets or sets SsmId.
        /// </summary>
        public string SsmId { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets AwatingApprovalDetails.
        /// </summary>
        public List<PMSAwatingApprovalDetail> AwatingApprovalDetails { get; set; }

        /// <summary>
        /// Gets or sets COWEstCompletionDate.
        /// </summary>
        public System.DateTime? COWEstCompletionDate { get; set; }

        /// <summary>
        /// Gets or sets COWPlanDate.
        /// </summary>
        public System.DateTime? COWPlanDate { get; set; }

        /// <summary>
        /// Gets or sets CbmExternalReportParameters.
        /// </summary>
        public EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.CbmReportParameter CbmExternalReportParameters { get; set; }

        /// <summary>
        /// Gets or sets Comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets ExternalRefreshCall.
        /// </summary>
        public System.Action ExternalRefreshCall { get; set; }

        /// <summary>
        /// Gets or sets FleetId.
        /// </summary>
        public string FleetId { get; set; }

        /// <summary>
        /// Gets or sets FromJobDetails.
        /// </summary>
        public bool FromJobDetails { get; set; }

        /// <summary>
        /// Gets or sets HierarchyTemplateId.
        /// </summary>
        public string HierarchyTemplateId { get; set; }

        /// <summary>
        /// Gets or sets IsAllocatedSpare.
        /// </summary>
        public bool IsAllocatedSpare { get; set; }

        /// <summary>
        /// Gets or sets IsBelvitoCatalogueAvailable.
        /// </summary>
        public bool IsBelvitoCatalogueAvailable { get; set; }

        /// <summary>
        /// Gets or sets IsCalendar.
        /// </summary>
        public bool IsCalendar { get; set; }

        /// <summary>
        /// Gets or sets IsEvents.
        /// </summary>
        public bool IsEvents { get; set; }

        /// <summary>
        /// Gets or sets IsFromJobMaintaince.
        /// </summary>
        public bool IsFromJobMaintaince { get; set; }

        /// <summary>
        /// Gets or sets IsFromVesselDashboard.
        /// </summary>
        public bool IsFromVesselDashboard { get; set; }

        /// <summary>
        /// Gets or sets IsLinkJobRequest.
        /// </summary>
        public bool IsLinkJobRequest { get; set; }

        /// <summary>
        /// Gets or sets IsParentMeter.
        /// </summary>
        public bool IsParentMeter { get; set; }

        /// <summary>
        /// Gets or sets IsRevolutions.
        /// </summary>
        public bool IsRevolutions { get; set; }

        /// <summary>
        /// Gets or sets IsRunningHours.
        /// </summary>
        public bool IsRunningHours { get; set; }

        /// <summary>
        /// Gets or sets LocateComponent.
        /// </summary>
        public bool LocateComponent { get; set; }

        /// <summary>
        /// Gets or sets MappedComponentIds.
        /// </summary>
        public System.Collections.Generic.List<string> MappedComponentIds { get; set; }

        /// <summary>
        /// Gets or sets MappedSpareIds.
        /// </summary>
        public System.Collections.Generic.List<string> MappedSpareIds { get; set; }

        /// <summary>
        /// Gets or sets ModuleAssociationDetail.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail ModuleAssociationDetail { get; set; }

        /// <summary>
        /// Gets or sets OnComponentCodeUpdated.
        /// </summary>
        public System.Action OnComponentCodeUpdated { get; set; }

        /// <summary>
        /// Gets or sets OnPermitCreatedOrLinked.
        /// </summary>
        public System.Action<bool> OnPermitCreatedOrLinked { get; set; }

        /// <summary>
        /// Gets or sets OnPurchaseBasketItemsMerged.
        /// </summary>
        public System.Action<string> OnPurchaseBasketItemsMerged { get; set; }

        /// <summary>
        /// Gets or sets OnSafetyPrecautionsSave.
        /// </summary>
        public System.Action<object> OnSafetyPrecautionsSave { get; set; }

        /// <summary>
        /// Gets or sets OnSave.
        /// </summary>
        public System.Action<bool> OnSave { get; set; }

        /// <summary>
        /// Gets or sets OnSelectAction.
        /// </summary>
        public System.Action<object> OnSelectAction { get; set; }

        /// <summary>
        /// Gets or sets OnSelectedAction.
        /// </summary>
        public System.Action<SearchCounterResponse> OnSelectedAction { get; set; }

        /// <summary>
        /// Gets or sets OnSelectedComponentFromHierarchy.
        /// </summary>
        public System.Action<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse> OnSelectedComponentFromHierarchy { get; set; }

        /// <summary>
        /// Gets or sets OnSparesCopied.
        /// </summary>
        public System.Action OnSparesCopied { get; set; }

        /// <summary>
        /// Gets or sets OnUnmapConsumableAction.
        /// </summary>
        public System.Action<string> OnUnmapConsumableAction { get; set; }

        /// <summary>
        /// Gets or sets OnUpdateHistoricalCounterReadingQueued.
        /// </summary>
        public System.Action<string> OnUpdateHistoricalCounterReadingQueued { get; set; }

        /// <summary>
        /// Gets or sets OrderStatus.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }

        /// <summary>
        /// Gets or sets PopupOriginModuleId.
        /// </summary>
        public string PopupOriginModuleId { get; set; }

        /// <summary>
        /// Gets or sets SaveModuleAssociation.
        /// </summary>
        public bool SaveModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets SelectedSpareSerialNumberToEdit.
        /// </summary>
        public object SelectedSpareSerialNumberToEdit { get; set; }

        /// <summary>
        /// Gets or sets SyaId.
        /// </summary>
        public string SyaId { get; set; }

        /// <summary>
        /// Gets or sets UniqueIdentifierId.
        /// </summary>
        public string UniqueIdentifierId { get; set; }

        /// <summary>
        /// Gets or sets UseTreeWithComponentHierarchy.
        /// </summary>
        public bool UseTreeWithComponentHierarchy { get; set; }

        /// <summary>
        /// Gets or sets VesselMenuTypeId.
        /// </summary>
        public string VesselMenuTypeId { get; set; }

        /// <summary>
        /// Gets or sets DueDate.
        /// </summary>
        public System.DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets FetchPermitAuthority.
        /// </summary>
        public bool FetchPermitAuthority { get; set; }

        /// <summary>
        /// Gets or sets IntervalFromValue.
        /// </summary>
        public object IntervalFromValue { get; set; }

        /// <summary>
        /// Gets or sets IntervalType.
        /// </summary>
        public object IntervalType { get; set; }

        /// <summary>
        /// Gets or sets IntervalValue.
        /// </summary>
        public object IntervalValue { get; set; }

        /// <summary>
        /// Gets or sets IsDuelFuelTypeApplicableForSystemArea.
        /// </summary>
        public bool IsDuelFuelTypeApplicableForSystemArea { get; set; }

        /// <summary>
        /// Gets or sets IsFromPendingDialog.
        /// </summary>
        public bool IsFromPendingDialog { get; set; }

        /// <summary>
        /// Gets or sets IsRetrieveComponent.
        /// </summary>
        public bool IsRetrieveComponent { get; set; }

        /// <summary>
        /// Gets or sets ModId.
        /// </summary>
        public object ModId { get; set; }

        /// <summary>
        /// Gets or sets OnWorkOrderRemove.
        /// </summary>
        public System.Action<System.Collections.Generic.List<string>> OnWorkOrderRemove { get; set; }

        /// <summary>
        /// Gets or sets OrderConfirmationStatusSelected.
        /// </summary>
        public System.Action<EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest> OrderConfirmationStatusSelected { get; set; }

        /// <summary>
        /// Gets or sets SFICodeKey.
        /// </summary>
        public string SFICodeKey { get; set; }

        /// <summary>
        /// Gets or sets SelectReportEformTab.
        /// </summary>
        public bool SelectReportEformTab { get; set; }
    }
}
