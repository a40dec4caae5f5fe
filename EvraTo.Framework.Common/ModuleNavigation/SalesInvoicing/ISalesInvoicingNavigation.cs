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
        void AddCustGenerateBillingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view AddCustGroupMaintainerDialogView stands for.
        /// </summary>
        void AddCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view AddEditCopyBasicLineItemsDialog stands for.
        /// </summary>
        void AddEditCopyBasicLineItemsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3, object value4);

        /// <summary>
        /// Opens the view AddEditMapLegalEntityDialogView stands for.
        /// </summary>
        void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view AddEditVesselSaleTemplateDialogView stands for.
        /// </summary>
        void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view AddEditVesselSaleTemplateDialogView stands for with the template's keyed values.
        /// </summary>
        void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view AddGroupDialogView stands for.
        /// </summary>
        void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view AddInvoiceRateScheduleDetailDialogView stands for.
        /// </summary>
        void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, object value3, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value4);

        /// <summary>
        /// Opens the view AddInvoiceRateScheduleDetailForHOBRatesDialogView stands for.
        /// </summary>
        void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5);

        /// <summary>
        /// Opens the view AddPeriodDescGroupMaintainerDialogView stands for.
        /// </summary>
        void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view AddRateScheduleDetailDialogView stands for.
        /// </summary>
        void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5);

        /// <summary>
        /// Opens the view AddRateScheduleDialogView stands for.
        /// </summary>
        void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items);

        /// <summary>
        /// Opens the view AddSupplierDetailsDialogView stands for.
        /// </summary>
        void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, object value, object value2, object value3);

        /// <summary>
        /// Opens the view AllEntityProjectCodeLookupDialogView stands for.
        /// </summary>
        void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view AttachToEmailDialogView stands for.
        /// </summary>
        void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value = null);

        /// <summary>
        /// Opens the view BasicLineItemsDialogView stands for.
        /// </summary>
        void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, System.Collections.Generic.Dictionary<string, object> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> items2, System.Delegate callback);

        /// <summary>
        /// Opens the view BatchProcessingDialog stands for.
        /// </summary>
        void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2);

        /// <summary>
        /// Opens the view CompleteAuxCodeDialog stands for.
        /// </summary>
        void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view ConsolidatedAttachToEmailDialogView stands for.
        /// </summary>
        void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text);

        /// <summary>
        /// Opens the view CopyCustGroupMaintainerDialogView stands for.
        /// </summary>
        void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view CopyRateScheduleDialogView stands for.
        /// </summary>
        void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items);

        /// <summary>
        /// Opens the view CopyVesselSaleTemplateDialogView stands for.
        /// </summary>
        void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CopyVesselSalesInvoiceWithAuxiliaryDialogView stands for.
        /// </summary>
        void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view CopyWithAuxiliaryDialogView stands for.
        /// </summary>
        void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag, System.Delegate callback2);

        /// <summary>
        /// Opens the view CreateAdministrativeTools stands for.
        /// </summary>
        void CreateAdministrativeTools();

        /// <summary>
        /// Opens the view CreateEntitySalesMemoDialog stands for.
        /// </summary>
        void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default, bool flag = default);

        /// <summary>
        /// Opens the view CreateFromMasterTemplateDialogView stands for.
        /// </summary>
        void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CreateFromMasterVesselDialogView stands for.
        /// </summary>
        void CreateFromMasterVesselDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CreateHobBillingInputDialog stands for.
        /// </summary>
        void CreateHobBillingInputDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CreateInvoiceOperations stands for.
        /// </summary>
        void CreateInvoiceOperations();

        /// <summary>
        /// Opens the view CreateMasterInvoiceWizard stands for.
        /// </summary>
        void CreateMasterInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5);

        /// <summary>
        /// Opens the view CreateMemoDialog stands for.
        /// </summary>
        void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag);

        /// <summary>
        /// Opens the view CreateRechargeRecoveryDialog stands for.
        /// </summary>
        void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string text);

        /// <summary>
        /// Opens the view CreateReverseAndCreditNoteDialog stands for.
        /// </summary>
        void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, bool flag2, object value);

        /// <summary>
        /// Opens the view CreateSalesInvoiceWizard stands for.
        /// </summary>
        void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, object value, object value2 = default, object value3 = default);

        /// <summary>
        /// Opens the view CreateVesConsReverseAndCreditNoteDialogView stands for.
        /// </summary>
        void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CreateVesselMemoDialog stands for.
        /// </summary>
        void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2);

        /// <summary>
        /// Opens the view CreateVesselSalesInvoiceConsolidatedView stands for.
        /// </summary>
        void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> items, string text = null);

        /// <summary>
        /// Opens the view CreateVesselSalesInvoiceView stands for.
        /// </summary>
        void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> items, object value = default);

        /// <summary>
        /// Opens the view CreateVesselSalesMemoDialog stands for.
        /// </summary>
        void CreateVesselSalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CustomerGroupAccValidationView stands for.
        /// </summary>
        void CustomerGroupAccValidationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntViewProjectForEntityView stands for.
        /// </summary>
        void EntViewProjectForEntityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view EntityAttachToEmailDialogView stands for.
        /// </summary>
        void EntityAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, bool flag, object value, bool flag2);

        /// <summary>
        /// Opens the view EntityProjectCodeLookupDialogView stands for.
        /// </summary>
        void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter);

        /// <summary>
        /// Opens the view EntitySalesInvoiceDetailsDialog stands for.
        /// </summary>
        void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag);

        /// <summary>
        /// Opens the view EntitySalesOrderNavItemView stands for.
        /// </summary>
        void EntitySalesOrderNavItemView(System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntitySalesQuoteApproveWizardDialogView stands for.
        /// </summary>
        void EntitySalesQuoteApproveWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntitySalesQuoteCloseReasonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteCloseReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntitySalesQuoteEmailView stands for.
        /// </summary>
        void EntitySalesQuoteEmailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntitySalesQuoteRejectReasonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteRejectReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view EntitySalesQuoteWonDialogView stands for.
        /// </summary>
        void EntitySalesQuoteWonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view GenerateBatchProcessingDialog stands for.
        /// </summary>
        void GenerateBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2);

        /// <summary>
        /// Opens the view GenerateInvoiceSummaryDialog stands for.
        /// </summary>
        void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view GetMissingRatesDialog stands for.
        /// </summary>
        void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view InvoiceConsolidatedPreviewDocumentView stands for.
        /// </summary>
        void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view IssueInvoiceSummaryDialog stands for.
        /// </summary>
        void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view ManageScheduleDialog stands for.
        /// </summary>
        void ManageScheduleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateCreateSalesOrderEntityMemo stands for.
        /// </summary>
        void NavigateCreateSalesOrderEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntityConfirmShipment stands for.
        /// </summary>
        void NavigateEntityConfirmShipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntityEditPoDialogView stands for.
        /// </summary>
        void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntityProjectCodeDialogView stands for.
        /// </summary>
        void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntitySalesOrderCreatePart stands for.
        /// </summary>
        void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateSalesShipmentDetailView stands for.
        /// </summary>
        void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateStatusChangeSummaryDialogView stands for.
        /// </summary>
        void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view registered as NavigateStatusChangeSummaryDialogView with the failures of a status change.
        /// </summary>
        void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> items, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute value);

        /// <summary>
        /// Opens the view NavigateToAddAttachmentDialog stands for.
        /// </summary>
        void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditAttachmentDialog stands for.
        /// </summary>
        void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> items2);

        /// <summary>
        /// Opens the view NavigateToAddPeriodDescAutoConfigsDialogView stands for.
        /// </summary>
        void NavigateToAddPeriodDescAutoConfigsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAdministrativeToolView stands for.
        /// </summary>
        void NavigateToAdministrativeToolView(object value = default);

        /// <summary>
        /// Opens the view NavigateToAutoConfigsNavigationView stands for.
        /// </summary>
        void NavigateToAutoConfigsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view NavigateToCompleteAuxCodeGenerateBillsDialogView stands for.
        /// </summary>
        void NavigateToCompleteAuxCodeGenerateBillsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToConfigureRateScheduleView stands for.
        /// </summary>
        void NavigateToConfigureRateScheduleView(object value = default);

        /// <summary>
        /// Opens the view NavigateToCopyInvoiceTab stands for.
        /// </summary>
        void NavigateToCopyInvoiceTab(string text, object value, bool flag, string text2, object value2, bool flag2);

        /// <summary>
        /// Opens the view registered as NavigateToCopyInvoiceTab for a copy of an invoice of an accounting company.
        /// </summary>
        void NavigateToCopyInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number);

        /// <summary>
        /// Opens the view NavigateToCopyMasterInvoiceTab stands for.
        /// </summary>
        void NavigateToCopyMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number);

        /// <summary>
        /// Opens the view NavigateToCreateMasterInvoiceAutoTemplate stands for.
        /// </summary>
        void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToEditInvoiceTab stands for.
        /// </summary>
        void NavigateToEditInvoiceTab(object value, object value2, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToEditMasterInvoiceTab stands for.
        /// </summary>
        void NavigateToEditMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6);

        /// <summary>
        /// Opens the view NavigateToEntityPreviewQuoteDocumentView stands for.
        /// </summary>
        void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2);

        /// <summary>
        /// Opens the view NavigateToEntityPrintQuoteDialogView stands for.
        /// </summary>
        void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToGenerateBillingInputsView stands for.
        /// </summary>
        void NavigateToGenerateBillingInputsView(string text, bool flag);

        /// <summary>
        /// Opens the view NavigateToInvoiceOperationsView stands for.
        /// </summary>
        void NavigateToInvoiceOperationsView(object value = default);

        /// <summary>
        /// Opens the view NavigateToManageDescriptionOrderView stands for.
        /// </summary>
        void NavigateToManageDescriptionOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToSalesInvoiceTemplateView stands for.
        /// </summary>
        void NavigateToSalesInvoiceTemplateView(object value);

        /// <summary>
        /// Opens the view NavigateToSalesQuotesAndOrder stands for.
        /// </summary>
        void NavigateToSalesQuotesAndOrder(object value);

        /// <summary>
        /// Opens the view NavigateToTaxCodeDialog stands for.
        /// </summary>
        void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest);

        /// <summary>
        /// Opens the view OpenCreateEntityQuotation stands for.
        /// </summary>
        void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback, object value = default);

        /// <summary>
        /// Opens the view OpenVesselAddEditCopyBasicLineItemDialogView stands for.
        /// </summary>
        void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view RecoveriesAndRechargeDialogView stands for.
        /// </summary>
        void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items);

        /// <summary>
        /// Opens the view SalesInvoiceDetailsDialog stands for.
        /// </summary>
        void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view SalesInvoicePreviewDocumentView stands for.
        /// </summary>
        void SalesInvoicePreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view SalesInvoicingDocumentsAddEditConsolidatedView stands for.
        /// </summary>
        void SalesInvoicingDocumentsAddEditConsolidatedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view SalesOrderNavigateCopyOrder stands for.
        /// </summary>
        void SalesOrderNavigateCopyOrder(System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view SalesOrderNavigateInvoiceSearch stands for.
        /// </summary>
        void SalesOrderNavigateInvoiceSearch();

        /// <summary>
        /// Opens the view ScheduleDateInvoiceDialog stands for.
        /// </summary>
        void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view ScheduleInvoiceDialog stands for.
        /// </summary>
        void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, string text2, System.Delegate callback);

        /// <summary>
        /// Opens the view UploadLogoDialog stands for.
        /// </summary>
        void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view VesselBasicLineItemsConsolidatedDialogView stands for.
        /// </summary>
        void VesselBasicLineItemsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view VesselBasicLineItemsDialogView stands for.
        /// </summary>
        void VesselBasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view VesselBatchProcessingDialog stands for.
        /// </summary>
        void VesselBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2);

        /// <summary>
        /// Opens the view VesselEditDateDialog stands for.
        /// </summary>
        void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text);

        /// <summary>
        /// Opens the view VesselIssueInvoiceSummaryDialog stands for.
        /// </summary>
        void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view VesselNavigateStatusChangeSummaryDialogView stands for.
        /// </summary>
        void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view VesselSalesInvoicingAddDocumentConsolidatedDialogView stands for.
        /// </summary>
        void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag);

        /// <summary>
        /// Opens the view VesselSalesInvoicingAddDocumentDialogView stands for.
        /// </summary>
        void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag);

        /// <summary>
        /// Opens the view VesselSalesInvoicingDocumentsAddEditView stands for.
        /// </summary>
        void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, double doubleValue);
    }
}
