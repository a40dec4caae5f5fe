namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// Opens the views of the SalesInvoicing area.
    /// </summary>
    public interface ISalesInvoicingNavigation
    {
        /// <summary>
        /// Opens the view AddCustGenerateBillingDialogView stands for.
        /// </summary>
        void AddCustGenerateBillingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddCustGroupMaintainerDialogView stands for.
        /// </summary>
        void AddCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view AddEditCopyBasicLineItemsDialog stands for.
        /// </summary>
        void AddEditCopyBasicLineItemsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedBasicLineRowIdentifier, object accountingCompanyId, string title, object chartHeaderId, object baseCurrency);

        /// <summary>
        /// Opens the view AddEditMapLegalEntityDialogView stands for.
        /// </summary>
        void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddEditVesselSaleTemplateDialogView stands for.
        /// </summary>
        void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view AddEditVesselSaleTemplateDialogView stands for with the template's keyed values.
        /// </summary>
        void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddGroupDialogView stands for.
        /// </summary>
        void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddInvoiceRateScheduleDetailDialogView stands for.
        /// </summary>
        void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, bool isNew, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId);

        /// <summary>
        /// Opens the view AddInvoiceRateScheduleDetailForHOBRatesDialogView stands for.
        /// </summary>
        void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, object title, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId);

        /// <summary>
        /// Opens the view AddPeriodDescGroupMaintainerDialogView stands for.
        /// </summary>
        void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view AddRateScheduleDetailDialogView stands for.
        /// </summary>
        void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object chartHeaderId, object rateScheduleDetail, object baseCurrency, bool isNew, object invScheduleRateId, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails, object coyId);

        /// <summary>
        /// Opens the view AddRateScheduleDialogView stands for.
        /// </summary>
        void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object rateScheduleEntity, object attributeManager, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails);

        /// <summary>
        /// Opens the view AddSupplierDetailsDialogView stands for.
        /// </summary>
        void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isSupplier, object coyAndCoyNameDisplay, object accountingCompanyId, object invScheduleRateId);

        /// <summary>
        /// Opens the view AllEntityProjectCodeLookupDialogView stands for.
        /// </summary>
        void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view AttachToEmailDialogView stands for.
        /// </summary>
        void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, string customerCompanyId, object issueBatchRequest = null);

        /// <summary>
        /// Opens the view BasicLineItemsDialogView stands for.
        /// </summary>
        void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string customerCompanyId, string customerAccountingCompanyId, string baseCurrency, System.Collections.Generic.Dictionary<string, object> basicLines, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> deferredMappedAccounts, System.Delegate callback);

        /// <summary>
        /// Opens the view BatchProcessingDialog stands for.
        /// </summary>
        void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId);

        /// <summary>
        /// Opens the view CompleteAuxCodeDialog stands for.
        /// </summary>
        void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object completeAuxCodeCollection);

        /// <summary>
        /// Opens the view ConsolidatedAttachToEmailDialogView stands for.
        /// </summary>
        void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, string customerCompanyId);

        /// <summary>
        /// Opens the view CopyCustGroupMaintainerDialogView stands for.
        /// </summary>
        void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CopyRateScheduleDialogView stands for.
        /// </summary>
        void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object rateScheduleEntity, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributeDefinitionsForInvSRDetails);

        /// <summary>
        /// Opens the view CopyVesselSaleTemplateDialogView stands for.
        /// </summary>
        void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CopyVesselSalesInvoiceWithAuxiliaryDialogView stands for.
        /// </summary>
        void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view CopyWithAuxiliaryDialogView stands for.
        /// </summary>
        void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool isAuxPresent, System.Delegate callback2);

        /// <summary>
        /// Opens the view CreateAdministrativeTools stands for.
        /// </summary>
        void CreateAdministrativeTools();

        /// <summary>
        /// Opens the view CreateEntitySalesMemoDialog stands for.
        /// </summary>
        void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, object replyMemoId = default, bool isRejectInvoice = default);

        /// <summary>
        /// Opens the view CreateFromMasterTemplateDialogView stands for.
        /// </summary>
        void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string baseCurrency, string customerCompanyId, string customerAccountingCompanyId, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CreateFromMasterVesselDialogView stands for.
        /// </summary>
        void CreateFromMasterVesselDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CreateHobBillingInputDialog stands for.
        /// </summary>
        void CreateHobBillingInputDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CreateInvoiceOperations stands for.
        /// </summary>
        void CreateInvoiceOperations();

        /// <summary>
        /// Opens the view CreateMasterInvoiceWizard stands for.
        /// </summary>
        void CreateMasterInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency);

        /// <summary>
        /// Opens the view CreateMemoDialog stands for.
        /// </summary>
        void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, string replyMemoId, bool isRejectInvoice);

        /// <summary>
        /// Opens the view CreateRechargeRecoveryDialog stands for.
        /// </summary>
        void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string supplierCompanyId);

        /// <summary>
        /// Opens the view CreateReverseAndCreditNoteDialog stands for.
        /// </summary>
        void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedInvoiceId, string selectedInvoiceNo, string selectedVoucherNo, string selectedCustomerName, bool isMultiPartInvoice, bool isPartialReverse, object salesInvoiceCompanyPreview);

        /// <summary>
        /// Opens the view CreateSalesInvoiceWizard stands for.
        /// </summary>
        void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string salesInvoiceType, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, object value, object value2 = default, object value3 = default);

        /// <summary>
        /// Opens the view CreateVesConsReverseAndCreditNoteDialogView stands for.
        /// </summary>
        void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CreateVesselMemoDialog stands for.
        /// </summary>
        void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, object replyMemoId, bool isRejectInvoice, string searchedStatus);

        /// <summary>
        /// Opens the view CreateVesselSalesInvoiceConsolidatedView stands for.
        /// </summary>
        void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> parameter, string invoiceId = null);

        /// <summary>
        /// Opens the view CreateVesselSalesInvoiceView stands for.
        /// </summary>
        void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> parameter, object invoiceId = default);

        /// <summary>
        /// Opens the view CreateVesselSalesMemoDialog stands for.
        /// </summary>
        void CreateVesselSalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CustomerGroupAccValidationView stands for.
        /// </summary>
        void CustomerGroupAccValidationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntViewProjectForEntityView stands for.
        /// </summary>
        void EntViewProjectForEntityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view EntityAttachToEmailDialogView stands for.
        /// </summary>
        void EntityAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> documentList, bool diffCompaniesSelected, object issueBatchRequest, bool isAttachSupplierIdsAvailable);

        /// <summary>
        /// Opens the view EntityProjectCodeLookupDialogView stands for.
        /// </summary>
        void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view EntitySalesInvoiceDetailsDialog stands for.
        /// </summary>
        void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId, string accountingCompanyId, bool allowToCreateOrReplyToMemo);

        /// <summary>
        /// Opens the view EntitySalesOrderNavItemView stands for.
        /// </summary>
        void EntitySalesOrderNavItemView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntitySalesQuoteApproveWizardDialogView stands for.
        /// </summary>
        void EntitySalesQuoteApproveWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntitySalesQuoteCloseReasonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteCloseReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntitySalesQuoteEmailView stands for.
        /// </summary>
        void EntitySalesQuoteEmailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntitySalesQuoteRejectReasonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteRejectReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntitySalesQuoteWonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteWonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view GenerateBatchProcessingDialog stands for.
        /// </summary>
        void GenerateBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId);

        /// <summary>
        /// Opens the view GenerateInvoiceSummaryDialog stands for.
        /// </summary>
        void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view GetMissingRatesDialog stands for.
        /// </summary>
        void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId);

        /// <summary>
        /// Opens the view InvoiceConsolidatedPreviewDocumentView stands for.
        /// </summary>
        void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string invoiceId);

        /// <summary>
        /// Opens the view IssueInvoiceSummaryDialog stands for.
        /// </summary>
        void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view ManageScheduleDialog stands for.
        /// </summary>
        void ManageScheduleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateCreateSalesOrderEntityMemo stands for.
        /// </summary>
        void NavigateCreateSalesOrderEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityConfirmShipment stands for.
        /// </summary>
        void NavigateEntityConfirmShipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityEditPoDialogView stands for.
        /// </summary>
        void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityProjectCodeDialogView stands for.
        /// </summary>
        void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntitySalesOrderCreatePart stands for.
        /// </summary>
        void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, object componentId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateSalesShipmentDetailView stands for.
        /// </summary>
        void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateStatusChangeSummaryDialogView stands for.
        /// </summary>
        void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view registered as NavigateStatusChangeSummaryDialogView with the failures of a status change.
        /// </summary>
        void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> responseList, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute actionToPerform);

        /// <summary>
        /// Opens the view NavigateToAddAttachmentDialog stands for.
        /// </summary>
        void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string hbiId, bool isForDelDoc, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditAttachmentDialog stands for.
        /// </summary>
        void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string invoiceId, System.Collections.Generic.IEnumerable<string> filenames, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> cloudEntityExtensionDetail);

        /// <summary>
        /// Opens the view NavigateToAddPeriodDescAutoConfigsDialogView stands for.
        /// </summary>
        void NavigateToAddPeriodDescAutoConfigsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAdministrativeToolView stands for.
        /// </summary>
        void NavigateToAdministrativeToolView(object parameter = default);

        /// <summary>
        /// Opens the view NavigateToAutoConfigsNavigationView stands for.
        /// </summary>
        void NavigateToAutoConfigsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId);

        /// <summary>
        /// Opens the view NavigateToCompleteAuxCodeGenerateBillsDialogView stands for.
        /// </summary>
        void NavigateToCompleteAuxCodeGenerateBillsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object auxCodeCollection, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToConfigureRateScheduleView stands for.
        /// </summary>
        void NavigateToConfigureRateScheduleView(object parameter = default);

        /// <summary>
        /// Opens the view NavigateToCopyInvoiceTab stands for.
        /// </summary>
        void NavigateToCopyInvoiceTab(string invoiceId, object salesInvoiceCompanyPreview, bool isReversed, string reverseReason, object reasonId, bool isDeleteMultiPartGroup);

        /// <summary>
        /// Opens the view registered as NavigateToCopyInvoiceTab for a copy of an invoice of an accounting company.
        /// </summary>
        void NavigateToCopyInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, int documentCount);

        /// <summary>
        /// Opens the view NavigateToCopyMasterInvoiceTab stands for.
        /// </summary>
        void NavigateToCopyMasterInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency, int documentCount);

        /// <summary>
        /// Opens the view NavigateToCreateMasterInvoiceAutoTemplate stands for.
        /// </summary>
        void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEditInvoiceTab stands for.
        /// </summary>
        void NavigateToEditInvoiceTab(object invoiceId, object accountingCompanyId, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEditMasterInvoiceTab stands for.
        /// </summary>
        void NavigateToEditMasterInvoiceTab(string invoiceId, string accountingCompanyId, string chartHeaderId, string accountingCompanyName, string supplierCompanyId, string baseCurrency);

        /// <summary>
        /// Opens the view NavigateToEntityPreviewQuoteDocumentView stands for.
        /// </summary>
        void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object orderNumber);

        /// <summary>
        /// Opens the view NavigateToEntityPrintQuoteDialogView stands for.
        /// </summary>
        void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object orderNotes, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToGenerateBillingInputsView stands for.
        /// </summary>
        void NavigateToGenerateBillingInputsView(string accountingCompanyId, bool isFromInvOp);

        /// <summary>
        /// Opens the view NavigateToInvoiceOperationsView stands for.
        /// </summary>
        void NavigateToInvoiceOperationsView(object parameter = default);

        /// <summary>
        /// Opens the view NavigateToManageDescriptionOrderView stands for.
        /// </summary>
        void NavigateToManageDescriptionOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToSalesInvoiceTemplateView stands for.
        /// </summary>
        void NavigateToSalesInvoiceTemplateView(object parameter);

        /// <summary>
        /// Opens the view NavigateToSalesQuotesAndOrder stands for.
        /// </summary>
        void NavigateToSalesQuotesAndOrder(object parameter);

        /// <summary>
        /// Opens the view NavigateToTaxCodeDialog stands for.
        /// </summary>
        void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest);

        /// <summary>
        /// Opens the view OpenCreateEntityQuotation stands for.
        /// </summary>
        void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback, object value = default);

        /// <summary>
        /// Opens the view OpenVesselAddEditCopyBasicLineItemDialogView stands for.
        /// </summary>
        void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view RecoveriesAndRechargeDialogView stands for.
        /// </summary>
        void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string invoicedCompanyId, string invoicedCoyId, string baseCurrency, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> copyEditInvoiceLineItems);

        /// <summary>
        /// Opens the view SalesInvoiceDetailsDialog stands for.
        /// </summary>
        void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SalesInvoicePreviewDocumentView stands for.
        /// </summary>
        void SalesInvoicePreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SalesInvoicingDocumentsAddEditConsolidatedView stands for.
        /// </summary>
        void SalesInvoicingDocumentsAddEditConsolidatedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SalesOrderNavigateCopyOrder stands for.
        /// </summary>
        void SalesOrderNavigateCopyOrder(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SalesOrderNavigateInvoiceSearch stands for.
        /// </summary>
        void SalesOrderNavigateInvoiceSearch();

        /// <summary>
        /// Opens the view ScheduleDateInvoiceDialog stands for.
        /// </summary>
        void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view ScheduleInvoiceDialog stands for.
        /// </summary>
        void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentInvoiceId, bool isMasterInvoice, bool isCreateAPEnabled, string accountingCompanyId, System.Delegate callback);

        /// <summary>
        /// Opens the view UploadLogoDialog stands for.
        /// </summary>
        void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view VesselBasicLineItemsConsolidatedDialogView stands for.
        /// </summary>
        void VesselBasicLineItemsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VesselBasicLineItemsDialogView stands for.
        /// </summary>
        void VesselBasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VesselBatchProcessingDialog stands for.
        /// </summary>
        void VesselBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyName, string accountingCompanyId);

        /// <summary>
        /// Opens the view VesselEditDateDialog stands for.
        /// </summary>
        void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> invoiceId, string salesInvoicing);

        /// <summary>
        /// Opens the view VesselIssueInvoiceSummaryDialog stands for.
        /// </summary>
        void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view VesselNavigateStatusChangeSummaryDialogView stands for.
        /// </summary>
        void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems);

        /// <summary>
        /// Opens the view VesselSalesInvoicingAddDocumentConsolidatedDialogView stands for.
        /// </summary>
        void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentList, System.Delegate callback, bool isViewMode);

        /// <summary>
        /// Opens the view VesselSalesInvoicingAddDocumentDialogView stands for.
        /// </summary>
        void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object documentList, System.Delegate callback, bool isViewMode);

        /// <summary>
        /// Opens the view VesselSalesInvoicingDocumentsAddEditView stands for.
        /// </summary>
        void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string invoiceId, System.Collections.Generic.IEnumerable<string> filenames, double sizeOfDocumentsAdded);
    }
}
