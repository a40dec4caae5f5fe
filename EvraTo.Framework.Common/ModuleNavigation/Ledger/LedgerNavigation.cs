using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// The navigation of the Ledger area: each method opens the registered view its name stands for.
    /// </summary>
    public class LedgerNavigation : BaseModuleNavigation, ILedgerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public LedgerNavigation(IModuleService moduleService)
            : base("Ledger", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddAttachmentLedgerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.IEnumerable<string> items)
        {
            Navigate("DocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "CoyId", text }, { "VoucherNo", text2 }, { "VoucherHeader", value is System.Collections.IEnumerable ? null : value }, { "Files", items == null ? new List<string>() : new List<string>(items) } });
        }

        /// <inheritdoc />
        public void AddEditEntityLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4, object value5, bool flag, bool flag2)
        {
            Navigate(nameof(AddEditEntityLedgerRecoveryDialogView), navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", text }, { Common.Constants.SelectedVoucherLine, value }, { "ChartHeaderId", value2 }, { "CoyId", value3 }, { Common.Constants.InvoiceCurrencyId, text2 }, { "CustomerCompany", value4 }, { Common.Constants.CoyCurrencyId, value5 }, { "NotValidForRR", flag }, { "IsInViewMode", flag2 } });
        }

        /// <inheritdoc />
        public void AddEditLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4)
        {
            Navigate(nameof(AddEditLedgerRecoveryDialogView), navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", text }, { Common.Constants.SelectedVoucherLine, value }, { "ChartHeaderId", value2 }, { "CoyId", value3 }, { Common.Constants.InvoiceCurrencyId, text2 }, { "CustomerCompany", value4 } });
        }

        /// <inheritdoc />
        public void AddEditStatementGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddEditStatementGroupDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddVoucherHeaderDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, object value2 = default)
        {
            var values = new Dictionary<string, object> { { "Files", value }, { "AccountingCompanyType", accountingCompanyType } };
            if (value2 != null)
            {
                values[Constants.callingView] = value2;
            }

            Navigate(nameof(AddVoucherHeaderDocumentView), navigationContext, values);
        }

        /// <inheritdoc />
        public void AuxAccountBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, object value, object value2, string text2, object value3, object value4)
        {
            Navigate(nameof(AuxAccountBalanceDialogView), navigationContext, new Dictionary<string, object> { { Constants.AuxDetailRequest, auxDetailRequest }, { "coyAndCoyDisplayName", text }, { "totalOriginalBalance", value }, { "totalBaseBalance", value2 }, { "BaseCurrency", text2 }, { Constants.AccountDescription, value3 }, { Constants.AccountType, value4 } });
        }

        /// <inheritdoc />
        public void ConsolidatedGLCoyListingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object items)
        {
            Navigate(nameof(ConsolidatedGLCoyListingDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ConsolidatedVoucherActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            Navigate(nameof(ConsolidatedVoucherActionsDialogView), navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", value }, { "accCompPreview", value2 }, { "title", text } });
        }

        /// <inheritdoc />
        public void CopyEditTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            Navigate(nameof(CopyEditTransactionDialogView), navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", value }, { "accCompPreview", value2 }, { "title", text } });
        }

        /// <inheritdoc />
        public void CreateBankVoucher(object value, object value2 = default)
        {
            Navigate("BankVoucherStartView", value);
        }

        /// <inheritdoc />
        public void CreateLedgerMemoNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, bool flag2, string text3)
        {
            Navigate(nameof(CreateLedgerMemoNavigation), navigationContext, new Dictionary<string, object> { { "accountingCompanyId", text }, { "voucherId", text2 }, { "replyToMemoId", value }, { "showApproverOption", flag }, { "isVessel", flag2 }, { "entityOrVesselName", text3 } });
        }

        /// <inheritdoc />
        public void CreateReversalAccountConsolidatedLedger(object value)
        {
            Navigate("ConsolidatedReverseLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateReversalAccountLedger(object value, object value2 = default)
        {
            Navigate("ReverseLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselAccountConsolidatedLedger(object value)
        {
            Navigate("ConsolidatedLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselAccountLedger(object value, string key = default)
        {
            Navigate("LedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearJournalLedger(object value, object value2 = default)
        {
            Navigate("PreviousYearJournalLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearReversalLedger(object value, object value2 = default)
        {
            Navigate("PreviousYearReversalLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CustomerStatementReportConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CustomerStatementReportConsolidatedDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void CustomerStatementReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CustomerStatementReportDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityLedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            Navigate(nameof(EntityLedgerEntryEditDateView), navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { [Constants.dateSavedAction] = callback });
        }

        /// <inheritdoc />
        public void EntityLedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            Navigate(nameof(EntityLedgerEntrySplitView), navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, value2 }, { Constants.voucherNumber, text }, { Constants.splitHeader, value3 } });
        }

        /// <inheritdoc />
        public void EntityPurchaseLedgerInvoicesListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntityPurchaseLedgerInvoicesListDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityTransactionEditDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, bool flag2, object value2)
        {
            Navigate(nameof(EntityTransactionEditDialogView), navigationContext, new Dictionary<string, object> { { "GltId", value }, { Constants.saveExecutedAction, callback }, { "canEdit", flag }, { "isJournalType", flag2 }, { Constants.AccountingCompanyDetails, value2 } });
        }

        /// <inheritdoc />
        public void EntityTransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, string text2)
        {
            Navigate(nameof(EntityTransactionListDialogView), navigationContext, value, auxDetailRequest, text, text2);
        }

        /// <inheritdoc />
        public void FundRequestJournalDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("FundRequestJournalDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void GeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag)
        {
            Navigate(nameof(GeneralLedgerReportView), navigationContext, value, text, value2, flag);
        }

        /// <inheritdoc />
        public void GenerateConsolidatedPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GenerateConsolidatedPrepaymentVoucherDailogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void JournalLedgerNavigation(string text, string text2, object value)
        {
            Navigate(nameof(JournalLedgerNavigation), new Dictionary<string, object> { { "accountingCompanyId", text }, { "voucherId", text2 } });
        }

        /// <inheritdoc />
        public void LedgerEntryAlternativeRatesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate(nameof(LedgerEntryAlternativeRatesView), navigationContext, new Dictionary<string, object> { { Constants.Items, value }, { Constants.alternatives, value2 }, { Constants.alternateRateSuccessfulAction, callback } });
        }

        /// <inheritdoc />
        public void LedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, object value2, bool flag = default)
        {
            Navigate(nameof(LedgerEntryEditDateView), navigationContext, new Dictionary<string, object> { { Constants.accountingCompanyLedgerCutoffDate, value }, { Constants.dateSavedAction, callback }, { Constants.callingView, value2 }, { "IsReversal", flag } });
        }

        /// <inheritdoc />
        public void LedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            Navigate(nameof(LedgerEntrySplitView), navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, value2 }, { Constants.voucherNumber, text }, { Constants.splitHeader, value3 } });
        }

        /// <inheritdoc />
        public void LedgerNavigationRecentVouchers(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(LedgerNavigationRecentVouchers), navigationContext, value);
        }

        /// <inheritdoc />
        public void NRSGeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NRSGeneralLedgerReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateALAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("AgentAllOfficesExportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBankFileDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateBankFileDetailDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateRecurringJournalsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CreateEntRecurringJournalsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateDialogByViewName(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(text, navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEntityGLTransactionModifyAllAuxDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, string text2)
        {
            Navigate("EntityGLTransactionModifyAllAuxView", navigationContext, value, value2, text, text2);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesLedger(object value)
        {
            Navigate("SalesLedgerMainView", value);
        }

        /// <inheritdoc />
        public void NavigateGenerateEntityPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GenerateEntPrepaymentVoucherDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePLAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            Navigate(nameof(NavigatePLAllOfficesExport), navigationContext, new Dictionary<string, object> { { "IsCrewLedgerView", flag } });
        }

        /// <inheritdoc />
        public void NavigatePostToLedgerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigatePostToLedgerDialogView), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToCalculatorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToCalculatorDialog), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselAddPromiseDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddVessPromisedPaymtDateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void OpenEntityPurchaseLedger()
        {
            Navigate("EntityPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenEntitySalesLedger()
        {
            Navigate("SalesLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenSearchVoucherTransactionDetail(object value, bool flag)
        {
            Navigate(flag ? "NavigateToEntityLedgerSearchVoucherTransactionNavigationView" : "NavigateToLedgerSearchVoucherTransactionNavigationView", value, flag);
        }

        /// <inheritdoc />
        public void OpenVesselAccountLedger()
        {
            Navigate("LedgerStartMainView");
        }

        /// <inheritdoc />
        public void OpenVesselGeneralLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("VesLedgerConsolidatedStartMainView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedger()
        {
            Navigate(nameof(OpenVesselPurchaseLedger));
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("VesPurchaseLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselSalesLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(OpenVesselSalesLedgerConsolidated), navigationContext);
        }

        /// <inheritdoc />
        public void PLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(PLExportReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void PrepamentsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PrepaymentsConsolidatedDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SLExportReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void SalesLedgerConsolidatedInvListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesLedgerConsolidatedInvListDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesLedgerInvoicesListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesLedgerInvoicesListDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SaveDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, System.Delegate callback2)
        {
            Navigate(nameof(SaveDataEntry), navigationContext, new Dictionary<string, object> { { "Summary", value }, { "ClosedAction", callback }, { "ExportAction", callback2 } });
        }

        /// <inheritdoc />
        public void SaveInterCoDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest, object value, int number, EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus? glVoucherStatus, System.Delegate callback, System.Delegate callback2)
        {
            var values = new Dictionary<string, object> { { "SaveInterCoRequest", intercoGeneralLedgerVoucherRequest }, { Constants.AccountingCompanyDetails, value }, { "VoucherDocumentCount", number }, { "ClosedAction", callback }, { "ExportAction", callback2 } };
            if (glVoucherStatus.HasValue)
            {
                values["Status"] = glVoucherStatus.Value;
            }

            Navigate(nameof(SaveInterCoDataEntry), navigationContext, values);
        }

        /// <inheritdoc />
        public void SearchVoucherConsoTransactionDetail(object value)
        {
            Navigate("SearchVoucherConsolidatedStartView", value);
        }

        /// <inheritdoc />
        public void ShowIntercoVouchersSummaryDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest)
        {
            Navigate(nameof(ShowIntercoVouchersSummaryDailogView), navigationContext, intercoGeneralLedgerVoucherRequest);
        }

        /// <inheritdoc />
        public void StatementGroupMaintainerDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(StatementGroupMaintainerDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void TransactionEditDialogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, bool flag2, object value2)
        {
            Navigate(nameof(TransactionEditDialogueView), navigationContext, value, callback, flag, accountingCompanyType, flag2, value2);
        }

        /// <inheritdoc />
        public void TransactionEntityAccountLedgerNavigation(object value = default)
        {
            Navigate("EntityLedgerStartMainView", value);
        }

        /// <inheritdoc />
        public void TransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text)
        {
            Navigate(nameof(TransactionListDialogView), navigationContext, value, auxDetailRequest, text);
        }

        /// <inheritdoc />
        public void TransactionVesselAccountLedgerNavigation(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("LedgerStartMainView", items);
        }

        /// <inheritdoc />
        public void VesPurchaseLedgerConsInvoiceListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("VesPurLedConsInvoiceListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewInvoiceConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewInvoiceConsolidatedDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewPaymentHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewPaymentHistoryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewSalesInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewSalesInvoiceDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageCostCenterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VoyageCostCenterDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageTransListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(VoyageTransListView), navigationContext, value);
        }
    }
}
