using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// The navigation of the SalesInvoicing area: each method opens the registered view its name stands for, or the view it
    /// names where the method name and the view name differ.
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
            NavigateToView("SalesInvoicing", "AddEditCopyBasicLineItemDialogView", navigationContext, new Dictionary<string, object> { { "SelectedBasicLineRowIdentifier", value }, { "AccountingCompanyId", value2 }, { "Title", text }, { "ChartHeaderId", value3 }, { "BaseCurrency", value4 } });
        }

        /// <inheritdoc />
        public void AddEditMapLegalEntityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddEditMapLegalEntityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "AddEditVesselSalesTemplateView", navigationContext, text);
        }

        /// <inheritdoc />
        public void AddEditVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddEditVesselSalesTemplateView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddGroupDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag, object value3, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value4)
        {
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", value }, { "RateScheduleDetail", value2 }, { "IsNew", flag }, { "InvScheduleRateId", value3 }, { "attributeDefinitionsForInvSRDetails", items }, { "Coy Id", value4 } });
        }

        /// <inheritdoc />
        public void AddInvoiceRateScheduleDetailForHOBRatesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            NavigateToView("SalesInvoicing", "AddInvoiceRateScheduleDetailForHOBRatesDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", value }, { "RateScheduleDetail", value2 }, { "Title", value3 }, { "InvScheduleRateId", value4 }, { "attributeDefinitionsForInvSRDetails", items }, { "Coy Id", value5 } });
        }

        /// <inheritdoc />
        public void AddPeriodDescGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "AddPeriodDescGroupMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void AddRateScheduleDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, bool flag, object value4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items, object value5)
        {
            NavigateToView("SalesInvoicing", "AddRateScheduleDetailDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", value }, { "RateScheduleDetail", value2 }, { "BaseCurrency", value3 }, { "IsNew", flag }, { "InvScheduleRateId", value4 }, { "attributeDefinitionsForInvSRDetails", items }, { "Coy Id", value5 } });
        }

        /// <inheritdoc />
        public void AddRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            NavigateToView("SalesInvoicing", "AddRateScheduleDialogView", navigationContext, new Dictionary<string, object> { { "RateScheduleEntity", value }, { "AttributeManager", value2 }, { "attributeDefinitionsForInvSRDetails", items } });
        }

        /// <inheritdoc />
        public void AddSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, object value, object value2, object value3)
        {
            NavigateToView("SalesInvoicing", "AddSupplierDetailsDialogView", navigationContext, new Dictionary<string, object> { { "isSupplier", flag }, { "CoyAndCoyNameDisplay", value }, { "AccountingCompanyId", value2 }, { "InvScheduleRateId", value3 } });
        }

        /// <inheritdoc />
        public void AllEntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("SalesInvoicing", "AllEntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value = null)
        {
            NavigateToView("SalesInvoicing", "AttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", items }, { "CustomerCompanyId", text }, { "IssueBatchRequest", value } });
        }

        /// <inheritdoc />
        public void BasicLineItemsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, System.Collections.Generic.Dictionary<string, object> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DefferedMappedAccount> items2, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "BasicLineItemsDialogView", navigationContext, new Dictionary<string, object>(items) { { "AccountingCompanyId", text }, { "ChartHeaderId", text2 }, { "CustomerCompanyId", text3 }, { "CustomerAccountingCompanyId", text4 }, { "BaseCurrency", text5 }, { "DefferedMappedAccounts", items2 }, { "ShowServiceDateMandatoryRequired", callback } });
        }

        /// <inheritdoc />
        public void BatchProcessingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("SalesInvoicing", "BatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", text }, { "AccountingCompanyId", text2 } });
        }

        /// <inheritdoc />
        public void CompleteAuxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "CompleteAuxCodeDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void ConsolidatedAttachToEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            NavigateToView("SalesInvoicing", "ConsolidatedAttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", items }, { "CustomerCompanyId", text } });
        }

        /// <inheritdoc />
        public void CopyCustGroupMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "CopyCustGroupMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CopyRateScheduleDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> items)
        {
            NavigateToView("SalesInvoicing", "CopyRateScheduleDialogView", navigationContext, new Dictionary<string, object> { { "RateScheduleEntity", value }, { "attributeDefinitionsForInvSRDetails", items } });
        }

        /// <inheritdoc />
        public void CopyVesselSaleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CopyVesselSalesTemplateView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CopyVesselSalesInvoiceWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "CopyVesselSalesInvoiceWithAuxiliaryDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void CopyWithAuxiliaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, bool flag, System.Delegate callback2)
        {
            NavigateToView("SalesInvoicing", "CopyInvoiceWithAuxiliaryDialogView", navigationContext, new Dictionary<string, object> { { "CopyAuxMethod", callback }, { "IsAuxPresent", flag }, { "CopyAuxDialogClosed", callback2 } });
        }

        /// <inheritdoc />
        public void CreateAdministrativeTools()
        {
            NavigateToView("SalesInvoicing", "AdministrativeToolsNavigationView");
        }

        /// <inheritdoc />
        public void CreateEntitySalesMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default, bool flag = default)
        {
            NavigateToView("SalesInvoicing", "CreateEntitySalesInvoiceMemoDialogView", navigationContext, value is List<string> ? value : new Dictionary<string, object> { { "InvoiceId", value }, { "ReplyMemoId", value2 }, { "IsRejectInvoice", flag } });
        }

        /// <inheritdoc />
        public void CreateFromMasterTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CreateFromMasterTemplateDialogView", navigationContext, new Dictionary<string, object>(items) { { "AccountingCompanyId", text }, { "ChartHeaderId", text2 }, { "AccountingCompanyName", text3 }, { "BaseCurrency", text4 }, { "CustomerCompanyId", text5 }, { "CustomerAccountingCompanyId", text6 } });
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
            NavigateToView("SalesInvoicing", "CreateMasterInvoiceWizardMainView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "ChartHeaderId", text2 }, { "AccountingCompanyName", text3 }, { "SupplierCompanyId", text4 }, { "BaseCurrency", text5 } });
        }

        /// <inheritdoc />
        public void CreateMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("SalesInvoicing", "CreateSalesInvoiceMemoDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", text }, { "ReplyMemoId", text2 }, { "IsRejectInvoice", flag } });
        }

        /// <inheritdoc />
        public void CreateRechargeRecoveryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview accountingCompanyPreview, string text)
        {
            NavigateToView("SalesInvoicing", "RechargeRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyPreview", accountingCompanyPreview }, { "SupplierCompanyId", text } });
        }

        /// <inheritdoc />
        public void CreateReverseAndCreditNoteDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, bool flag2, object value)
        {
            NavigateToView("SalesInvoicing", "ReasonForReverseAndCreditNoteDialogView", navigationContext, new Dictionary<string, object> { { "SelectedInvoiceId", text }, { "SelectedInvoiceNo", text2 }, { "SelectedVoucherNo", text3 }, { "SelectedCustomerName", text4 }, { "IsMultiPartInvoice", flag }, { "IsPartialReverse", flag2 }, { "SalesInvoiceCompanyPreview", value } });
        }

        /// <inheritdoc />
        public void CreateSalesInvoiceWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, string text5, string text6, object value, object value2 = default, object value3 = default)
        {
            var values = new Dictionary<string, object> { { "Sales Invoice Type", text }, { "AccountingCompanyId", text2 }, { "ChartHeaderId", text3 }, { "AccountingCompanyName", text4 }, { "SupplierCompanyId", text5 }, { "BaseCurrency", text6 } };
            if (value is bool)
            {
                // The recharge and recovery flag first (false for a plain invoice), then its summary and lines.
                values.Add("IsRechargeRecovery", value);
                values.Add("InvoiceSummaryDetails", value2);
                values.Add("RechargeRecoveryInvoiceDetails", value3);
            }
            else if (value3 is bool)
            {
                // A HOB invoice: its summary and lines, then the flag.
                values.Add("InvoiceSummaryDetails", value);
                values.Add("HOBInvoiceDetails", value2);
                values.Add("IsHOB", value3);
            }
            else
            {
                // A sales order's invoice: the order, then the flag.
                values.Add("OrderSummaryDetails", value);
                values.Add("IsSalesOrderInvoice", value2);
            }

            NavigateToView("SalesInvoicing", "CreateSalesInvoiceWizardMainView", navigationContext, values);
        }

        /// <inheritdoc />
        public void CreateVesConsReverseAndCreditNoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesConsReverseAndCreditNoteDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CreateVesselMemoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesMemoDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", text }, { "ReplyMemoId", value }, { "IsRejectInvoice", flag }, { "SearchedStatus", text2 } });
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceConsolidatedView(System.Collections.Generic.Dictionary<string, object> items, string text = null)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceConsolidatedView", items);
        }

        /// <inheritdoc />
        public void CreateVesselSalesInvoiceView(System.Collections.Generic.Dictionary<string, object> items, object value = default)
        {
            NavigateToView("SalesInvoicing", "CreateVesselSalesInvoiceView", items);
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
            NavigateToView("SalesInvoicing", "EntityAttachToEmailDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", items }, { "DiffCompaniesSelected", flag }, { "IssueBatchRequest", value }, { "IsAttachSupplierIdsAvailable", flag2 } });
        }

        /// <inheritdoc />
        public void EntityProjectCodeLookupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameter)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeLookupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntitySalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("SalesInvoicing", "EntitySalesInvoiceMainDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", text }, { "AccountingCompanyId", text2 }, { "AllowToCreateOrReplyToMemo", flag } });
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
            NavigateToView("SalesInvoicing", "GenerateIssueBatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", text }, { "AccountingCompanyId", text2 } });
        }

        /// <inheritdoc />
        public void GenerateInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "GenerateInvoiceSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void GetMissingRatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "MissingRatesDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text } });
        }

        /// <inheritdoc />
        public void InvoiceConsolidatedPreviewDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("SalesInvoicing", "InvoiceConsolidatedPreviewDocumentView", navigationContext, text);
        }

        /// <inheritdoc />
        public void IssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "BatchProcessingSummaryDialogView", navigationContext, value);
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
            NavigateToView("SalesInvoicing", "ConfirmShipmentWizardView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityEditPoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntitySalesQuoteEditPoDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityProjectCodeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "EntityProjectCodeDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesOrderCreatePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "EntitySalesOrderCreatePartView", navigationContext, new Dictionary<string, object> { { "CoyId", text }, { "ComponentId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateSalesShipmentDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesShipmentDetailNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "AddEntitySalesOrderLinesNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> items, EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute value)
        {
            NavigateToView("SalesInvoicing", "IssueInvoiceSummaryDialogView", navigationContext, new Dictionary<string, object> { { "ResponseList", items }, { "ActionToPerform", value } });
        }

        /// <inheritdoc />
        public void NavigateToAddAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "AddAttachmentDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "HbiId", text2 }, { "IsForDelDoc", flag }, { "RefreshOnChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttachmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, System.Collections.Generic.List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail> items2)
        {
            NavigateToView("SalesInvoicing", "AddEditAttachmentDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "InvoiceId", text2 }, { "Filenames", items as List<string> ?? new List<string>(items) }, { "CloudEntityExtensionDetail", items2 } });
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
            NavigateToView("SalesInvoicing", "CompleteAuxCodeGenerateBillsDialogView", navigationContext, new Dictionary<string, object> { { "AuxCodeCollection", value }, { "RefreshOnChange", callback } });
        }

        /// <inheritdoc />
        public void NavigateToConfigureRateScheduleView(object value = default)
        {
            NavigateToView("SalesInvoicing", "RateScheduleStartView", value);
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, object value, bool flag, string text2, object value2, bool flag2)
        {
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", new Dictionary<string, object> { { "InvoiceId", text }, { "SalesInvoiceCompanyPreview", value }, { "IsReversed", flag }, { "ReverseReason", text2 }, { "ReasonId", value2 }, { "IsDeleteMultiPartGroup", flag2 }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCopyInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", new Dictionary<string, object> { { "InvoiceId", text }, { "AccountingCompanyId", text2 }, { "ChartHeaderId", text3 }, { "AccountingCompanyName", text4 }, { "SupplierCompanyId", text5 }, { "BaseCurrency", text6 }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCopyMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6, int number)
        {
            NavigateToView("SalesInvoicing", "CopyEditMasterInvoiceView", new Dictionary<string, object> { { "InvoiceId", text }, { "AccountingCompanyId", text2 }, { "ChartHeaderId", text3 }, { "AccountingCompanyName", text4 }, { "SupplierCompanyId", text5 }, { "BaseCurrency", text6 }, { "IsCopyInvoice", true } });
        }

        /// <inheritdoc />
        public void NavigateToCreateMasterInvoiceAutoTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "MasterInvAutoMainView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditInvoiceTab(object value, object value2, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "CopyEditInvoiceNavigationView", items);
        }

        /// <inheritdoc />
        public void NavigateToEditMasterInvoiceTab(string text, string text2, string text3, string text4, string text5, string text6)
        {
            NavigateToView("SalesInvoicing", "CopyEditMasterInvoiceView", new Dictionary<string, object> { { "InvoiceId", text }, { "AccountingCompanyId", text2 }, { "ChartHeaderId", text3 }, { "AccountingCompanyName", text4 }, { "SupplierCompanyId", text5 }, { "BaseCurrency", text6 }, { "IsCopyInvoice", false } });
        }

        /// <inheritdoc />
        public void NavigateToEntityPreviewQuoteDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("SalesInvoicing", "EntityPreviewQuoteDocumentView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "OrderNumber", value2 } });
        }

        /// <inheritdoc />
        public void NavigateToEntityPrintQuoteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "EntityPrintQuoteDialogView", navigationContext, new Dictionary<string, object> { { "OrderNotes", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToGenerateBillingInputsView(string text, bool flag)
        {
            NavigateToView("SalesInvoicing", "BillingInputMainView", new Dictionary<string, object> { { "AccountingCompanyId", text }, { "IsFromInvOp", flag } });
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
            NavigateToView("SalesInvoicing", "EntitySalesOrdersStartView", value);
        }

        /// <inheritdoc />
        public void NavigateToTaxCodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.RNRAndHOBDetailsPagedRequest rnrAndHOBDetailsPagedRequest)
        {
            NavigateToView("SalesInvoicing", "TaxCodeDialogView", navigationContext, rnrAndHOBDetailsPagedRequest);
        }

        /// <inheritdoc />
        public void OpenCreateEntityQuotation(System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback, object value = default)
        {
            NavigateToView("SalesInvoicing", "CreateEntityQuotationView", new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { ["OnRefreshComplete"] = callback });
        }

        /// <inheritdoc />
        public void OpenVesselAddEditCopyBasicLineItemDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "VesselAddEditCopyBasicLineItemDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void RecoveriesAndRechargeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items)
        {
            NavigateToView("SalesInvoicing", "RecoveriesAndRechargeDialogView", navigationContext, new Dictionary<string, object> { { "Coy Id", text }, { "Invoiced Company Id", text2 }, { "InvoicedCoyId", text3 }, { "BaseCurrency", text4 }, { "Copy Edit Invoice Line Items", items } });
        }

        /// <inheritdoc />
        public void SalesInvoiceDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "SalesInvoiceMainDialogView", navigationContext, items);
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
            NavigateToView("SalesInvoicing", "EntitySearchSalesQuotesAndOrderStartView");
        }

        /// <inheritdoc />
        public void ScheduleDateInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("SalesInvoicing", "ScheduleDateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ScheduleInvoiceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, string text2, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "CreateInvoiceScheduleDialogView", navigationContext, new Dictionary<string, object> { { "ParentInvoiceId", text }, { "IsMasterInvoice", flag }, { "IsCreateAPEnabled", flag2 }, { "AccountingCompanyId", text2 }, { "SearchActionMethod", callback } });
        }

        /// <inheritdoc />
        public void UploadLogoDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("SalesInvoicing", "UploadLogoDialogView", navigationContext, new Dictionary<string, object> { { "RefreshOnChange", callback } });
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
            NavigateToView("SalesInvoicing", "VesselBatchProcessingDialogView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyName", text }, { "AccountingCompanyId", text2 } });
        }

        /// <inheritdoc />
        public void VesselEditDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text)
        {
            NavigateToView("SalesInvoicing", "VesselEditDateDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", items }, { "SalesInvoicing", text } });
        }

        /// <inheritdoc />
        public void VesselIssueInvoiceSummaryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "VesselBatchProcessingSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselNavigateStatusChangeSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("SalesInvoicing", "VesselIssueInvoiceSummaryDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentConsolidatedDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", value }, { "DocumentAction", callback }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingAddDocumentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingAddDocumentDialogView", navigationContext, new Dictionary<string, object> { { "DocumentList", value }, { "DocumentAction", callback }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void VesselSalesInvoicingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, double doubleValue)
        {
            NavigateToView("SalesInvoicing", "VesselSalesInvoicingDocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "InvoiceId", text2 }, { "Filenames", items as List<string> ?? new List<string>(items) }, { "SizeOfDocumentsAdded", doubleValue } });
        }
    }
}
