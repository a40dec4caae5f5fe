namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// Opens the views of the PlannedMaintenance area.
    /// </summary>
    public interface IPlannedMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view ConsumptionApprovalConfirmationDialog stands for.
        /// </summary>
        void ConsumptionApprovalConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view LubeOilMappedConsumablesDialog stands for.
        /// </summary>
        void LubeOilMappedConsumablesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NaviagteFileAttachments stands for.
        /// </summary>
        void NaviagteFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int? maxFileUploadCount, int fileUploadedCount);

        /// <summary>
        /// Opens the view NaviagtePlannedMaintenanceAttachments stands for.
        /// </summary>
        void NaviagtePlannedMaintenanceAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int maxFileUploadCount, int fileUploadedCount, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory);

        /// <summary>
        /// Opens the view NaviagteSupportingDocumentsAddEditView stands for.
        /// </summary>
        void NaviagteSupportingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> filesToUpload, string parentId, object documentId, string accountingCompanyId, string orderNumber, EvraTo.Framework.Common.Model.Purchasing.TechnicalDocumentEntityDetail technicalDocumentEntityDetail, object subModule, string dctId, object searchTag, string vesselId);

        /// <summary>
        /// Opens the view NavigateAddComponentCreateRequisitionService stands for.
        /// </summary>
        void NavigateAddComponentCreateRequisitionService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string vesselInventoryId, object vesselName, bool isNewService, string vlkIdModule);

        /// <summary>
        /// Opens the view NavigateAddComponentRotation stands for.
        /// </summary>
        void NavigateAddComponentRotation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId);

        /// <summary>
        /// Opens the view NavigateAddComponentToLandingBasketDialog stands for.
        /// </summary>
        void NavigateAddComponentToLandingBasketDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditJob stands for.
        /// </summary>
        void NavigateAddEditJob(string vesselName, string vesselId, string jobId, string systemArea, object parentId, bool copyJob, bool isInViewMode, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool retrieveJob = default, bool pendingDialog = default, bool approveRequest = default, bool approveTechRequest = default);

        /// <summary>
        /// Opens the view NavigateAddEditUniqueIdentifierView stands for.
        /// </summary>
        void NavigateAddEditUniqueIdentifierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddFromCatalogueView stands for.
        /// </summary>
        void NavigateAddFromCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAddGoodsReceipt stands for.
        /// </summary>
        void NavigateAddGoodsReceipt(object parameter);

        /// <summary>
        /// Opens the view NavigateAddInventoryLocation stands for.
        /// </summary>
        void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId = null);

        /// <summary>
        /// Opens the view NavigateAddInventoryStockSearchView stands for.
        /// </summary>
        void NavigateAddInventoryStockSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string addPartToLocationId, object parentId, object selectedSpare);

        /// <summary>
        /// Opens the view NavigateAddMultipleLocations stands for.
        /// </summary>
        void NavigateAddMultipleLocations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId);

        /// <summary>
        /// Opens the view NavigateAddNewPart stands for.
        /// </summary>
        void NavigateAddNewPart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAddNewService stands for.
        /// </summary>
        void NavigateAddNewService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAddOrEditComponent stands for.
        /// </summary>
        void NavigateAddOrEditComponent(object parentNavigationId, string categoryId, string componentId, object parentComponentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, object copyComponent = default, bool isDetailBackNavigation = default, bool isFromAddOrEdit = default, bool isViewMode = default, object sfiCode = default, bool isSchedulerMode = default, bool isFromMapping = default);

        /// <summary>
        /// Opens the view NavigateAddOrEditSpares stands for.
        /// </summary>
        void NavigateAddOrEditSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string selectedSpareId, string componentId = default, object isScreenHavingMaintenanceGridView = default, bool isReadOnly = default);

        /// <summary>
        /// Opens the view NavigateAddPartToLocation stands for.
        /// </summary>
        void NavigateAddPartToLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, object selectedSpare);

        /// <summary>
        /// Opens the view NavigateAddToPurchaseBasket stands for.
        /// </summary>
        void NavigateAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sparesList);

        /// <summary>
        /// Opens the view NavigateAddUniqueIdentifierDialogView stands for.
        /// </summary>
        void NavigateAddUniqueIdentifierDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddVesselEPermitDetail stands for.
        /// </summary>
        void NavigateAddVesselEPermitDetail(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddVesselEPermitDialog stands for.
        /// </summary>
        void NavigateAddVesselEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAdjustStock stands for.
        /// </summary>
        void NavigateAdjustStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateApproveRescheduleWorkOrder stands for.
        /// </summary>
        void NavigateApproveRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAwaitingApprovalPopup stands for.
        /// </summary>
        void NavigateAwaitingApprovalPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateBulkImport stands for.
        /// </summary>
        void NavigateBulkImport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateBulkImportSummaryView stands for.
        /// </summary>
        void NavigateBulkImportSummaryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateBulkSpareImportBeyondMaxLengthView stands for.
        /// </summary>
        void NavigateBulkSpareImportBeyondMaxLengthView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.BulkImportSparesNavigationParameters parameter);

        /// <summary>
        /// Opens the view NavigateCatalogueMappedComponentDetailsView stands for.
        /// </summary>
        void NavigateCatalogueMappedComponentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedCatalogue);

        /// <summary>
        /// Opens the view NavigateCertificatesHistoryDialog stands for.
        /// </summary>
        void NavigateCertificatesHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId);

        /// <summary>
        /// Opens the view NavigateCertificatesReportWorkOrder stands for.
        /// </summary>
        void NavigateCertificatesReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string componentId, string workOrderHistoryId = default);

        /// <summary>
        /// Opens the view NavigateChangeResponsibility stands for.
        /// </summary>
        void NavigateChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string workOrderId, string workOrderStatusId);

        /// <summary>
        /// Opens the view NavigateCloneResource stands for.
        /// </summary>
        void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object componentList, object componentDetail);

        /// <summary>
        /// Opens the view NavigateCloseOrderWizardViewDialog stands for.
        /// </summary>
        void NavigateCloseOrderWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCloseWorkOrderDialog stands for.
        /// </summary>
        void NavigateCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateComponent stands for.
        /// </summary>
        void NavigateComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateComponentCounter stands for.
        /// </summary>
        void NavigateComponentCounter(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateComponentCounterEditRunningHourDetails stands for.
        /// </summary>
        void NavigateComponentCounterEditRunningHourDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object componentRunTimeId, object parentId, bool isViewMode = default);

        /// <summary>
        /// Opens the view NavigateComponentCounterUpdateReadings stands for.
        /// </summary>
        void NavigateComponentCounterUpdateReadings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string intervalTypeId, object parentId);

        /// <summary>
        /// Opens the view NavigateComponentGroup stands for.
        /// </summary>
        void NavigateComponentGroup(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateComponentRotation stands for.
        /// </summary>
        void NavigateComponentRotation(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateConditionalTriggerDailogue stands for.
        /// </summary>
        void NavigateConditionalTriggerDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object baseID, object componentId, object pstId);

        /// <summary>
        /// Opens the view NavigateConfirmOrderDeliveryLocationView stands for.
        /// </summary>
        void NavigateConfirmOrderDeliveryLocationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.ConfirmRequisitionLocationParameter parameter);

        /// <summary>
        /// Opens the view NavigateControlOfWorkDashboardOverview stands for.
        /// </summary>
        void NavigateControlOfWorkDashboardOverview();

        /// <summary>
        /// Opens the view NavigateCopyDescriptionDialog stands for.
        /// </summary>
        void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId, object jobTypeId, object jobIdList = default, bool isMapJob = default);

        /// <summary>
        /// Opens the view NavigateCopySparesDialog stands for.
        /// </summary>
        void NavigateCopySparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCreateRequisition stands for.
        /// </summary>
        void NavigateCreateRequisition(object parameter);

        /// <summary>
        /// Opens the view NavigateEPermitLinkedDetailsDialogView stands for.
        /// </summary>
        void NavigateEPermitLinkedDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditCBMStandards stands for.
        /// </summary>
        void NavigateEditCBMStandards(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, object conditionStandardsList);

        /// <summary>
        /// Opens the view NavigateEditInventoryLocation stands for.
        /// </summary>
        void NavigateEditInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string locationId, object parentId);

        /// <summary>
        /// Opens the view NavigateEditJobDialog stands for.
        /// </summary>
        void NavigateEditJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateFindSpare stands for.
        /// </summary>
        void NavigateFindSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateFreightMemo stands for.
        /// </summary>
        void NavigateFreightMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string freightOrderNumber, string vesselId);

        /// <summary>
        /// Opens the view NavigateFreightOrder stands for.
        /// </summary>
        void NavigateFreightOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string freightOrderNumber, string vesselId);

        /// <summary>
        /// Opens the view NavigateGlobalPartsSearchDialog stands for.
        /// </summary>
        void NavigateGlobalPartsSearchDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateHazardousGoodsReport stands for.
        /// </summary>
        void NavigateHazardousGoodsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateHseAssessment stands for.
        /// </summary>
        void NavigateHseAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateImageEditorView stands for.
        /// </summary>
        void NavigateImageEditorView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imageSource, string parentId, string title, bool isViewMode);

        /// <summary>
        /// Opens the view NavigateImageViewer stands for.
        /// </summary>
        void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments, bool showThumbnails, string workOrderHistoryId = null);

        /// <summary>
        /// Opens the view NavigateImageViewerNavigation stands for.
        /// </summary>
        void NavigateImageViewerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments, int selectedIndex);

        /// <summary>
        /// Opens the view NavigateInsufficientSparesWorkOrderView stands for.
        /// </summary>
        void NavigateInsufficientSparesWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateInventoryByComponentReport stands for.
        /// </summary>
        void NavigateInventoryByComponentReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateInventoryByLocationReport stands for.
        /// </summary>
        void NavigateInventoryByLocationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateInventoryUpdateByComponent stands for.
        /// </summary>
        void NavigateInventoryUpdateByComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object systemArea, object parentId, bool fromSelectComponent, object parentComponentId);

        /// <summary>
        /// Opens the view NavigateInventoryUpdateSelectComponent stands for.
        /// </summary>
        void NavigateInventoryUpdateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, string vlkIdModule);

        /// <summary>
        /// Opens the view NavigateInventoryValueReport stands for.
        /// </summary>
        void NavigateInventoryValueReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateJobs stands for.
        /// </summary>
        void NavigateJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateLinkJobs stands for.
        /// </summary>
        void NavigateLinkJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLinkSpare stands for.
        /// </summary>
        void NavigateLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, System.Collections.Generic.List<string> partList, bool isStore = default, bool isMapSpare = default);

        /// <summary>
        /// Opens the view NavigateManageBarcodeDialog stands for.
        /// </summary>
        void NavigateManageBarcodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateManifestReport stands for.
        /// </summary>
        void NavigateManifestReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier);

        /// <summary>
        /// Opens the view NavigateMapComponent stands for.
        /// </summary>
        void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMapComponentDialog stands for.
        /// </summary>
        void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMapFormMasterSystemTree stands for.
        /// </summary>
        void NavigateMapFormMasterSystemTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, object topSystemAreaId);

        /// <summary>
        /// Opens the view NavigateMapInventoryLocation stands for.
        /// </summary>
        void NavigateMapInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object parentId, object locationIds);

        /// <summary>
        /// Opens the view NavigateMapJsaDialog stands for.
        /// </summary>
        void NavigateMapJsaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMapLocation stands for.
        /// </summary>
        void NavigateMapLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId);

        /// <summary>
        /// Opens the view NavigateMapSparesDailogue stands for.
        /// </summary>
        void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateMoveSparesPartialQuantityDialogView stands for.
        /// </summary>
        void NavigateMoveSparesPartialQuantityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMoveSparesView stands for.
        /// </summary>
        void NavigateMoveSparesView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateNoCatalogOrderLineReasonView stands for.
        /// </summary>
        void NavigateNoCatalogOrderLineReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateOrderLinesDialog stands for.
        /// </summary>
        void NavigateOrderLinesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateOrdersForVesselView stands for.
        /// </summary>
        void NavigateOrdersForVesselView();

        /// <summary>
        /// Opens the view NavigateParameterPerformanceDialog stands for.
        /// </summary>
        void NavigateParameterPerformanceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigatePendingComponentDialog stands for.
        /// </summary>
        void NavigatePendingComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId);

        /// <summary>
        /// Opens the view NavigatePendingFreightOrders stands for.
        /// </summary>
        void NavigatePendingFreightOrders(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier);

        /// <summary>
        /// Opens the view NavigatePendingJobDialog stands for.
        /// </summary>
        void NavigatePendingJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = default);

        /// <summary>
        /// Opens the view NavigatePendingRequestPopup stands for.
        /// </summary>
        void NavigatePendingRequestPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigatePmsOverviewReport stands for.
        /// </summary>
        void NavigatePmsOverviewReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigatePostponeBulkWorkOrder stands for.
        /// </summary>
        void NavigatePostponeBulkWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateProcessRequest stands for.
        /// </summary>
        void NavigateProcessRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePurchaseBasket stands for.
        /// </summary>
        void NavigatePurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object purchaseBasket = default);

        /// <summary>
        /// Opens the view NavigateQrCodeView stands for.
        /// </summary>
        void NavigateQrCodeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object qrCodeType, string vesselId);

        /// <summary>
        /// Opens the view NavigateReassignReportFormsView stands for.
        /// </summary>
        void NavigateReassignReportFormsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object pjlId, object pgrId, object formName);

        /// <summary>
        /// Opens the view NavigateRejectComponentDialog stands for.
        /// </summary>
        void NavigateRejectComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId);

        /// <summary>
        /// Opens the view NavigateRejectJobDialog stands for.
        /// </summary>
        void NavigateRejectJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId);

        /// <summary>
        /// Opens the view NavigateRelatedJobHSEAssessment stands for.
        /// </summary>
        void NavigateRelatedJobHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string scheduleTaskId, string workOrderId, object hseAssessment, bool isEditMode);

        /// <summary>
        /// Opens the view NavigateReopenReschedule stands for.
        /// </summary>
        void NavigateReopenReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, string vesselId, string workOrderId, object dueDate);

        /// <summary>
        /// Opens the view NavigateReopenRescheduleWorkOrder stands for.
        /// </summary>
        void NavigateReopenRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, string parentId);

        /// <summary>
        /// Opens the view NavigateReportForm stands for.
        /// </summary>
        void NavigateReportForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportFormParameters);

        /// <summary>
        /// Opens the view NavigateReportFormMapForm stands for.
        /// </summary>
        void NavigateReportFormMapForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object categoryId, string vesselId);

        /// <summary>
        /// Opens the view NavigateReportForms stands for.
        /// </summary>
        void NavigateReportForms(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateReportPerformanceRangeWO stands for.
        /// </summary>
        void NavigateReportPerformanceRangeWO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateReportWorkDone stands for.
        /// </summary>
        void NavigateReportWorkDone(object parameter);

        /// <summary>
        /// Opens the view NavigateRescheduleWorkOrder stands for.
        /// </summary>
        void NavigateRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateRescheduleWorkOrderPopup stands for.
        /// </summary>
        void NavigateRescheduleWorkOrderPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateRevisitRescheduleHistory stands for.
        /// </summary>
        void NavigateRevisitRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reviseRescheduleHistory);

        /// <summary>
        /// Opens the view NavigateRoundsHistoryDialog stands for.
        /// </summary>
        void NavigateRoundsHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId = default);

        /// <summary>
        /// Opens the view NavigateRoundsReportWorkDoneDialog stands for.
        /// </summary>
        void NavigateRoundsReportWorkDoneDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId);

        /// <summary>
        /// Opens the view NavigateRoundsReportWorkOrder stands for.
        /// </summary>
        void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSearchComponent stands for.
        /// </summary>
        void NavigateSearchComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType purchaseOrderType, bool isFromDefect);

        /// <summary>
        /// Opens the view NavigateSearchSpareComponentTreeDialogView stands for.
        /// </summary>
        void NavigateSearchSpareComponentTreeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSelectCatalogueView stands for.
        /// </summary>
        void NavigateSelectCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateSelectComponent stands for.
        /// </summary>
        void NavigateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string parentId, string vlkIdModule, bool isDefectWorkOrder, string hierarchyTemplateId = default);

        /// <summary>
        /// Opens the view NavigateSelectHazardousGoodsView stands for.
        /// </summary>
        void NavigateSelectHazardousGoodsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSetDefaultLocation stands for.
        /// </summary>
        void NavigateSetDefaultLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId);

        /// <summary>
        /// Opens the view NavigateSpareAttributesView stands for.
        /// </summary>
        void NavigateSpareAttributesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object attributeList);

        /// <summary>
        /// Opens the view NavigateSpareDetailsAddToPurchaseBasket stands for.
        /// </summary>
        void NavigateSpareDetailsAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object spare);

        /// <summary>
        /// Opens the view NavigateSpares stands for.
        /// </summary>
        void NavigateSpares(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object spareDetail = default, object vesselInventoryId = default);

        /// <summary>
        /// Opens the view NavigateSparesCategorySystemAreaTree stands for.
        /// </summary>
        void NavigateSparesCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateStandingWODialog stands for.
        /// </summary>
        void NavigateStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel);

        /// <summary>
        /// Opens the view NavigateStart stands for.
        /// </summary>
        void NavigateStart();

        /// <summary>
        /// Opens the view NavigateStockAgeingReport stands for.
        /// </summary>
        void NavigateStockAgeingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateStockLocationDetails stands for.
        /// </summary>
        void NavigateStockLocationDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedSpareId, object vesselId);

        /// <summary>
        /// Opens the view NavigateSuggestedOrderLine stands for.
        /// </summary>
        void NavigateSuggestedOrderLine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateSupplierPreferredReasonView stands for.
        /// </summary>
        void NavigateSupplierPreferredReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateSurveyScheduleView stands for.
        /// </summary>
        void NavigateSurveyScheduleView(string vesselId, bool isComponentCounterUpdated);

        /// <summary>
        /// Opens the view NavigateSystemAreaTree stands for.
        /// </summary>
        void NavigateSystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string parentId, object categoryId, bool isJobDetails, string jobName, string jobId, bool isAdd);

        /// <summary>
        /// Opens the view NavigateSystemAreaTreeDialog stands for.
        /// </summary>
        void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, bool isJobDetails = false, string jobName = null, string jobId = null, bool isAdd = false, string hierarchyTemplateId = null);

        /// <summary>
        /// Opens the view NavigateToAcknowledgeCrewDetailsViewDialog stands for.
        /// </summary>
        void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditAdhocJobNavigationViewDialog stands for.
        /// </summary>
        void NavigateToAddEditAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditAdhocJobView stands for.
        /// </summary>
        void NavigateToAddEditAdhocJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditStaff stands for.
        /// </summary>
        void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddThirdParty stands for.
        /// </summary>
        void NavigateToAddThirdParty(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAdhocjobsForCopyDialogView stands for.
        /// </summary>
        void NavigateToAdhocjobsForCopyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalEditProcessRequestDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalEditProcessRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalHistoryDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalJobDescriptionDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalJobDescriptionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalReviewCommentDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalReviewCommentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalReviewRequestCompleteDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalReviewRequestCompleteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalReviewRequestDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalReviewRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingApprovalReviewRequestLinkJobDialogView stands for.
        /// </summary>
        void NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCancelWorkPlanningJobDialogView stands for.
        /// </summary>
        void NavigateToCancelWorkPlanningJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToChangePerformingAuthorityDialog stands for.
        /// </summary>
        void NavigateToChangePerformingAuthorityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCompleteAdhocJobNavigationViewDialog stands for.
        /// </summary>
        void NavigateToCompleteAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCompleteFluidAnalysisWorkOrderView stands for.
        /// </summary>
        void NavigateToCompleteFluidAnalysisWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToComponentCounterReport stands for.
        /// </summary>
        void NavigateToComponentCounterReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToComponentCounterResetMeter stands for.
        /// </summary>
        void NavigateToComponentCounterResetMeter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToConfirmMapCatalogueItemToInventoryView stands for.
        /// </summary>
        void NavigateToConfirmMapCatalogueItemToInventoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCrewMeetingGuidelinesDialogView stands for.
        /// </summary>
        void NavigateToCrewMeetingGuidelinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToDailyPlanningReportDialog stands for.
        /// </summary>
        void NavigateToDailyPlanningReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDeleteWorkOrder stands for.
        /// </summary>
        void NavigateToDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditComponentDialogView stands for.
        /// </summary>
        void NavigateToEditComponentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToFluidAnalysisReportWorkDoneView stands for.
        /// </summary>
        void NavigateToFluidAnalysisReportWorkDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToImportJobView stands for.
        /// </summary>
        void NavigateToImportJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToInactiveComponentWorkOrdersView stands for.
        /// </summary>
        void NavigateToInactiveComponentWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkOrderLinesWizardDialogView stands for.
        /// </summary>
        void NavigateToLinkOrderLinesWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLocationDetailsView stands for.
        /// </summary>
        void NavigateToLocationDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object part);

        /// <summary>
        /// Opens the view NavigateToLubeOilConsumptionPrintReportDialogView stands for.
        /// </summary>
        void NavigateToLubeOilConsumptionPrintReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilConsumptionStartView stands for.
        /// </summary>
        void NavigateToLubeOilConsumptionStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilCurrentRobSetupView stands for.
        /// </summary>
        void NavigateToLubeOilCurrentRobSetupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilMapGradesWizardViewDialog stands for.
        /// </summary>
        void NavigateToLubeOilMapGradesWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilOpeningStockView stands for.
        /// </summary>
        void NavigateToLubeOilOpeningStockView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilSetupMapGradesDialogView stands for.
        /// </summary>
        void NavigateToLubeOilSetupMapGradesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilSetupPendingAlertView stands for.
        /// </summary>
        void NavigateToLubeOilSetupPendingAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilVesselSetup stands for.
        /// </summary>
        void NavigateToLubeOilVesselSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilViewGradesDialog stands for.
        /// </summary>
        void NavigateToLubeOilViewGradesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToManageParameters stands for.
        /// </summary>
        void NavigateToManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapAuthoritiesDialogView stands for.
        /// </summary>
        void NavigateToMapAuthoritiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapComponentsToJobsWizard stands for.
        /// </summary>
        void NavigateToMapComponentsToJobsWizard(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapCrewDialogView stands for.
        /// </summary>
        void NavigateToMapCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapCrewWithoutCertificateDialog stands for.
        /// </summary>
        void NavigateToMapCrewWithoutCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapJobDialog stands for.
        /// </summary>
        void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToMapReportEform stands for.
        /// </summary>
        void NavigateToMapReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapToInventory stands for.
        /// </summary>
        void NavigateToMapToInventory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToMappedCertificatesDialog stands for.
        /// </summary>
        void NavigateToMappedCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMappedCrewListDialogView stands for.
        /// </summary>
        void NavigateToMappedCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMappedCrewWithoutCertificateDialogView stands for.
        /// </summary>
        void NavigateToMappedCrewWithoutCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMappedToolsAndJigsDialog stands for.
        /// </summary>
        void NavigateToMappedToolsAndJigsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMeasurementStandardPopup stands for.
        /// </summary>
        void NavigateToMeasurementStandardPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string scheduleTaskId, object vesselId);

        /// <summary>
        /// Opens the view NavigateToMergePurchaseBasketItemView stands for.
        /// </summary>
        void NavigateToMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToOfficeJobDescription stands for.
        /// </summary>
        void NavigateToOfficeJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string officeJobDescription);

        /// <summary>
        /// Opens the view NavigateToOpenViewSSLinkDialog stands for.
        /// </summary>
        void NavigateToOpenViewSSLinkDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToOrderDetailsReport stands for.
        /// </summary>
        void NavigateToOrderDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string orderNumber);

        /// <summary>
        /// Opens the view NavigateToPendingOfficeApprovalDialogView stands for.
        /// </summary>
        void NavigateToPendingOfficeApprovalDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPendingOrdersView stands for.
        /// </summary>
        void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselInventoryId, string vesselId, string componentId);

        /// <summary>
        /// Opens the view NavigateToPlanCOWDialogView stands for.
        /// </summary>
        void NavigateToPlanCOWDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPlannedForWorkOrder stands for.
        /// </summary>
        void NavigateToPlannedForWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPostponeWorkOrder stands for.
        /// </summary>
        void NavigateToPostponeWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPreviouslyServicedView stands for.
        /// </summary>
        void NavigateToPreviouslyServicedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselInventoryId);

        /// <summary>
        /// Opens the view NavigateToPrintVesselEPermitDialogView stands for.
        /// </summary>
        void NavigateToPrintVesselEPermitDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToProcessDeleteWorkOrder stands for.
        /// </summary>
        void NavigateToProcessDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToReactivationWODialog stands for.
        /// </summary>
        void NavigateToReactivationWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToRejectedRWDDialogView stands for.
        /// </summary>
        void NavigateToRejectedRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRescheduleDetail stands for.
        /// </summary>
        void NavigateToRescheduleDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, object pwhId, bool isFromReport = default, bool isReadOnly = default, string mocId = default);

        /// <summary>
        /// Opens the view NavigateToRescheduleViaMOC stands for.
        /// </summary>
        void NavigateToRescheduleViaMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRetrieveComponentView stands for.
        /// </summary>
        void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId);

        /// <summary>
        /// Opens the view NavigateToRetrieveJobView stands for.
        /// </summary>
        void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId);

        /// <summary>
        /// Opens the view NavigateToRetrieveSparesView stands for.
        /// </summary>
        void NavigateToRetrieveSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId);

        /// <summary>
        /// Opens the view NavigateToReviewWorkOrderDetailsView stands for.
        /// </summary>
        void NavigateToReviewWorkOrderDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRoundWOPlannedForDialog stands for.
        /// </summary>
        void NavigateToRoundWOPlannedForDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRoundsPostponeDialog stands for.
        /// </summary>
        void NavigateToRoundsPostponeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSelectRelatedJobsDialog stands for.
        /// </summary>
        void NavigateToSelectRelatedJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToShipWorkOrderRWDDialogView stands for.
        /// </summary>
        void NavigateToShipWorkOrderRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSimultaneousOperationsDialog stands for.
        /// </summary>
        void NavigateToSimultaneousOperationsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSpareForecastView stands for.
        /// </summary>
        void NavigateToSpareForecastView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSpareUsageListReportView stands for.
        /// </summary>
        void NavigateToSpareUsageListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSpareUsedListReportDialogView stands for.
        /// </summary>
        void NavigateToSpareUsedListReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToStartAdhocJobNavigationViewDialog stands for.
        /// </summary>
        void NavigateToStartAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToStopAdhocJobNavigationViewDialog stands for.
        /// </summary>
        void NavigateToStopAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSupportingWorkOrder stands for.
        /// </summary>
        void NavigateToSupportingWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToUnlinkRelatedJobsDialogView stands for.
        /// </summary>
        void NavigateToUnlinkRelatedJobsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateComponentProcessRequestDialog stands for.
        /// </summary>
        void NavigateToUpdateComponentProcessRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUpdatePreviousReadingView stands for.
        /// </summary>
        void NavigateToUpdatePreviousReadingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewCounterMeterBrokenDetail stands for.
        /// </summary>
        void NavigateToViewCounterMeterBrokenDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewCounterMeterCalibrationDetail stands for.
        /// </summary>
        void NavigateToViewCounterMeterCalibrationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewHSEAssessment stands for.
        /// </summary>
        void NavigateToViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewHistoryOfRemarksAndFindings stands for.
        /// </summary>
        void NavigateToViewHistoryOfRemarksAndFindings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToViewJobDescription stands for.
        /// </summary>
        void NavigateToViewJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewLubeOilSupplyOrderLinesDialogView stands for.
        /// </summary>
        void NavigateToViewLubeOilSupplyOrderLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewReportEform stands for.
        /// </summary>
        void NavigateToViewReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewWorkHistoryDetail stands for.
        /// </summary>
        void NavigateToViewWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWorkBasketAwaitingApprovalView stands for.
        /// </summary>
        void NavigateToWorkBasketAwaitingApprovalView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWorkPlanningHistoryView stands for.
        /// </summary>
        void NavigateToWorkPlanningHistoryView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWorkPlanningLinksNavigationView stands for.
        /// </summary>
        void NavigateToWorkPlanningLinksNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWorkPlanningStartView stands for.
        /// </summary>
        void NavigateToWorkPlanningStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWorkPlanningView stands for.
        /// </summary>
        void NavigateToWorkPlanningView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateUnassignedSparesView stands for.
        /// </summary>
        void NavigateUnassignedSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateUnmapComponentFromVesselDialog stands for.
        /// </summary>
        void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, bool isUnmapDialog);

        /// <summary>
        /// Opens the view NavigateUnplannedWorkOrder stands for.
        /// </summary>
        void NavigateUnplannedWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateUpdateCertificate stands for.
        /// </summary>
        void NavigateUpdateCertificate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateUpdateInventoryByLocationView stands for.
        /// </summary>
        void NavigateUpdateInventoryByLocationView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object componentAreaHierarchyList);

        /// <summary>
        /// Opens the view NavigateUpdateJobDescription stands for.
        /// </summary>
        void NavigateUpdateJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string jobDescription, string job);

        /// <summary>
        /// Opens the view NavigateUpdateWorkOrderDescription stands for.
        /// </summary>
        void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string jobId, string description, bool isVesselJobDescription = default);

        /// <summary>
        /// Opens the view NavigateUsageHistory stands for.
        /// </summary>
        void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateValidateFromMarketPlaceView stands for.
        /// </summary>
        void NavigateValidateFromMarketPlaceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateValidateSparesView stands for.
        /// </summary>
        void NavigateValidateSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object potentialMatchRequest, object partList, bool isFromSpare = default, bool isConsumable = default, object orderLineNumbers = default, bool isOrderLineViewClosing = default, bool isFromEditSpares = default, bool isEditSparesPopup = default);

        /// <summary>
        /// Opens the view NavigateVesselGuidelines stands for.
        /// </summary>
        void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselGuidelines);

        /// <summary>
        /// Opens the view NavigateVesselOrderConfirmationView stands for.
        /// </summary>
        void NavigateVesselOrderConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isClosing, string itemID);

        /// <summary>
        /// Opens the view NavigateVesselOrders stands for.
        /// </summary>
        void NavigateVesselOrders(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object vesselOrderDetail = default);

        /// <summary>
        /// Opens the view NavigateVesselServiceListingTreeView stands for.
        /// </summary>
        void NavigateVesselServiceListingTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateVesselServiceListingView stands for.
        /// </summary>
        void NavigateVesselServiceListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateViewAssociatedJobs stands for.
        /// </summary>
        void NavigateViewAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateViewDuplicateSparePartDetails stands for.
        /// </summary>
        void NavigateViewDuplicateSparePartDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedSpareId);

        /// <summary>
        /// Opens the view NavigateViewGuidelines stands for.
        /// </summary>
        void NavigateViewGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string instructions);

        /// <summary>
        /// Opens the view NavigateViewHSEAssessment stands for.
        /// </summary>
        void NavigateViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wpoId, string pstId, object jobName = default, object model = default);

        /// <summary>
        /// Opens the view NavigateViewOrderHistory stands for.
        /// </summary>
        void NavigateViewOrderHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedSpare, string vesselId, string currencyName);

        /// <summary>
        /// Opens the view NavigateViewUniqueIdentifierDialog stands for.
        /// </summary>
        void NavigateViewUniqueIdentifierDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewVesselOrderDetails stands for.
        /// </summary>
        void NavigateViewVesselOrderDetails(string vesselId, string orderNumber, string accountingCompanyId, object value, string componentId, string categoryId);

        /// <summary>
        /// Opens the view NavigateViewVesselOrderMemo stands for.
        /// </summary>
        void NavigateViewVesselOrderMemo(string vesselId, string orderNumber, string accountingCompanyId, object value, string componentId, string categoryId);

        /// <summary>
        /// Opens the view NavigateWorkBasket stands for.
        /// </summary>
        void NavigateWorkBasket(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderRequest = default, string workOrderId = default, bool isFromVesselDashboard = default, bool locateComponent = default);

        /// <summary>
        /// Opens the view NavigateWorkHistory stands for.
        /// </summary>
        void NavigateWorkHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parameters = default);

        /// <summary>
        /// Opens the view NavigateWorkHistoryDetail stands for.
        /// </summary>
        void NavigateWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId = default, bool isRejectRWDView = default, string parentId = default, bool isRWDRejected = default, bool isFromBreakInPassage = default);

        /// <summary>
        /// Opens the view NavigateWorkOrder stands for.
        /// </summary>
        void NavigateWorkOrder(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateWorkOrderJobDescription stands for.
        /// </summary>
        void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest, object jobId);

        /// <summary>
        /// Opens the view NavigateWorkOrderPlannerView stands for.
        /// </summary>
        void NavigateWorkOrderPlannerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId);

        /// <summary>
        /// Opens the view NavigateWorkOrderRequiredSpares stands for.
        /// </summary>
        void NavigateWorkOrderRequiredSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view ReportWorkDoneNavigateAddAttachments stands for.
        /// </summary>
        void ReportWorkDoneNavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string workOrderId, System.Collections.Generic.IEnumerable<string> filesToUpload);

        /// <summary>
        /// Opens the view NavigateAddEditLinkedHDMComponentDetailsDialogView stands for.
        /// </summary>
        void NavigateAddEditLinkedHDMComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAssignedComponentsDialogView stands for.
        /// </summary>
        void NavigateToAssignedComponentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateComponentNameRequestDialog stands for.
        /// </summary>
        void NavigateToUpdateComponentNameRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateInheritParentCounter stands for.
        /// </summary>
        void NavigateToUpdateInheritParentCounter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateComponentCategorySystemAreaTree stands for.
        /// </summary>
        void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditDefaultSupplierViewModel stands for.
        /// </summary>
        void NavigateAddEditDefaultSupplierViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateLubeOilConsumptionAndSupplyView stands for.
        /// </summary>
        void NavigateToUpdateLubeOilConsumptionAndSupplyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLubeOilUpdateAdjustmentView stands for.
        /// </summary>
        void NavigateToLubeOilUpdateAdjustmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSubmitLubeOilMonthlyReportView stands for.
        /// </summary>
        void NavigateToSubmitLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToApproveLubeOilMonthlyReportView stands for.
        /// </summary>
        void NavigateToApproveLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter);
    }
}
