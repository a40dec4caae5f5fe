using System.Collections.Generic;
using System.Linq;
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
            NavigateToView("Ledger", "DocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "CoyId", text }, { "VoucherNo", text2 }, { "VoucherHeader", value is System.Collections.IEnumerable ? null : value }, { "Files", items == null ? new List<string>() : new List<string>(items) } });
        }

        /// <inheritdoc />
        public void AddEditEntityLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4, object value5, bool flag, bool flag2)
        {
            NavigateToView("Ledger", "AddEditEntityLedgerRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", text }, { Common.Constants.SelectedVoucherLine, value }, { "ChartHeaderId", value2 }, { "CoyId", value3 }, { Common.Constants.InvoiceCurrencyId, text2 }, { "CustomerCompany", value4 }, { Common.Constants.CoyCurrencyId, value5 }, { "NotValidForRR", flag }, { "IsInViewMode", flag2 } });
        }

        /// <inheritdoc />
        public void AddEditLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4)
        {
            NavigateToView("Ledger", "AddEditLedgerRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", text }, { Common.Constants.SelectedVoucherLine, value }, { "ChartHeaderId", value2 }, { "CoyId", value3 }, { Common.Constants.InvoiceCurrencyId, text2 }, { "CustomerCompany", value4 } });
        }

        /// <inheritdoc />
        public void AddEditStatementGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "AddEditStatementGroupDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddVoucherHeaderDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, object value2 = default)
        {
            var values = new Dictionary<string, object> { { "Files", value }, { "AccountingCompanyType", accountingCompanyType } };
            if (value2 != null)
            {
                values[Constants.callingView] = value2;
            }

            NavigateToView("Ledger", "AddVoucherHeaderDocumentDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void AuxAccountBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, object value, object value2, string text2, object value3, object value4)
        {
            NavigateToView("Ledger", "AuxAccountBalanceDialogView", navigationContext, new Dictionary<string, object> { { Constants.AuxDetailRequest, auxDetailRequest }, { "coyAndCoyDisplayName", text }, { "totalOriginalBalance", value }, { "totalBaseBalance", value2 }, { "BaseCurrency", text2 }, { Constants.AccountDescription, value3 }, { Constants.AccountType, value4 } });
        }

        /// <inheritdoc />
        public void ConsolidatedGLCoyListingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object items)
        {
            NavigateToView("Ledger", "ConsolidatedGLCoyListingDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ConsolidatedVoucherActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            NavigateToView("Ledger", "ConsolidatedVoucherActionsDialogView", navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", value }, { "accCompPreview", value2 }, { "title", text } });
        }

        /// <inheritdoc />
        public void CopyEditTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            NavigateToView("Ledger", "CopyEditTransactionDialogView", navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", value }, { "accCompPreview", value2 }, { "title", text } });
        }

        /// <inheritdoc />
        public void CreateBankVoucher(object value, object value2 = default)
        {
            NavigateToView("Ledger", "BankVoucherStartView", value);
        }

        /// <inheritdoc />
        public void CreateLedgerMemoNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, bool flag2, string text3)
        {
            NavigateToView("Ledger", "CreateLedgerMemoDialogView", navigationContext, new Dictionary<string, object> { { "accountingCompanyId", text }, { "voucherId", text2 }, { "replyToMemoId", value }, { "showApproverOption", flag }, { "isVessel", flag2 }, { "entityOrVesselName", text3 } });
        }

        /// <inheritdoc />
        public void CreateReversalAccountConsolidatedLedger(object value)
        {
            NavigateToView("Ledger", "ConsolidatedReverseLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateReversalAccountLedger(object value, object value2 = default)
        {
            NavigateToView("Ledger", "ReverseLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselAccountConsolidatedLedger(object value)
        {
            NavigateToView("Ledger", "ConsolidatedLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselAccountLedger(object value, string key = default)
        {
            NavigateToView("Ledger", "LedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearJournalLedger(object value, object value2 = default)
        {
            NavigateToView("Ledger", "PreviousYearJournalLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearReversalLedger(object value, object value2 = default)
        {
            NavigateToView("Ledger", "PreviousYearReversalLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CustomerStatementReportConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "CustomerStatementReportConsolidatedDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void CustomerStatementReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "CustomerStatementReportDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityLedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            NavigateToView("Ledger", "EntityLedgerEntryEditDateDialogView", navigationContext, new Dictionary<string, object>(items ?? new Dictionary<string, object>()) { [Constants.dateSavedAction] = callback });
        }

        /// <inheritdoc />
        public void EntityLedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            NavigateToView("Ledger", "EntityLedgerEntrySplitView", navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, value2 }, { Constants.voucherNumber, text }, { Constants.splitHeader, value3 } });
        }

        /// <inheritdoc />
        public void EntityPurchaseLedgerInvoicesListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "EntityPurchaseLedgerInvoicesListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityTransactionEditDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, bool flag2, object value2)
        {
            NavigateToView("Ledger", "EntityTransactionEditDialogView", navigationContext, new Dictionary<string, object> { { "GltId", value }, { Constants.saveExecutedAction, callback }, { "canEdit", flag }, { "isJournalType", flag2 }, { Constants.AccountingCompanyDetails, value2 } });
        }

        /// <inheritdoc />
        public void EntityTransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, string text2)
        {
            NavigateToView("Ledger", "EntityTransactionListDialogView", navigationContext, new Dictionary<string, object> { { Constants.SelectedAux, value }, { Constants.AuxDetailRequest, auxDetailRequest }, { Constants.AccountDescription, text }, { Constants.AccountType, text2 } });
        }

        /// <inheritdoc />
        public void FundRequestJournalDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Ledger", "FundRequestJournalDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void GeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag)
        {
            NavigateToView("Ledger", "GeneralLedgerReportView", navigationContext, value, text, value2, flag);
        }

        /// <inheritdoc />
        public void GenerateConsolidatedPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "GenerateConsolidatedPrepaymentVoucherDailogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void JournalLedgerNavigation(string text, string text2, object value)
        {
            NavigateToView("Ledger", "PreviousYearJournalLedgerTabView", new Dictionary<string, object> { { "accountingCompanyId", text }, { "voucherId", text2 } });
        }

        /// <inheritdoc />
        public void LedgerEntryAlternativeRatesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            NavigateToView("Ledger", "LedgerEntryAlternativeRatesView", navigationContext, new Dictionary<string, object> { { Constants.Items, value }, { Constants.alternatives, value2 }, { Constants.alternateRateSuccessfulAction, callback } });
        }

        /// <inheritdoc />
        public void LedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, object value2, bool flag = default)
        {
            NavigateToView("Ledger", "LedgerEntryEditDateView", navigationContext, new Dictionary<string, object> { { Constants.accountingCompanyLedgerCutoffDate, value }, { Constants.dateSavedAction, callback }, { Constants.callingView, value2 }, { "IsReversal", flag } });
        }

        /// <inheritdoc />
        public void LedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            NavigateToView("Ledger", "LedgerEntrySplitView", navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, value2 }, { Constants.voucherNumber, text }, { Constants.splitHeader, value3 } });
        }

        /// <inheritdoc />
        public void LedgerNavigationRecentVouchers(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Ledger", "RecentVouchersView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NRSGeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "NRSGeneralLedgerReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateALAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "AgentAllOfficesExportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBankFileDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Ledger", "BankFileDetailDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateRecurringJournalsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Ledger", "CreateEntRecurringJournalsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateDialogByViewName(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("Ledger", text, navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEntityGLTransactionModifyAllAuxDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, string text2)
        {
            NavigateToView("Ledger", "EntityGLTransactionModifyAllAuxView", navigationContext, new Dictionary<string, string> { { Constants.transactionId, value?.ToString() }, { "accountId", value2?.ToString() }, { Constants.AccountDescription, text }, { "coyId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateEntitySalesLedger(object value)
        {
            NavigateToView("Ledger", "SalesLedgerMainView", value);
        }

        /// <inheritdoc />
        public void NavigateGenerateEntityPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "GenerateEntPrepaymentVoucherDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePLAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            NavigateToView("Ledger", "PLAllOfficesExportNavigationView", navigationContext, new Dictionary<string, object> { { "IsCrewLedgerView", flag } });
        }

        /// <inheritdoc />
        public void NavigatePostToLedgerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("Ledger", "PostToLedgerDialogView", navigationContext, new Dictionary<string, object> { { "Bank File Reference", text }, { Constants.saveExecutedAction, callback } });
        }

        /// <inheritdoc />
        public void NavigateToCalculatorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "CalculatorDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselAddPromiseDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "AddVessPromisedPaymtDateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void OpenEntityPurchaseLedger()
        {
            NavigateToView("Ledger", "EntityPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenEntitySalesLedger()
        {
            NavigateToView("Ledger", "SalesLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenSearchVoucherTransactionDetail(object value, bool flag)
        {
            if (flag)
            {
                NavigateToView("Ledger", "EntityLedgerSearchVoucherTransactionNavigationView", value);
            }
            else
            {
                NavigateToView("Ledger", "LedgerSearchVoucherTransactionNavigationView", value);
            }
        }

        /// <inheritdoc />
        public void OpenVesselAccountLedger()
        {
            NavigateToView("Ledger", "LedgerStartMainView");
        }

        /// <inheritdoc />
        public void OpenVesselGeneralLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "VesLedgerConsolidatedStartMainView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedger()
        {
            NavigateToView("Ledger", "VesselPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "VesPurchaseLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselSalesLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "VesselSalesLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void PLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "PLExportReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void PrepamentsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "PrepaymentsConsolidatedDialogView", navigationContext, items.ToDictionary(item => item.Key, item => item.Value?.ToString()));
        }

        /// <inheritdoc />
        public void SLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Ledger", "SLExportReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void SalesLedgerConsolidatedInvListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "SalesLedgerConsolidatedInvListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesLedgerInvoicesListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "SalesLedgerInvoicesListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SaveDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, System.Delegate callback2)
        {
            NavigateToView("Ledger", "SaveDataEntryDialogView", navigationContext, new Dictionary<string, object> { { "Summary", value }, { "ClosedAction", callback }, { "ExportAction", callback2 } });
        }

        /// <inheritdoc />
        public void SaveInterCoDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest, object value, int number, EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus? glVoucherStatus, System.Delegate callback, System.Delegate callback2)
        {
            var values = new Dictionary<string, object> { { "SaveInterCoRequest", intercoGeneralLedgerVoucherRequest }, { Constants.AccountingCompanyDetails, value }, { "VoucherDocumentCount", number }, { "ClosedAction", callback }, { "ExportAction", callback2 } };
            if (glVoucherStatus.HasValue)
            {
                values["Status"] = glVoucherStatus.Value;
            }

            NavigateToView("Ledger", "SaveInterCoDataEntryDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void SearchVoucherConsoTransactionDetail(object value)
        {
            NavigateToView("Ledger", "SearchVoucherConsolidatedStartView", value);
        }

        /// <inheritdoc />
        public void ShowIntercoVouchersSummaryDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest)
        {
            NavigateToView("Ledger", "ShowIntercoVouchersSummaryView", navigationContext, intercoGeneralLedgerVoucherRequest);
        }

        /// <inheritdoc />
        public void StatementGroupMaintainerDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "StatementGroupMaintainerDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void TransactionEditDialogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, bool flag2, object value2)
        {
            NavigateToView("Ledger", "TransactionEditView", navigationContext, new Dictionary<string, object> { { "transaction", value }, { Constants.saveExecutedAction, callback }, { "canEdit", flag }, { "coyType", accountingCompanyType }, { "isJournalType", flag2 }, { Constants.AccountingCompanyDetails, value2 } });
        }

        /// <inheritdoc />
        public void TransactionEntityAccountLedgerNavigation(object value = default)
        {
            NavigateToView("Ledger", "EntityLedgerStartMainView", value);
        }

        /// <inheritdoc />
        public void TransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text)
        {
            NavigateToView("Ledger", "TransactionListDialogView", navigationContext, new Dictionary<string, object> { { Constants.SelectedAux, value }, { Constants.AuxDetailRequest, auxDetailRequest }, { Constants.AccountDescription, text } });
        }

        /// <inheritdoc />
        public void TransactionVesselAccountLedgerNavigation(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "LedgerStartMainView", items);
        }

        /// <inheritdoc />
        public void VesPurchaseLedgerConsInvoiceListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "VesPurLedConsInvoiceListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewInvoiceConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "ViewInvoiceConsolidatedDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewPaymentHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "ViewPaymentHistoryDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewSalesInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "ViewSalesInvoiceDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageCostCenterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Ledger", "VoyageCostCenterDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageTransListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Ledger", "VoyageTransListView", navigationContext, value);
        }
    }
}
