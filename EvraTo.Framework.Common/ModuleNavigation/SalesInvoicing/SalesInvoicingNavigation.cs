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
            NavigateToView("SalesInvoicing", "AddCustGenerateBillingDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "AddCustGroupMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void AddEditCopyBasicLineItemsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3, object value4)
        {
            NavigateToView("SalesInvoicing", "AddEditCopyBasicLineItemDialogView", navigationContext, value, value2, text, value3, value4);
        }

        /// <inheritdoc />
        public void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddEditMapLegalEntityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "AddEditVesselSaleTemplateDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddEditVesselSaleTemplateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddGroupDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, object value3, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value4)
        {
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailDialogView", navigationContext, value, value2, flag, value3, items, value4);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailForHOBRatesDialogView", navigationContext, value, value2, value3, value4, items, value5);
        }

        /// <inheritdoc />
        public void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "AddPeriodDescGroupMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            NavigateToView("SalesInvoicing", "AddRateScheduleDetailDialogView", navigationContext, value, value2, value3, flag, value4, items, value5);
        }

        /// <inheritdoc />
        public void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            NavigateToView("SalesInvoicing", "AddRateScheduleDialogView", navigationContext, value, value2, items);
        }

        /// <inheritdoc />
        public void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, object value, object value2, object value3)
        {
            NavigateToView("SalesInvoicing", "AddSupplierDetailsDialogView", navigationContext, flag, value, value2, value3);
        }

        /// <inheritdoc />
        public void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("SalesInvoicing", "AllEntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value = null)
        {
            NavigateToView("SalesInvoicing", "AttachToEmailDialogView", navigationContext, items, text, value);
        }

        /// <inheritdoc />
        public void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, System.Collections.Generic.Dictionary<string, object> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> items2, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "BasicLineItemsDialogView", navigationContext, text, text2, text3, text4, text5, items, items2, callback);
        }

        /// <inheritdoc />
        public void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("SalesInvoicing", "BatchProcessingDialogView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "CompleteAuxCodeDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            NavigateToView("SalesInvoicing", "ConsolidatedAttachToEmailDialogView", navigationContext, items, text);
        }

        /// <inheritdoc />
        public void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "CopyCustGroupMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            NavigateToView("SalesInvoicing", "CopyRateScheduleDialogView", navigationContext, value, items);
        }

        /// <inheritdoc />
        public void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CopyVesselSaleTemplateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "CopyVesselSalesInvoiceWithAuxiliaryDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag, System.Delegate callback2)
        {
            NavigateToView("SalesInvoicing", "CopyInvoiceWithAuxiliaryDialogView", navigationContext, callback, flag, callback2);
        }

        /// <inheritdoc />
        public void CreateAdministrativeTools()
        {
            NavigateToView("SalesInvoicing", "AdministrativeToolsNavigationView");
        }

        /// <inheritdoc />
        public void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default, bool flag = default)
        {
            NavigateToView("SalesInvoicing", "CreateEntitySalesOrderMemoView", navigationContext, value, value2, flag);
        }

        /// <inheritdoc />
        public void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateFromMasterTemplateDialogView", navigationContext, text, text2, text3, text4, text5, text6, items);
        }

        /// <inheritdoc />
        public void CreateFromMasterVesselDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateFromMasterVesselDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateHobBillingInputDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "HOBBillingInputDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateInvoiceOperations()
        {
            NavigateToView("SalesInvoicing", "InvoiceOperationsNavigationView");
        }

        /// <inheritdoc />
        public void CreateMasterInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5)
        {
            NavigateToView("SalesInvoicing", "CreateMasterInvoiceWizardMainView", navigationContext, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("Common", "CreateMemoView", navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string text)
        {
            NavigateToView("SalesInvoicing", "RechargeRecoveryDialogView", navigationContext, accountingCompanyPreview, text);
        }

        /// <inheritdoc />
        public void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, bool flag2, object value)
        {
            NavigateToView("SalesInvoicing", "CreateReverseAndCreditNoteDialogView", navigationContext, text, text2, text3, text4, flag, flag2, value);
        }

        /// <inheritdoc />
        public void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, object value, object value2 = default, object value3 = default)
        {
            NavigateToView("SalesInvoicing", "CreateSalesInvoiceWizardMainView", navigationContext, text, text2, text3, text4, text5, text6, value, value2, value3);
        }

        /// <inheritdoc />
        public void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesConsReverseAndCreditNoteDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesMemoDialogView", navigationContext, text, value, flag, text2);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> items, string text = null)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceConsolidatedView", items, text);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> items, object value = default)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceView", items, value);
        }

        /// <inheritdoc />
        public void CreateVesselSalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesMemoDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CustomerGroupAccValidationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CustomerGroupAccValidationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntViewProjectForEntityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "EntViewProjectForEntityView", navigationContext, value);
        }

        /// <inheritdoc />
        public void EntityAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, bool flag, object value, bool flag2)
        {
            NavigateToView("SalesInvoicing", "EntityAttachToEmailDialogView", navigationContext, items, flag, value, flag2);
        }

        /// <inheritdoc />
        public void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("SalesInvoicing", "EntitySalesInvoiceDetailsDialogView", navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void EntitySalesOrderNavItemView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesOrderNavItemView", items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteApproveWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteApproveWizardDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteCloseReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteCloseReasonDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteEmailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteEmailView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteRejectReasonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteRejectReasonDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntitySalesQuoteWonDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteWonDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void GenerateBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("SalesInvoicing", "GenerateIssueBatchProcessingDialogView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "GenerateInvoiceSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "MissingRatesDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "InvoiceConsolidatedPreviewDocumentView", navigationContext, text);
        }

        /// <inheritdoc />
        public void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "IssueInvoiceSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void ManageScheduleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SalesInvoicing", "ManageSchedulesDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreateSalesOrderEntityMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateEntitySalesOrderMemoView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityConfirmShipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntityConfirmShipmentView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Common", "EntityPOEditRechargeDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "EntitySalesOrderCreatePartView", navigationContext, text, value, callback);
        }

        /// <inheritdoc />
        public void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesShipmentDetailNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "StatusChangeSummaryDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> items, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute value)
        {
            NavigateToView("SalesInvoicing", "StatusChangeSummaryDialogView", navigationContext, items, value);
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "AddAttachmentDialogView", navigationContext, text, text2, flag, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> items2)
        {
            NavigateToView("SalesInvoicing", "AddEditAttachmentDialogView", navigationContext, text, text2, items, items2);
        }

        /// <inheritdoc />
        public void NavigateToAddPeriodDescAutoConfigsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddPeriodDescAutoConfigsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAdministrativeToolView(object value = default)
        {
            NavigateToView("SalesInvoicing", "AdministrativeToolsNavigationView", value);
        }

        /// <inheritdoc />
        public void NavigateToAutoConfigsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "AutoConfigsNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAuxCodeGenerateBillsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "CompleteAuxCodeGenerateBillsDialogView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToConfigureRateScheduleView(object value = default)
        {
            NavigateToView("SalesInvoicing", "ConfigureRateScheduleView", value);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, object value, bool flag, string text2, object value2, bool flag2)
        {
            NavigateToView("SalesInvoicing", "CopyInvoiceTabView", text, value, flag, text2, value2, flag2);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            NavigateToView("SalesInvoicing", "CopyInvoiceTabView", text, text2, text3, text4, text5, text6, number);
        }

        /// <inheritdoc />
        public void NavigateToCopyMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            NavigateToView("SalesInvoicing", "CopyMasterInvoiceTabView", text, text2, text3, text4, text5, text6, number);
        }

        /// <inheritdoc />
        public void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateMasterInvoiceAutoTemplateView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditInvoiceTab(object value, object value2, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EditInvoiceTabView", value, value2, items);
        }

        /// <inheritdoc />
        public void NavigateToEditMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6)
        {
            NavigateToView("SalesInvoicing", "EditMasterInvoiceTabView", text, text2, text3, text4, text5, text6);
        }

        /// <inheritdoc />
        public void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("SalesInvoicing", "EntityPreviewQuoteDocumentView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "EntityPrintQuoteDialogView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToGenerateBillingInputsView(string text, bool flag)
        {
            NavigateToView("SalesInvoicing", "GenerateBillingInputsView", text, flag);
        }

        /// <inheritdoc />
        public void NavigateToInvoiceOperationsView(object value = default)
        {
            NavigateToView("SalesInvoicing", "InvoiceOperationsNavigationView", value);
        }

        /// <inheritdoc />
        public void NavigateToManageDescriptionOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SalesInvoicing", "ManageDescriptionOrderDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToSalesInvoiceTemplateView(object value)
        {
            NavigateToView("SalesInvoicing", "SalesInvoiceTemplateStartView", value);
        }

        /// <inheritdoc />
        public void NavigateToSalesQuotesAndOrder(object value)
        {
            NavigateToView("SalesInvoicing", "EntitySearchSalesQuotesAndOrderStartView", value);
        }

        /// <inheritdoc />
        public void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest)
        {
            NavigateToView("SalesInvoicing", "TaxCodeDialogView", navigationContext, rnrAndHOBDetailsPagedRequest);
        }

        /// <inheritdoc />
        public void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback, object value = default)
        {
            NavigateToView("SalesInvoicing", "CreateEntityQuotationView", items, callback, value);
        }

        /// <inheritdoc />
        public void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesselAddEditCopyBasicLineItemDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items)
        {
            NavigateToView("SalesInvoicing", "RecoveriesAndRechargeDialogView", navigationContext, text, text2, text3, text4, items);
        }

        /// <inheritdoc />
        public void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesInvoiceDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesInvoicePreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesInvoicePreviewDocumentView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesInvoicingDocumentsAddEditConsolidatedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesInvoicingDocumentsAddEditConsolidatedView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateCopyOrder(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesOrderCopyQuoteView", items);
        }

        /// <inheritdoc />
        public void SalesOrderNavigateInvoiceSearch()
        {
            NavigateToView("Invoicing", "InvoiceSearchView");
        }

        /// <inheritdoc />
        public void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "ScheduleDateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, string text2, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "CreateInvoiceScheduleDialogView", navigationContext, text, flag, flag2, text2, callback);
        }

        /// <inheritdoc />
        public void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "UploadLogoDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesselBasicLineItemsConsolidatedDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselBasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesselBasicLineItemsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VesselBatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("SalesInvoicing", "VesselBatchProcessingDialogView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            NavigateToView("SalesInvoicing", "VesselEditDateDialogView", navigationContext, items, text);
        }

        /// <inheritdoc />
        public void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "VesselIssueInvoiceSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "VesselNavigateStatusChangeSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentConsolidatedDialogView", navigationContext, value, callback, flag);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentDialogView", navigationContext, value, callback, flag);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, double doubleValue)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingDocumentsAddEditView", navigationContext, text, text2, items, doubleValue);
        }
    }
}
