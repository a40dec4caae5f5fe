using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// The navigation of the SalesInvoicing area: each method opens the registered view its name stands for.
    /// </summary>
    public class SalesInvoicingNavigation : BaseModuleNavigation, ISalesInvoicingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SalesInvoicingNavigation(IModuleService moduleService)
            : base("SalesInvoicing", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddCustGenerateBillingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddCustGenerateBillingDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(AddCustGroupMaintainerDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void AddEditCopyBasicLineItemsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3, object value4)
        {
            Navigate(nameof(AddEditCopyBasicLineItemsDialog), navigationContext, value, value2, text, value3, value4);
        }

        /// <inheritdoc />
        public void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddEditMapLegalEntityDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(AddEditVesselSaleTemplateDialogView), navigationContext, text);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddEditVesselSaleTemplateDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddGroupDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, object value3, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value4)
        {
            Navigate(nameof(AddInvoiceRateScheduleDetailDialogView), navigationContext, value, value2, flag, value3, items, value4);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            Navigate(nameof(AddInvoiceRateScheduleDetailForHOBRatesDialogView), navigationContext, value, value2, value3, value4, items, value5);
        }

        /// <inheritdoc />
        public void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(AddPeriodDescGroupMaintainerDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            Navigate(nameof(AddRateScheduleDetailDialogView), navigationContext, value, value2, value3, flag, value4, items, value5);
        }

        /// <inheritdoc />
        public void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            Navigate(nameof(AddRateScheduleDialogView), navigationContext, value, value2, items);
        }

        /// <inheritdoc />
        public void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, object value, object value2, object value3)
        {
            Navigate(nameof(AddSupplierDetailsDialogView), navigationContext, flag, value, value2, value3);
        }

        /// <inheritdoc />
        public void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(AllEntityProjectCodeLookupDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value = null)
        {
            Navigate(nameof(AttachToEmailDialogView), navigationContext, items, text, value);
        }

        /// <inheritdoc />
        public void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, System.Collections.Generic.Dictionary<string, object> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> items2, System.Delegate callback)
        {
            Navigate(nameof(BasicLineItemsDialogView), navigationContext, text, text2, text3, text4, text5, items, items2, callback);
        }

        /// <inheritdoc />
        public void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(BatchProcessingDialog), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(CompleteAuxCodeDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            Navigate(nameof(ConsolidatedAttachToEmailDialogView), navigationContext, items, text);
        }

        /// <inheritdoc />
        public void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(CopyCustGroupMaintainerDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            Navigate(nameof(CopyRateScheduleDialogView), navigationContext, value, items);
        }

        /// <inheritdoc />
        public void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CopyVesselSaleTemplateDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(CopyVesselSalesInvoiceWithAuxiliaryDialogView), navigationContext, callback);
        }

        /// <inheritdoc />
        public void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag, System.Delegate callback2)
        {
            Navigate(nameof(CopyWithAuxiliaryDialogView), navigationContext, callback, flag, callback2);
        }

        /// <inheritdoc />
        public void CreateAdministrativeTools()
        {
            Navigate(nameof(CreateAdministrativeTools));
        }

        /// <inheritdoc />
        public void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default, bool flag = default)
        {
            Navigate(nameof(CreateEntitySalesMemoDialog), navigationContext, value, value2, flag);
        }

        /// <inheritdoc />
        public void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CreateFromMasterTemplateDialogView), navigationContext, text, text2, text3, text4, text5, text6, items);
        }

        /// <inheritdoc />
        public void CreateFromMasterVesselDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CreateFromMasterVesselDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateHobBillingInputDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CreateHobBillingInputDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateInvoiceOperations()
        {
            Navigate(nameof(CreateInvoiceOperations));
        }

        /// <inheritdoc />
        public void CreateMasterInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5)
        {
            Navigate(nameof(CreateMasterInvoiceWizard), navigationContext, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            Navigate(nameof(CreateMemoDialog), navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string text)
        {
            Navigate(nameof(CreateRechargeRecoveryDialog), navigationContext, accountingCompanyPreview, text);
        }

        /// <inheritdoc />
        public void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, bool flag2, object value)
        {
            Navigate(nameof(CreateReverseAndCreditNoteDialog), navigationContext, text, text2, text3, text4, flag, flag2, value);
        }

        /// <inheritdoc />
        public void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, object value, object value2 = default, object value3 = default)
        {
            Navigate(nameof(CreateSalesInvoiceWizard), navigationContext, text, text2, text3, text4, text5, text6, value, value2, value3);
        }

        /// <inheritdoc />
        public void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CreateVesConsReverseAndCreditNoteDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2)
        {
            Navigate(nameof(CreateVesselMemoDialog), navigationContext, text, value, flag, text2);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> items, string text = null)
        {
            Navigate(nameof(CreateVesselSalesInvoiceConsolidatedView), items, text);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> items, object value = default)
        {
            Navigate(nameof(CreateVesselSalesInvoiceView), items, value);
        }

        /// <inheritdoc />
        public void CreateVesselSalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CreateVesselSalesMemoDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void CustomerGroupAccValidationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CustomerGroupAccValidationView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntViewProjectForEntityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(EntViewProjectForEntityView), navigationContext, value);
        }

        /// <inheritdoc />
        public void EntityAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, bool flag, object value, bool flag2)
        {
            Navigate(nameof(EntityAttachToEmailDialogView), navigationContext, items, flag, value, flag2);
        }

        /// <inheritdoc />
        public void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            Navigate(nameof(EntityProjectCodeLookupDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            Navigate(nameof(EntitySalesInvoiceDetailsDialog), navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void EntitySalesOrderNavItemView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesOrderNavItemView), items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteApproveWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesQuoteApproveWizardDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteCloseReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesQuoteCloseReasonDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteEmailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesQuoteEmailView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteRejectReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesQuoteRejectReasonDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteWonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntitySalesQuoteWonDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void GenerateBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(GenerateBatchProcessingDialog), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(GenerateInvoiceSummaryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(GetMissingRatesDialog), navigationContext, text);
        }

        /// <inheritdoc />
        public void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(InvoiceConsolidatedPreviewDocumentView), navigationContext, text);
        }

        /// <inheritdoc />
        public void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(IssueInvoiceSummaryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void ManageScheduleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(ManageScheduleDialog), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateSalesOrderEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCreateSalesOrderEntityMemo), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityConfirmShipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityConfirmShipment), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityEditPoDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityProjectCodeDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateEntitySalesOrderCreatePart), navigationContext, text, value, callback);
        }

        /// <inheritdoc />
        public void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSalesShipmentDetailView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateStatusChangeSummaryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> items, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute value)
        {
            Navigate(nameof(NavigateStatusChangeSummaryDialogView), navigationContext, items, value);
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, System.Delegate callback)
        {
            Navigate(nameof(NavigateToAddAttachmentDialog), navigationContext, text, text2, flag, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> items2)
        {
            Navigate(nameof(NavigateToAddEditAttachmentDialog), navigationContext, text, text2, items, items2);
        }

        /// <inheritdoc />
        public void NavigateToAddPeriodDescAutoConfigsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddPeriodDescAutoConfigsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAdministrativeToolView(object value = default)
        {
            Navigate(nameof(NavigateToAdministrativeToolView), value);
        }

        /// <inheritdoc />
        public void NavigateToAutoConfigsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToAutoConfigsNavigationView), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAuxCodeGenerateBillsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateToCompleteAuxCodeGenerateBillsDialogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToConfigureRateScheduleView(object value = default)
        {
            Navigate(nameof(NavigateToConfigureRateScheduleView), value);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, object value, bool flag, string text2, object value2, bool flag2)
        {
            Navigate(nameof(NavigateToCopyInvoiceTab), text, value, flag, text2, value2, flag2);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            Navigate(nameof(NavigateToCopyInvoiceTab), text, text2, text3, text4, text5, text6, number);
        }

        /// <inheritdoc />
        public void NavigateToCopyMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            Navigate(nameof(NavigateToCopyMasterInvoiceTab), text, text2, text3, text4, text5, text6, number);
        }

        /// <inheritdoc />
        public void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToCreateMasterInvoiceAutoTemplate), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditInvoiceTab(object value, object value2, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToEditInvoiceTab), value, value2, items);
        }

        /// <inheritdoc />
        public void NavigateToEditMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6)
        {
            Navigate(nameof(NavigateToEditMasterInvoiceTab), text, text2, text3, text4, text5, text6);
        }

        /// <inheritdoc />
        public void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateToEntityPreviewQuoteDocumentView), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateToEntityPrintQuoteDialogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToGenerateBillingInputsView(string text, bool flag)
        {
            Navigate(nameof(NavigateToGenerateBillingInputsView), text, flag);
        }

        /// <inheritdoc />
        public void NavigateToInvoiceOperationsView(object value = default)
        {
            Navigate(nameof(NavigateToInvoiceOperationsView), value);
        }

        /// <inheritdoc />
        public void NavigateToManageDescriptionOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToManageDescriptionOrderView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToSalesInvoiceTemplateView(object value)
        {
            Navigate(nameof(NavigateToSalesInvoiceTemplateView), value);
        }

        /// <inheritdoc />
        public void NavigateToSalesQuotesAndOrder(object value)
        {
            Navigate(nameof(NavigateToSalesQuotesAndOrder), value);
        }

        /// <inheritdoc />
        public void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest)
        {
            Navigate(nameof(NavigateToTaxCodeDialog), navigationContext, rnrAndHOBDetailsPagedRequest);
        }

        /// <inheritdoc />
        public void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback, object value = default)
        {
            Navigate(nameof(OpenCreateEntityQuotation), items, callback, value);
        }

        /// <inheritdoc />
        public void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(OpenVesselAddEditCopyBasicLineItemDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items)
        {
            Navigate(nameof(RecoveriesAndRechargeDialogView), navigationContext, text, text2, text3, text4, items);
        }

        /// <inheritdoc />
        public void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesInvoiceDetailsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesInvoicePreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesInvoicePreviewDocumentView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesInvoicingDocumentsAddEditConsolidatedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesInvoicingDocumentsAddEditConsolidatedView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateCopyOrder(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesOrderNavigateCopyOrder), items);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateInvoiceSearch()
        {
            Navigate(nameof(SalesOrderNavigateInvoiceSearch));
        }

        /// <inheritdoc />
        public void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ScheduleDateInvoiceDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, string text2, System.Delegate callback)
        {
            Navigate(nameof(ScheduleInvoiceDialog), navigationContext, text, flag, flag2, text2, callback);
        }

        /// <inheritdoc />
        public void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(UploadLogoDialog), navigationContext, callback);
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VesselBasicLineItemsConsolidatedDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VesselBasicLineItemsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(VesselBatchProcessingDialog), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            Navigate(nameof(VesselEditDateDialog), navigationContext, items, text);
        }

        /// <inheritdoc />
        public void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(VesselIssueInvoiceSummaryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(VesselNavigateStatusChangeSummaryDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            Navigate(nameof(VesselSalesInvoicingAddDocumentConsolidatedDialogView), navigationContext, value, callback, flag);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            Navigate(nameof(VesselSalesInvoicingAddDocumentDialogView), navigationContext, value, callback, flag);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, double doubleValue)
        {
            Navigate(nameof(VesselSalesInvoicingDocumentsAddEditView), navigationContext, text, text2, items, doubleValue);
        }
    }
}
