namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// Opens the views of the Common area.
    /// </summary>
    public interface ICommonNavigation
    {
        /// <summary>
        /// Opens the view AddEditRechargeLinesDialogView stands for.
        /// </summary>
        void AddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string rechargeCompanyCode, string rechargeCompanyType, bool allowRecharge, object customerCompany);

        /// <summary>
        /// Opens the view AuxiliaryListLookupView stands for.
        /// </summary>
        void AuxiliaryListLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxiliary, string accountingCompanyId, object currentTextSearch, object parentId, bool excludeDeletedCompanyServices = default);

        /// <summary>
        /// Opens the view CancelServiceDialogView stands for.
        /// </summary>
        void CancelServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback);

        /// <summary>
        /// Opens the view CloseServiceDialogView stands for.
        /// </summary>
        void CloseServiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback);

        /// <summary>
        /// Opens the view CommonNavigationMapCompanyPorts stands for.
        /// </summary>
        void CommonNavigationMapCompanyPorts(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view CompanyMaintainerInvEmailCompanyView stands for.
        /// </summary>
        void CompanyMaintainerInvEmailCompanyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.CompanyDetails companyDetails);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateAddEditBankDetailsView stands for.
        /// </summary>
        void CompanyMaintainerNavigateAddEditBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, object action);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateAddEditContactView stands for.
        /// </summary>
        void CompanyMaintainerNavigateAddEditContactView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object ccoId, string cmpId, System.Delegate callback);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateAssociateSupplierView stands for.
        /// </summary>
        void CompanyMaintainerNavigateAssociateSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateBankDetailsChangeHistoryView stands for.
        /// </summary>
        void CompanyMaintainerNavigateBankDetailsChangeHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, object companyBankDetailId);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateBankDetailsIbanView stands for.
        /// </summary>
        void CompanyMaintainerNavigateBankDetailsIbanView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string iban, System.Delegate callback, bool isNavigationFromAdd = default);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateCommodityView stands for.
        /// </summary>
        void CompanyMaintainerNavigateCommodityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateContractView stands for.
        /// </summary>
        void CompanyMaintainerNavigateContractView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateCurrencyView stands for.
        /// </summary>
        void CompanyMaintainerNavigateCurrencyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateServiceView stands for.
        /// </summary>
        void CompanyMaintainerNavigateServiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CompanyMaintainerNavigateViewBankDetailsView stands for.
        /// </summary>
        void CompanyMaintainerNavigateViewBankDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CrewingHOBGroupVesselLookupViewNavigate stands for.
        /// </summary>
        void CrewingHOBGroupVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback);

        /// <summary>
        /// Opens the view CrewingUserVesselLookupViewNavigate stands for.
        /// </summary>
        void CrewingUserVesselLookupViewNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback, bool isFilterTpaVessels);

        /// <summary>
        /// Opens the view EntityARInvoiceMainDialogView stands for.
        /// </summary>
        void EntityARInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, object voucherNo, object invoiceHeaderId = default);

        /// <summary>
        /// Opens the view EntityInvoiceCreateMemoDialog stands for.
        /// </summary>
        void EntityInvoiceCreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceHeader entityInvoiceHeader);

        /// <summary>
        /// Opens the view EntityInvoiceMainDialogView stands for.
        /// </summary>
        void EntityInvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyId, string voucherNo = default, object invoiceHeaderId = default);

        /// <summary>
        /// Opens the view FinanceBatchDetailDialog stands for.
        /// </summary>
        void FinanceBatchDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view FixedAssetProjectLookupView stands for.
        /// </summary>
        void FixedAssetProjectLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, object currentTextSearch);

        /// <summary>
        /// Opens the view GeneralParameterValueMultiSelectDialogNavigate stands for.
        /// </summary>
        void GeneralParameterValueMultiSelectDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedParameterName, object selectedId, string reportId, System.Delegate callback, object mappedIds);

        /// <summary>
        /// Opens the view InvoiceMainDialogView stands for.
        /// </summary>
        void InvoiceMainDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string voucherNo, string invoiceHeaderId = default, bool allowToCreateOrReplyToMemo = default, bool isForEntityAccountingCompany = default, object isPostFixture = default, bool showVchat = default, object awaitingApprovalInvoiceType = default, bool fromSearch = default);

        /// <summary>
        /// Opens the view InvoicingViewInvoiceOrderDetail stands for.
        /// </summary>
        void InvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, bool isPurchaseOrder);

        /// <summary>
        /// Opens the view NavigatToVesselLocationMapView stands for.
        /// </summary>
        void NavigatToVesselLocationMapView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAccountCodeLookup stands for.
        /// </summary>
        void NavigateAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAccountLibraryCodeLookup stands for.
        /// </summary>
        void NavigateAccountLibraryCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateAccountingCompanyLookup stands for.
        /// </summary>
        void NavigateAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateAddAttachments stands for.
        /// </summary>
        void NavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentNavigationId, object documentId);

        /// <summary>
        /// Opens the view NavigateAddEditAlertMaintainerQuestionView stands for.
        /// </summary>
        void NavigateAddEditAlertMaintainerQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditAlertMaintainerUserDefinedListView stands for.
        /// </summary>
        void NavigateAddEditAlertMaintainerUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditDocument stands for.
        /// </summary>
        void NavigateAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditQuestionView stands for.
        /// </summary>
        void NavigateAddEditQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditUserDefinedListView stands for.
        /// </summary>
        void NavigateAddEditUserDefinedListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddInventoryLocation stands for.
        /// </summary>
        void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId);

        /// <summary>
        /// Opens the view NavigateAddInvoiceOrderLineTaxDeliveryDialogView stands for.
        /// </summary>
        void NavigateAddInvoiceOrderLineTaxDeliveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddLink stands for.
        /// </summary>
        void NavigateAddLink(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, object parentNavigationId, string documentId, object childItemNavigationId, object selectedDocument);

        /// <summary>
        /// Opens the view NavigateAddPortCallActivityAgainstInspectionView stands for.
        /// </summary>
        void NavigateAddPortCallActivityAgainstInspectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddPortCallView stands for.
        /// </summary>
        void NavigateAddPortCallView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddSupportingDocument stands for.
        /// </summary>
        void NavigateAddSupportingDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAdjustInventoryStock stands for.
        /// </summary>
        void NavigateAdjustInventoryStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AdjustInventoryStockParameter parameter);

        /// <summary>
        /// Opens the view NavigateAllPostingAccountCodeLookup stands for.
        /// </summary>
        void NavigateAllPostingAccountCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateAlphanumericTaxCodeLookup stands for.
        /// </summary>
        void NavigateAlphanumericTaxCodeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateAuthorisationOrderTrackDialog stands for.
        /// </summary>
        void NavigateAuthorisationOrderTrackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateBankDetailView stands for.
        /// </summary>
        void NavigateBankDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string supplierId, string supplierName);

        /// <summary>
        /// Opens the view NavigateBotTemplateUploadStatusDialogView stands for.
        /// </summary>
        void NavigateBotTemplateUploadStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fnlTypeId);

        /// <summary>
        /// Opens the view NavigateCategoryLookupView stands for.
        /// </summary>
        void NavigateCategoryLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool? isActive, int? categoryLevel, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateChartDetailAccountLookup stands for.
        /// </summary>
        void NavigateChartDetailAccountLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object request, string listenerToken, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateClientMappingDialog stands for.
        /// </summary>
        void NavigateClientMappingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateCloseDefectWorkOrder stands for.
        /// </summary>
        void NavigateCloseDefectWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string defectWorkOrderId, object parentId);

        /// <summary>
        /// Opens the view NavigateCommonAddCrewDialog stands for.
        /// </summary>
        void NavigateCommonAddCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCommonAssignedStakeholderDialog stands for.
        /// </summary>
        void NavigateCommonAssignedStakeholderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameterPayload);

        /// <summary>
        /// Opens the view NavigateCommonAttachmentsDialog stands for.
        /// </summary>
        void NavigateCommonAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCommonLinkCertificateDialogView stands for.
        /// </summary>
        void NavigateCommonLinkCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCommonLinkFindingWizardView stands for.
        /// </summary>
        void NavigateCommonLinkFindingWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCommonLinkJobMaintainerDialogView stands for.
        /// </summary>
        void NavigateCommonLinkJobMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCommonLinkSpare stands for.
        /// </summary>
        void NavigateCommonLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, object parentId, System.Collections.Generic.List<string> partList, bool isStorePartLink = default);

        /// <summary>
        /// Opens the view NavigateCommonMapUserDialog stands for.
        /// </summary>
        void NavigateCommonMapUserDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCommonVesselLookup stands for.
        /// </summary>
        void NavigateCommonVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCommonVesselMappingDialogView stands for.
        /// </summary>
        void NavigateCommonVesselMappingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCompanyChildMappingView stands for.
        /// </summary>
        void NavigateCompanyChildMappingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCompanyLookupView stands for.
        /// </summary>
        void NavigateCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateComparisonInvoiceReport stands for.
        /// </summary>
        void NavigateComparisonInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateCreateEntityMemo stands for.
        /// </summary>
        void NavigateCreateEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateEntityMemoNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCreateMemo stands for.
        /// </summary>
        void NavigateCreateMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter);

        /// <summary>
        /// Opens the view NavigateCreateOrderMemoView stands for.
        /// </summary>
        void NavigateCreateOrderMemoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateMemoParameter parameter);

        /// <summary>
        /// Opens the view NavigateCrewExpenseAllVesselLookup stands for.
        /// </summary>
        void NavigateCrewExpenseAllVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool checkForVesselCoy, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateCrewLookupView stands for.
        /// </summary>
        void NavigateCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest);

        /// <summary>
        /// Opens the view NavigateCrewTeamHierarchyDialog stands for.
        /// </summary>
        void NavigateCrewTeamHierarchyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateDesignerLookup stands for.
        /// </summary>
        void NavigateDesignerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateDisputedInvoiceReport stands for.
        /// </summary>
        void NavigateDisputedInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateDocumentHistoryRequest stands for.
        /// </summary>
        void NavigateDocumentHistoryRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentId);

        /// <summary>
        /// Opens the view NavigateDuplicateSpareDetail stands for.
        /// </summary>
        void NavigateDuplicateSpareDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object duplicateSpareDetail);

        /// <summary>
        /// Opens the view NavigateEmailDialog stands for.
        /// </summary>
        void NavigateEmailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string emailSubject, System.Collections.Generic.List<string> attachmentPath);

        /// <summary>
        /// Opens the view NavigateEntPurchaseBasket stands for.
        /// </summary>
        void NavigateEntPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntStockAddToPurchaseBasket stands for.
        /// </summary>
        void NavigateEntStockAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityAdditionalDocumentsDialogView stands for.
        /// </summary>
        void NavigateEntityAdditionalDocumentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string inhId);

        /// <summary>
        /// Opens the view NavigateEntityOrderCreateInvoiceManually stands for.
        /// </summary>
        void NavigateEntityOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = null);

        /// <summary>
        /// Opens the view NavigateEntityPOAddEditRecoveryDialogView stands for.
        /// </summary>
        void NavigateEntityPOAddEditRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityPOEditRechargeDialogView stands for.
        /// </summary>
        void NavigateEntityPOEditRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityRecoveryLinesView stands for.
        /// </summary>
        void NavigateEntityRecoveryLinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object indId, object details = default);

        /// <summary>
        /// Opens the view NavigateEntityServiceLookupView stands for.
        /// </summary>
        void NavigateEntityServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateGenericScheduleTaskAddThirdPartyDialog stands for.
        /// </summary>
        void NavigateGenericScheduleTaskAddThirdPartyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateGlobalSearch stands for.
        /// </summary>
        void NavigateGlobalSearch(string wpfModuleName, string wpfViewName, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isSubMenuItem, bool isModuleLandingItem, string wpfNavigationParametersJson);

        /// <summary>
        /// Opens the view NavigateHDMCrewLookupView stands for.
        /// </summary>
        void NavigateHDMCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sharedObject, object parentId);

        /// <summary>
        /// Opens the view NavigateHazOccLookup stands for.
        /// </summary>
        void NavigateHazOccLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.DateTime fromDate, string reportId);

        /// <summary>
        /// Opens the view NavigateHazOcsToExportToPdfAndExcelView stands for.
        /// </summary>
        void NavigateHazOcsToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> reportTypeList, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateHierarchyExplorer stands for.
        /// </summary>
        void NavigateHierarchyExplorer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateHierarchySystemArea stands for.
        /// </summary>
        void NavigateHierarchySystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateImageEditorDialogView stands for.
        /// </summary>
        void NavigateImageEditorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, UploadImageParameter parameter);

        /// <summary>
        /// Opens the view NavigateInspectionRefNoLookup stands for.
        /// </summary>
        void NavigateInspectionRefNoLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object filter);

        /// <summary>
        /// Opens the view NavigateInvoiceComparator stands for.
        /// </summary>
        void NavigateInvoiceComparator(object parameter);

        /// <summary>
        /// Opens the view NavigateJsaLookup stands for.
        /// </summary>
        void NavigateJsaLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateLinkCompanyContactDialogView stands for.
        /// </summary>
        void NavigateLinkCompanyContactDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLinkDrillsAndCampaignsDialog stands for.
        /// </summary>
        void NavigateLinkDrillsAndCampaignsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateLinkGenericSparesDialog stands for.
        /// </summary>
        void NavigateLinkGenericSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLinkHazoccDialogView stands for.
        /// </summary>
        void NavigateLinkHazoccDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateLinkJSADialog stands for.
        /// </summary>
        void NavigateLinkJSADialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLinkLandingPortDialog stands for.
        /// </summary>
        void NavigateLinkLandingPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLinkVesselDefectsDialog stands for.
        /// </summary>
        void NavigateLinkVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateLinkVesselRequisitionDialog stands for.
        /// </summary>
        void NavigateLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLinkWorkOrderHistoryDialog stands for.
        /// </summary>
        void NavigateLinkWorkOrderHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLinkWorkOrderHistoryNavigationView stands for.
        /// </summary>
        void NavigateLinkWorkOrderHistoryNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLinkWorkOrdersDialog stands for.
        /// </summary>
        void NavigateLinkWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateLinkedComponentDetailsDialogView stands for.
        /// </summary>
        void NavigateLinkedComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object pmsComponentDetails);

        /// <summary>
        /// Opens the view NavigateLinkedVesselDefectsDialog stands for.
        /// </summary>
        void NavigateLinkedVesselDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLinkedVesselRequisitionDialog stands for.
        /// </summary>
        void NavigateLinkedVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMakerLookup stands for.
        /// </summary>
        void NavigateMakerLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMapComponent stands for.
        /// </summary>
        void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object parentId, System.Collections.Generic.List<string> componentIds, bool isCalendar, bool isRunningHours, bool isRevolutions, bool isEvents, string moduleId, bool isForCriticalWidget);

        /// <summary>
        /// Opens the view NavigateMapGenericRanksDialog stands for.
        /// </summary>
        void NavigateMapGenericRanksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMapQuestionsView stands for.
        /// </summary>
        void NavigateMapQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMapRiskAssessmentView stands for.
        /// </summary>
        void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter);

        /// <summary>
        /// Opens the view NavigateMapSparesDailogue stands for.
        /// </summary>
        void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateMapSparesDialog stands for.
        /// </summary>
        void NavigateMapSparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId, string componentId, System.Collections.Generic.List<object> partList);

        /// <summary>
        /// Opens the view NavigateMarineProjectLookupDialogView stands for.
        /// </summary>
        void NavigateMarineProjectLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMarineRankLookupView stands for.
        /// </summary>
        void NavigateMarineRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateMexpHrsView stands for.
        /// </summary>
        void NavigateMexpHrsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateMocLookup stands for.
        /// </summary>
        void NavigateMocLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateModelLookup stands for.
        /// </summary>
        void NavigateModelLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMultipleFleetSelectionDialog stands for.
        /// </summary>
        void NavigateMultipleFleetSelectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateOilGradeTypeListView stands for.
        /// </summary>
        void NavigateOilGradeTypeListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> paramIds, bool isInViewMode);

        /// <summary>
        /// Opens the view NavigateOilGradeTypeLookup stands for.
        /// </summary>
        void NavigateOilGradeTypeLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateOnBoardCrewLookupView stands for.
        /// </summary>
        void NavigateOnBoardCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sharedObject, object parentId, bool isCrewTeamsStructureApplicable);

        /// <summary>
        /// Opens the view NavigateOrderSearch stands for.
        /// </summary>
        void NavigateOrderSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter = default);

        /// <summary>
        /// Opens the view NavigateOutstandingDeliveryInformationReport stands for.
        /// </summary>
        void NavigateOutstandingDeliveryInformationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateOutstandingOrderByAccountReport stands for.
        /// </summary>
        void NavigateOutstandingOrderByAccountReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigatePFVoyageLookup stands for.
        /// </summary>
        void NavigatePFVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string coyId, object parentId, bool recordContainingSearchText, EvraTo.Framework.Common.Services.INavigationContext navigationContext2);

        /// <summary>
        /// Opens the view NavigateParentAccountingCompanyLookup stands for.
        /// </summary>
        void NavigateParentAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigatePayrollClientVesselLookupView stands for.
        /// </summary>
        void NavigatePayrollClientVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId, bool checkTimesheetApplicableFlag, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigatePreviewDocument stands for.
        /// </summary>
        void NavigatePreviewDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateRankLookupView stands for.
        /// </summary>
        void NavigateRankLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateRelatedAccountingCompanyLookup stands for.
        /// </summary>
        void NavigateRelatedAccountingCompanyLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object action, string accountingCompanyId, bool isExcludeSelectedAccountingCompany);

        /// <summary>
        /// Opens the view NavigateRelatedCompanyLookupView stands for.
        /// </summary>
        void NavigateRelatedCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateReportCrewMultiSelectDialog stands for.
        /// </summary>
        void NavigateReportCrewMultiSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object selectedCrews, string reportId);

        /// <summary>
        /// Opens the view NavigateReportCrewSingleSelectDialog stands for.
        /// </summary>
        void NavigateReportCrewSingleSelectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object selectedItem);

        /// <summary>
        /// Opens the view NavigateResetTemporaryPinDialogView stands for.
        /// </summary>
        void NavigateResetTemporaryPinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateSearchLocationDialog stands for.
        /// </summary>
        void NavigateSearchLocationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateShipyardCompanyLookupView stands for.
        /// </summary>
        void NavigateShipyardCompanyLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateSiteLookupView stands for.
        /// </summary>
        void NavigateSiteLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string searchText, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateSupplierVesselDeliveryFeedback stands for.
        /// </summary>
        void NavigateSupplierVesselDeliveryFeedback(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateSystemAreaComponentTreeView stands for.
        /// </summary>
        void NavigateSystemAreaComponentTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateTOMSystemAreaLookupView stands for.
        /// </summary>
        void NavigateTOMSystemAreaLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateTechnicalVesselLookup stands for.
        /// </summary>
        void NavigateTechnicalVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToAddAttachmentGuidanceDocDialogView stands for.
        /// </summary>
        void NavigateToAddAttachmentGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddCrewAdministrationSupplierView stands for.
        /// </summary>
        void NavigateToAddCrewAdministrationSupplierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameters, object companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddDisputeMemoDialog stands for.
        /// </summary>
        void NavigateToAddDisputeMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavParam parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditGuidanceDocumentLinkDialogView stands for.
        /// </summary>
        void NavigateToAddEditGuidanceDocumentLinkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditMaintainerAdditionalHazardDialog stands for.
        /// </summary>
        void NavigateToAddEditMaintainerAdditionalHazardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditManageDiscountsDialogView stands for.
        /// </summary>
        void NavigateToAddEditManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object discountDetail, System.Delegate callback, bool isAdd);

        /// <summary>
        /// Opens the view NavigateToAddEditStaff stands for.
        /// </summary>
        void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditSurveyServicesDialog stands for.
        /// </summary>
        void NavigateToAddEditSurveyServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditTorvalixJobApproversView stands for.
        /// </summary>
        void NavigateToAddEditTorvalixJobApproversView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddFurterControlMeasureView stands for.
        /// </summary>
        void NavigateToAddFurterControlMeasureView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter);

        /// <summary>
        /// Opens the view NavigateToAddLinkGuidanceDocDialogView stands for.
        /// </summary>
        void NavigateToAddLinkGuidanceDocDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddMaintainerEPermitsDialog stands for.
        /// </summary>
        void NavigateToAddMaintainerEPermitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddMaintainerFcmDetailsDialog stands for.
        /// </summary>
        void NavigateToAddMaintainerFcmDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddNewLandingBasketItemView stands for.
        /// </summary>
        void NavigateToAddNewLandingBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddStakeholderDialogView stands for.
        /// </summary>
        void NavigateToAddStakeholderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddToLandingBasketView stands for.
        /// </summary>
        void NavigateToAddToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAllocateSpareView stands for.
        /// </summary>
        void NavigateToAllocateSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAllocatedSpareDetailView stands for.
        /// </summary>
        void NavigateToAllocatedSpareDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCIIWithCorrectionDialogView stands for.
        /// </summary>
        void NavigateToCIIWithCorrectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonAddPortCallActivityDialog stands for.
        /// </summary>
        void NavigateToCommonAddPortCallActivityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonAttachSupplierNavigationView stands for.
        /// </summary>
        void NavigateToCommonAttachSupplierNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonMapLandingItemWizardView stands for.
        /// </summary>
        void NavigateToCommonMapLandingItemWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonMappedLandingFormItemDialog stands for.
        /// </summary>
        void NavigateToCommonMappedLandingFormItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonPostponeToNextPortCallDialog stands for.
        /// </summary>
        void NavigateToCommonPostponeToNextPortCallDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCommonSearchSpareView stands for.
        /// </summary>
        void NavigateToCommonSearchSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToComponentAdvanceLookup stands for.
        /// </summary>
        void NavigateToComponentAdvanceLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.ComponentLookupNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCopyAgentDetailView stands for.
        /// </summary>
        void NavigateToCopyAgentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDefectRequiredSparesView stands for.
        /// </summary>
        void NavigateToDefectRequiredSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToDefectWorkOrdersView stands for.
        /// </summary>
        void NavigateToDefectWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDocManSubFolderMissingRolesAlertDialog stands for.
        /// </summary>
        void NavigateToDocManSubFolderMissingRolesAlertDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDocumentHierarchyExplorerDialog stands for.
        /// </summary>
        void NavigateToDocumentHierarchyExplorerDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToDocumentHierarchyExplorerDialogView stands for.
        /// </summary>
        void NavigateToDocumentHierarchyExplorerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToDocumentPreviewView stands for.
        /// </summary>
        void NavigateToDocumentPreviewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToDynamicReportListingView stands for.
        /// </summary>
        void NavigateToDynamicReportListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToDynamicReportParametersView stands for.
        /// </summary>
        void NavigateToDynamicReportParametersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToEntityOrderSearchDialogView stands for.
        /// </summary>
        void NavigateToEntityOrderSearchDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = default);

        /// <summary>
        /// Opens the view NavigateToEntityPOOrderLookupDialogView stands for.
        /// </summary>
        void NavigateToEntityPOOrderLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToExportToPdfAndExcelView stands for.
        /// </summary>
        void NavigateToExportToPdfAndExcelView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes> reportTypeList, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToGetWorkingListTypeFromUserView stands for.
        /// </summary>
        void NavigateToGetWorkingListTypeFromUserView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToInsuranceClaimLookup stands for.
        /// </summary>
        void NavigateToInsuranceClaimLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateToJsaLibraryTaskBreakdownDialog stands for.
        /// </summary>
        void NavigateToJsaLibraryTaskBreakdownDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.JsaTaskBreakdownNavigationParameters parameter);

        /// <summary>
        /// Opens the view NavigateToLandingBasketView stands for.
        /// </summary>
        void NavigateToLandingBasketView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkCertificateDocument stands for.
        /// </summary>
        void NavigateToLinkCertificateDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CertificateDocumentNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkEFormDialogView stands for.
        /// </summary>
        void NavigateToLinkEFormDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkHSEAssessment stands for.
        /// </summary>
        void NavigateToLinkHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkInsuranceClaimDialogView stands for.
        /// </summary>
        void NavigateToLinkInsuranceClaimDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkInsuranceClaimParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkOffHireDialogView stands for.
        /// </summary>
        void NavigateToLinkOffHireDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkOffHireParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkSpareView stands for.
        /// </summary>
        void NavigateToLinkSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkVesselEPermitView stands for.
        /// </summary>
        void NavigateToLinkVesselEPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkEPermitNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkVesselRequisitionDialog stands for.
        /// </summary>
        void NavigateToLinkVesselRequisitionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LinkRequisitionParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMaintainerComponentLookup stands for.
        /// </summary>
        void NavigateToMaintainerComponentLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMakerDetailsView stands for.
        /// </summary>
        void NavigateToMakerDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string makerId);

        /// <summary>
        /// Opens the view NavigateToMapAssociatedJobs stands for.
        /// </summary>
        void NavigateToMapAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToMapCompanyAccountPayableGroupDialogViewModel stands for.
        /// </summary>
        void NavigateToMapCompanyAccountPayableGroupDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToMapOdsGasLandedItemsView stands for.
        /// </summary>
        void NavigateToMapOdsGasLandedItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapRiskAssessmentDialog stands for.
        /// </summary>
        void NavigateToMapRiskAssessmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapUnmapRolesDialog stands for.
        /// </summary>
        void NavigateToMapUnmapRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMaximiseVChat stands for.
        /// </summary>
        void NavigateToMaximiseVChat(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CreateChannelParameters parameter);

        /// <summary>
        /// Opens the view NavigateToOrderDeliveriesView stands for.
        /// </summary>
        void NavigateToOrderDeliveriesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPayrollVesselLookupView stands for.
        /// </summary>
        void NavigateToPayrollVesselLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object searchText, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateToPortAlertLogsDialog stands for.
        /// </summary>
        void NavigateToPortAlertLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToPortCallAgentsDetails stands for.
        /// </summary>
        void NavigateToPortCallAgentsDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPortServicesDialog stands for.
        /// </summary>
        void NavigateToPortServicesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToRejectLandingView stands for.
        /// </summary>
        void NavigateToRejectLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSearchInventoryWithSerialNumberView stands for.
        /// </summary>
        void NavigateToSearchInventoryWithSerialNumberView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSelectedView stands for.
        /// </summary>
        void NavigateToSelectedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object moduleName, object viewName, bool isModule, bool isView, string contextJson);

        /// <summary>
        /// Opens the view NavigateToUploadGuidanceDocumentView stands for.
        /// </summary>
        void NavigateToUploadGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUploadPurchGuidanceDocumentView stands for.
        /// </summary>
        void NavigateToUploadPurchGuidanceDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVNotificationHistoryDialog stands for.
        /// </summary>
        void NavigateToVNotificationHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object url);

        /// <summary>
        /// Opens the view NavigateToVesselLookupForCraftDialog stands for.
        /// </summary>
        void NavigateToVesselLookupForCraftDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToVesselLookupForInsuranceView stands for.
        /// </summary>
        void NavigateToVesselLookupForInsuranceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object currentTextSearch, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateToViewAccidentReportsDialog stands for.
        /// </summary>
        void NavigateToViewAccidentReportsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewManageDiscountsDialogView stands for.
        /// </summary>
        void NavigateToViewManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToYardDetailsDialog stands for.
        /// </summary>
        void NavigateToYardDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateTypeLookupView stands for.
        /// </summary>
        void NavigateTypeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object isActive, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateUpdateJobDescriptionDialog stands for.
        /// </summary>
        void NavigateUpdateJobDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUsageHistory stands for.
        /// </summary>
        void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVesselCompaniesLookup stands for.
        /// </summary>
        void NavigateVesselCompaniesLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateVesselInspectionListReport stands for.
        /// </summary>
        void NavigateVesselInspectionListReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateVesselInspectionNeverDoneView stands for.
        /// </summary>
        void NavigateVesselInspectionNeverDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view NavigateVesselLookup stands for.
        /// </summary>
        void NavigateVesselLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateVesselOperationalIndexDetailsDialogView stands for.
        /// </summary>
        void NavigateVesselOperationalIndexDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselOperationalIndexDialogView stands for.
        /// </summary>
        void NavigateVesselOperationalIndexDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselOrderStatusReport stands for.
        /// </summary>
        void NavigateVesselOrderStatusReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateVesselSentinelRatingDetailView stands for.
        /// </summary>
        void NavigateVesselSentinelRatingDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselServiceLookupView stands for.
        /// </summary>
        void NavigateVesselServiceLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateVesselStoredOrdersReport stands for.
        /// </summary>
        void NavigateVesselStoredOrdersReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateViewAttachmentsDialog stands for.
        /// </summary>
        void NavigateViewAttachmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateViewLinkedServiceRequisitionDialogView stands for.
        /// </summary>
        void NavigateViewLinkedServiceRequisitionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewSpareImageView stands for.
        /// </summary>
        void NavigateViewSpareImageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewVOIRatingDetailsDialogView stands for.
        /// </summary>
        void NavigateViewVOIRatingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateVoyageLookup stands for.
        /// </summary>
        void NavigateVoyageLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Action<object> callback, string vesselId, object parentId, bool isFormSeaPassage, bool recordContainingSearchText, bool isAdvancePortPlanning, EvraTo.Framework.Common.Services.INavigationContext navigationContext2);

        /// <summary>
        /// Opens the view NavigationAddEditHazard stands for.
        /// </summary>
        void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.RiskAssessmentParameters parameter);

        /// <summary>
        /// Opens the view ReportFleetTreeDialogNavigate stands for.
        /// </summary>
        void ReportFleetTreeDialogNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, object jsonParameters, object value2);

        /// <summary>
        /// Opens the view SeaRoutesWeatherDetailNavigation stands for.
        /// </summary>
        void SeaRoutesWeatherDetailNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.SeaRoutesWeatherFeatures seaRoutesWeatherFeatures, double top, double left);

        /// <summary>
        /// Opens the view UploadCloudDocuments stands for.
        /// </summary>
        void UploadCloudDocuments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> files, string matchedId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, object fileType);

        /// <summary>
        /// Opens the view VesselConsolidatedARInvoiceDialog stands for.
        /// </summary>
        void VesselConsolidatedARInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VesselNavigationAuthorizeContractSupplier stands for.
        /// </summary>
        void VesselNavigationAuthorizeContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VesselOrderCreateInvoiceManually stands for.
        /// </summary>
        void VesselOrderCreateInvoiceManually(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
