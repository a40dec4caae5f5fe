/*
 * Turns each Ledger navigation request into a call to the inherited NavigateToView. Every call
 * passes the module name "Ledger" and a fixed view name, except NavigateDialogByViewName, which
 * takes the view name from its caller. A method either forwards the caller's parameter object
 * unchanged or builds a new string-keyed dictionary from its arguments, mixing literal keys with
 * Constants members. Whether an INavigationContext is passed decides which NavigateToView overload
 * is used. The class declares no fields, so calls don't depend on each other and can come in any
 * order.
 */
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
        public void AddAttachmentLedgerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string voucherNo, object voucherHeader, System.Collections.Generic.IEnumerable<string> files)
        {
            // Any voucherHeader that implements System.Collections.IEnumerable is replaced by
            // null, and that includes a string, since string implements it. A plain object such as
            // a header entity goes through unchanged. Files is never null in the dictionary: a
            // null sequence becomes an empty List<string>, and any other sequence is enumerated
            // once here into a new list. Later changes to the caller's collection don't reach that
            // list.
            NavigateToView("Ledger", "DocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "CoyId", coyId }, { "VoucherNo", voucherNo }, { "VoucherHeader", voucherHeader is System.Collections.IEnumerable ? null : voucherHeader }, { "Files", files == null ? new List<string>() : new List<string>(files) } });
        }

        /// <inheritdoc />
        public void AddEditEntityLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedDetailLineId, object selectedVoucherLine, object chartHeaderId, object coyId, string invoiceCurrencyId, object customerCompany, object coyCurrencyId, bool notValidForRR, bool isInViewMode)
        {
            // The dictionary keys are the contract with the target view. Some are literals
            // ("SelectedDetailLineId", "NotValidForRR") and some come from Common.Constants. A
            // plain Dictionary compares keys case-sensitively, so changing a literal's spelling or
            // case changes which key the view receives. The two booleans are boxed, and each key
            // is present even when its argument is null.
            NavigateToView("Ledger", "AddEditEntityLedgerRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", selectedDetailLineId }, { Common.Constants.SelectedVoucherLine, selectedVoucherLine }, { "ChartHeaderId", chartHeaderId }, { "CoyId", coyId }, { Common.Constants.InvoiceCurrencyId, invoiceCurrencyId }, { "CustomerCompany", customerCompany }, { Common.Constants.CoyCurrencyId, coyCurrencyId }, { "NotValidForRR", notValidForRR }, { "IsInViewMode", isInViewMode } });
        }

        /// <inheritdoc />
        public void AddEditLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedDetailLineId, object selectedVoucherLine, object chartHeaderId, object coyId, string invoiceCurrencyId, object customerCompany)
        {
            // Builds the same first six entries as the entity variant above, under the same keys,
            // but leaves out CoyCurrencyId, NotValidForRR and IsInViewMode.
            NavigateToView("Ledger", "AddEditLedgerRecoveryDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", selectedDetailLineId }, { Common.Constants.SelectedVoucherLine, selectedVoucherLine }, { "ChartHeaderId", chartHeaderId }, { "CoyId", coyId }, { Common.Constants.InvoiceCurrencyId, invoiceCurrencyId }, { "CustomerCompany", customerCompany } });
        }

        /// <inheritdoc />
        public void AddEditStatementGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary instance goes through as it is, with nothing copied or
            // added. Anything the caller changes in it afterwards is the same object the
            // navigation received.
            NavigateToView("Ledger", "AddEditStatementGroupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddVoucherHeaderDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object files, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, object callingView = default)
        {
            // Files and AccountingCompanyType are always in the dictionary. The enum value is
            // stored boxed, so a reader sees an AccountingCompanyType and not an int.
            var values = new Dictionary<string, object> { { "Files", files }, { "AccountingCompanyType", accountingCompanyType } };
            // callingView is only added when it is non-null. A null caller therefore leaves the
            // key out entirely, rather than storing a null value under it.
            if (callingView != null)
            {
                // Uses the indexer instead of Add. If Constants.callingView ever matched one of
                // the two keys already set, the indexer would overwrite that entry, where Add
                // would throw.
                values[Constants.callingView] = callingView;
            }

            // The registered view name ends in "DialogView", unlike the method name, so renaming
            // either side on its own breaks the link.
            NavigateToView("Ledger", "AddVoucherHeaderDocumentDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void AuxAccountBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string coyAndCoyDisplayName, object totalOriginalBalance, object totalBaseBalance, string baseCurrency, object accountDescription, object accountType)
        {
            // These literal keys begin in lower case ("coyAndCoyDisplayName",
            // "totalOriginalBalance", "totalBaseBalance"), while "BaseCurrency" begins in upper
            // case. With the default ordinal comparer, "TotalBaseBalance" would be a different
            // key. The two balance totals are stored as the objects the caller passed.
            NavigateToView("Ledger", "AuxAccountBalanceDialogView", navigationContext, new Dictionary<string, object> { { Constants.AuxDetailRequest, auxDetailRequest }, { "coyAndCoyDisplayName", coyAndCoyDisplayName }, { "totalOriginalBalance", totalOriginalBalance }, { "totalBaseBalance", totalBaseBalance }, { "BaseCurrency", baseCurrency }, { Constants.AccountDescription, accountDescription }, { Constants.AccountType, accountType } });
        }

        /// <inheritdoc />
        public void ConsolidatedGLCoyListingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter object is forwarded as is, not wrapped in a dictionary.
            NavigateToView("Ledger", "ConsolidatedGLCoyListingDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ConsolidatedVoucherActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object accCompPreview, string title)
        {
            // Puts accountingCompanyDetails under the literal key "accoutingCompanyDetails"
            // exactly as spelled here. Any lookup on the receiving side has to use that same
            // spelling.
            NavigateToView("Ledger", "ConsolidatedVoucherActionsDialogView", navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", accountingCompanyDetails }, { "accCompPreview", accCompPreview }, { "title", title } });
        }

        /// <inheritdoc />
        public void CopyEditTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object accCompPreview, string title)
        {
            // Builds the same three keys as ConsolidatedVoucherActionsDialogView, including the
            // "accoutingCompanyDetails" spelling, and differs only in the target view name.
            NavigateToView("Ledger", "CopyEditTransactionDialogView", navigationContext, new Dictionary<string, object> { { "accoutingCompanyDetails", accountingCompanyDetails }, { "accCompPreview", accCompPreview }, { "title", title } });
        }

        /// <inheritdoc />
        public void CreateBankVoucher(object parameter, object value2 = default)
        {
            // Uses the overload with no navigation context. Only the first argument is handed to
            // BankVoucherStartView.
            NavigateToView("Ledger", "BankVoucherStartView", parameter);
        }

        /// <inheritdoc />
        public void CreateLedgerMemoNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string voucherId, object replyToMemoId, bool showApproverOption, bool isVessel, string entityOrVesselName)
        {
            // The two booleans are boxed into the dictionary. replyToMemoId is stored as the
            // caller's object and may be null, and the key is present either way.
            NavigateToView("Ledger", "CreateLedgerMemoDialogView", navigationContext, new Dictionary<string, object> { { "accountingCompanyId", accountingCompanyId }, { "voucherId", voucherId }, { "replyToMemoId", replyToMemoId }, { "showApproverOption", showApproverOption }, { "isVessel", isVessel }, { "entityOrVesselName", entityOrVesselName } });
        }

        /// <inheritdoc />
        public void CreateReversalAccountConsolidatedLedger(object parameter)
        {
            // The consolidated reversal tab gets the caller's parameter directly, with no
            // navigation context.
            NavigateToView("Ledger", "ConsolidatedReverseLedgerTabView", parameter);
        }

        /// <inheritdoc />
        public void CreateReversalAccountLedger(object transactionCustomEntity, object value2 = default)
        {
            // Opens the reversal tab with the transaction entity as the only parameter.
            NavigateToView("Ledger", "ReverseLedgerTabView", transactionCustomEntity);
        }

        /// <inheritdoc />
        public void CreateVesselAccountConsolidatedLedger(object parameter)
        {
            // The consolidated ledger tab gets the caller's parameter unchanged.
            NavigateToView("Ledger", "ConsolidatedLedgerTabView", parameter);
        }

        /// <inheritdoc />
        public void CreateVesselAccountLedger(object parameter, string key = default)
        {
            // LedgerTabView gets only the first argument. key is not part of what is handed on.
            NavigateToView("Ledger", "LedgerTabView", parameter);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearJournalLedger(object ledgerCustomEntity, object value2 = default)
        {
            // Opens the same view as JournalLedgerNavigation, but the parameter here is the
            // caller's ledger entity, not a dictionary of ids.
            NavigateToView("Ledger", "PreviousYearJournalLedgerTabView", ledgerCustomEntity);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearReversalLedger(object ledgerCustomEntity, object value2 = default)
        {
            // Opens the previous-year reversal tab with the ledger entity as the only parameter.
            NavigateToView("Ledger", "PreviousYearReversalLedgerTabView", ledgerCustomEntity);
        }

        /// <inheritdoc />
        public void CustomerStatementReportConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary instance unchanged to the consolidated statement
            // report.
            NavigateToView("Ledger", "CustomerStatementReportConsolidatedDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CustomerStatementReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary instance unchanged to the single-company statement
            // report.
            NavigateToView("Ledger", "CustomerStatementReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntityLedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback)
        {
            // Copies the caller's dictionary, or an empty one when it is null, into a new instance
            // and then sets the callback under Constants.dateSavedAction. For example, {"X": 1}
            // becomes {"X": 1, dateSavedAction: callback}. A dateSavedAction entry already in the
            // input is overwritten, and the caller's own dictionary is left untouched.
            NavigateToView("Ledger", "EntityLedgerEntryEditDateDialogView", navigationContext, new Dictionary<string, object>(parameter ?? new Dictionary<string, object>()) { [Constants.dateSavedAction] = callback });
        }

        /// <inheritdoc />
        public void EntityLedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object accountingCompany, string voucherNumber, object splitHeader = default)
        {
            // All four keys are always present, so a split with no header still carries
            // Constants.splitHeader, mapped to null.
            NavigateToView("Ledger", "EntityLedgerEntrySplitView", navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, accountingCompany }, { Constants.voucherNumber, voucherNumber }, { Constants.splitHeader, splitHeader } });
        }

        /// <inheritdoc />
        public void EntityPurchaseLedgerInvoicesListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary straight to the purchase-ledger invoice list.
            NavigateToView("Ledger", "EntityPurchaseLedgerInvoicesListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void EntityTransactionEditDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object gltId, System.Delegate callback, bool canEdit, bool isJournalType, object accountingCompanyDetails)
        {
            // The id goes under the literal "GltId" and the callback under
            // Constants.saveExecutedAction. The two flags are boxed bools, and every key is
            // present even when gltId or the details are null.
            NavigateToView("Ledger", "EntityTransactionEditDialogView", navigationContext, new Dictionary<string, object> { { "GltId", gltId }, { Constants.saveExecutedAction, callback }, { "canEdit", canEdit }, { "isJournalType", isJournalType }, { Constants.AccountingCompanyDetails, accountingCompanyDetails } });
        }

        /// <inheritdoc />
        public void EntityTransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedAux, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string accountDescription, string accountType)
        {
            // Uses the same Constants keys as TransactionListDialogView, with one extra
            // Constants.AccountType entry holding the string argument.
            NavigateToView("Ledger", "EntityTransactionListDialogView", navigationContext, new Dictionary<string, object> { { Constants.SelectedAux, selectedAux }, { Constants.AuxDetailRequest, auxDetailRequest }, { Constants.AccountDescription, accountDescription }, { Constants.AccountType, accountType } });
        }

        /// <inheritdoc />
        public void FundRequestJournalDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Forwards the parameter object unchanged to FundRequestJournalDialogView.
            NavigateToView("Ledger", "FundRequestJournalDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, string text, object value2, bool flag)
        {
            // Uses the NavigateToView overload that takes the details, text, value2 and flag as
            // separate arguments instead of one dictionary. Their order here is the order that
            // overload receives them.
            NavigateToView("Ledger", "GeneralLedgerReportView", navigationContext, accountingCompanyDetails, text, value2, flag);
        }

        /// <inheritdoc />
        public void GenerateConsolidatedPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Maps to a view name spelled "Prepayment...Dailog..." that differs from the method's
            // name, so a search by method name won't find the registration.
            NavigateToView("Ledger", "GenerateConsolidatedPrepaymentVoucherDailogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void JournalLedgerNavigation(string accountingCompanyId, string voucherId, object value)
        {
            // Targets the same PreviousYearJournalLedgerTabView as
            // CreateVesselPreviousYearJournalLedger, but with no context and a new dictionary
            // holding only the two ids. value is not put into it.
            NavigateToView("Ledger", "PreviousYearJournalLedgerTabView", new Dictionary<string, object> { { "accountingCompanyId", accountingCompanyId }, { "voucherId", voucherId } });
        }

        /// <inheritdoc />
        public void LedgerEntryAlternativeRatesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object customSelectedItems, object alternatives, System.Delegate callback)
        {
            // Stores the selection under Constants.Items, the capitalised member. The split views
            // below use Constants.items, a separate member, so the two must not be swapped.
            NavigateToView("Ledger", "LedgerEntryAlternativeRatesView", navigationContext, new Dictionary<string, object> { { Constants.Items, customSelectedItems }, { Constants.alternatives, alternatives }, { Constants.alternateRateSuccessfulAction, callback } });
        }

        /// <inheritdoc />
        public void LedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyLedgerCutoffDate, System.Delegate callback, object callingView, bool isReversal = default)
        {
            // IsReversal is always written, and it is false when the caller omits it. callingView
            // is stored even when null, unlike AddVoucherHeaderDocumentView, which drops a null
            // callingView.
            NavigateToView("Ledger", "LedgerEntryEditDateView", navigationContext, new Dictionary<string, object> { { Constants.accountingCompanyLedgerCutoffDate, accountingCompanyLedgerCutoffDate }, { Constants.dateSavedAction, callback }, { Constants.callingView, callingView }, { "IsReversal", isReversal } });
        }

        /// <inheritdoc />
        public void LedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object accountingCompany, string voucherNumber, object splitHeader = default)
        {
            // Builds exactly the same four-entry dictionary as EntityLedgerEntrySplitView. Only
            // the target view differs.
            NavigateToView("Ledger", "LedgerEntrySplitView", navigationContext, new Dictionary<string, object> { { Constants.items, value }, { Constants.accountingCompany, accountingCompany }, { Constants.voucherNumber, voucherNumber }, { Constants.splitHeader, splitHeader } });
        }

        /// <inheritdoc />
        public void LedgerNavigationRecentVouchers(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyCoyType)
        {
            // The company/type object is handed to RecentVouchersView unchanged.
            NavigateToView("Ledger", "RecentVouchersView", navigationContext, coyCoyType);
        }

        /// <inheritdoc />
        public void NRSGeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the report with a context only and no parameter.
            NavigateToView("Ledger", "NRSGeneralLedgerReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateALAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The target view name "AgentAllOfficesExportNavigationView" is not derived from the
            // method name, so both have to be kept in step by hand.
            NavigateToView("Ledger", "AgentAllOfficesExportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBankFileDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedEntity)
        {
            // The selected entity is forwarded as the parameter, not wrapped in a dictionary.
            NavigateToView("Ledger", "BankFileDetailDialogView", navigationContext, selectedEntity);
        }

        /// <inheritdoc />
        public void NavigateCreateRecurringJournalsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object ledgerView)
        {
            // The ledger view object goes unchanged to CreateEntRecurringJournalsDialogView.
            NavigateToView("Ledger", "CreateEntRecurringJournalsDialogView", navigationContext, ledgerView);
        }

        /// <inheritdoc />
        public void NavigateDialogByViewName(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter, string text)
        {
            // The view name comes from the caller's text, with no check against known views, while
            // parameter is forwarded as is. The argument order swaps here: parameter comes before
            // text in the signature, but the view name goes first in the call.
            NavigateToView("Ledger", text, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityGLTransactionModifyAllAuxDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object transactionId, object accountId, string accountDescription, string coyId)
        {
            // The only dictionary of strings in this class. Both ids are turned into text with
            // ToString, and null stays null. A boxed id of 42 becomes "42", and a Guid becomes its
            // default string form. accountDescription and coyId are already strings.
            NavigateToView("Ledger", "EntityGLTransactionModifyAllAuxView", navigationContext, new Dictionary<string, string> { { Constants.transactionId, transactionId?.ToString() }, { "accountId", accountId?.ToString() }, { Constants.AccountDescription, accountDescription }, { "coyId", coyId } });
        }

        /// <inheritdoc />
        public void NavigateEntitySalesLedger(object parameter)
        {
            // Targets the same SalesLedgerMainView as OpenEntitySalesLedger, but carries a
            // parameter.
            NavigateToView("Ledger", "SalesLedgerMainView", parameter);
        }

        /// <inheritdoc />
        public void NavigateGenerateEntityPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes unchanged to the entity prepayment voucher dialog.
            NavigateToView("Ledger", "GenerateEntPrepaymentVoucherDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePLAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isCrewLedgerView)
        {
            // The flag is wrapped in a one-entry dictionary under "IsCrewLedgerView", so even
            // false is sent as an explicit entry.
            NavigateToView("Ledger", "PLAllOfficesExportNavigationView", navigationContext, new Dictionary<string, object> { { "IsCrewLedgerView", isCrewLedgerView } });
        }

        /// <inheritdoc />
        public void NavigatePostToLedgerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string bankFileReference, System.Delegate callback)
        {
            // The literal key "Bank File Reference" contains spaces and must match character for
            // character. The callback goes under Constants.saveExecutedAction, the same key the
            // transaction-edit dialogs use for theirs.
            NavigateToView("Ledger", "PostToLedgerDialogView", navigationContext, new Dictionary<string, object> { { "Bank File Reference", bankFileReference }, { Constants.saveExecutedAction, callback } });
        }

        /// <inheritdoc />
        public void NavigateToCalculatorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the calculator dialog with a context only.
            NavigateToView("Ledger", "CalculatorDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselAddPromiseDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes unchanged to the promised-payment-date dialog.
            NavigateToView("Ledger", "AddVessPromisedPaymtDateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenEntityPurchaseLedger()
        {
            // Uses the overload with module and view name only: no context and no parameter.
            NavigateToView("Ledger", "EntityPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenEntitySalesLedger()
        {
            // Opens the same view as NavigateEntitySalesLedger but with no parameter.
            NavigateToView("Ledger", "SalesLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenSearchVoucherTransactionDetail(object coyId, bool isBusinessUnit)
        {
            // isBusinessUnit picks one of two search views. Both branches pass coyId unchanged and
            // no context.
            if (isBusinessUnit)
            {
                // Business-unit companies open the entity variant of the search view.
                NavigateToView("Ledger", "EntityLedgerSearchVoucherTransactionNavigationView", coyId);
            }
            else
            {
                // Any other company opens the plain ledger search view.
                NavigateToView("Ledger", "LedgerSearchVoucherTransactionNavigationView", coyId);
            }
        }

        /// <inheritdoc />
        public void OpenVesselAccountLedger()
        {
            // Opens LedgerStartMainView with no parameter.
            // TransactionVesselAccountLedgerNavigation opens the same view with a dictionary.
            NavigateToView("Ledger", "LedgerStartMainView");
        }

        /// <inheritdoc />
        public void OpenVesselGeneralLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the consolidated vessel ledger start view with a context only.
            NavigateToView("Ledger", "VesLedgerConsolidatedStartMainView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedger()
        {
            // Opens the vessel purchase ledger with no context and no parameter.
            NavigateToView("Ledger", "VesselPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the consolidated purchase ledger start view with a context only.
            NavigateToView("Ledger", "VesPurchaseLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselSalesLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the consolidated sales ledger start view with a context only.
            NavigateToView("Ledger", "VesselSalesLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void PLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the PL export report with a context only.
            NavigateToView("Ledger", "PLExportReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void PrepamentsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            // Builds a new dictionary of strings, converting each value with ToString and keeping
            // nulls as null. {"Amount": 12.5m} becomes {"Amount": "12.5"} under an invariant
            // culture, but ToString uses the current culture, so another culture can give "12,5".
            // A null items makes ToDictionary throw ArgumentNullException before any navigation
            // happens.
            NavigateToView("Ledger", "PrepaymentsConsolidatedDialogView", navigationContext, items.ToDictionary(item => item.Key, item => item.Value?.ToString()));
        }

        /// <inheritdoc />
        public void SLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Opens the SL export report with a context only.
            NavigateToView("Ledger", "SLExportReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void SalesLedgerConsolidatedInvListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Method name says "Dailog", but the registered view is
            // "SalesLedgerConsolidatedInvListDialogView". The caller's dictionary is passed
            // unchanged.
            NavigateToView("Ledger", "SalesLedgerConsolidatedInvListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void SalesLedgerInvoicesListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is forwarded unchanged. The view name uses "Dialog", while
            // the method name uses "Dailog".
            NavigateToView("Ledger", "SalesLedgerInvoicesListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void SaveDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object summary, System.Delegate callback, System.Delegate callback2)
        {
            // The first callback goes under "ClosedAction" and the second under "ExportAction".
            // Swapping the arguments at a call site swaps which action the dialog receives.
            NavigateToView("Ledger", "SaveDataEntryDialogView", navigationContext, new Dictionary<string, object> { { "Summary", summary }, { "ClosedAction", callback }, { "ExportAction", callback2 } });
        }

        /// <inheritdoc />
        public void SaveInterCoDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest, object accountingCompanyDetails, int voucherDocumentCount, EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus? glVoucherStatus, System.Delegate callback, System.Delegate callback2)
        {
            // Uses the same "ClosedAction" and "ExportAction" keys as SaveDataEntry. The request
            // sits under "SaveInterCoRequest", and the document count is a boxed int that is
            // present even when zero.
            var values = new Dictionary<string, object> { { "SaveInterCoRequest", intercoGeneralLedgerVoucherRequest }, { Constants.AccountingCompanyDetails, accountingCompanyDetails }, { "VoucherDocumentCount", voucherDocumentCount }, { "ClosedAction", callback }, { "ExportAction", callback2 } };
            // A null status leaves out the "Status" key instead of storing null. A present value
            // is stored as the unwrapped GLVoucherStatus enum.
            if (glVoucherStatus.HasValue)
            {
                values["Status"] = glVoucherStatus.Value;
            }

            // Navigation runs only after the optional Status entry has been decided, so the
            // dictionary is complete by then.
            NavigateToView("Ledger", "SaveInterCoDataEntryDialogView", navigationContext, values);
        }

        /// <inheritdoc />
        public void SearchVoucherConsoTransactionDetail(object coyId)
        {
            // coyId is handed unchanged to the consolidated search start view, with no context.
            NavigateToView("Ledger", "SearchVoucherConsolidatedStartView", coyId);
        }

        /// <inheritdoc />
        public void ShowIntercoVouchersSummaryDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest)
        {
            // The request object itself is the parameter, not wrapped in a dictionary, unlike in
            // SaveInterCoDataEntry.
            NavigateToView("Ledger", "ShowIntercoVouchersSummaryView", navigationContext, intercoGeneralLedgerVoucherRequest);
        }

        /// <inheritdoc />
        public void StatementGroupMaintainerDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("Ledger", "StatementGroupMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void TransactionEditDialogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object transaction, System.Delegate callback, bool canEdit, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, bool isJournalType, object accountingCompanyDetails)
        {
            // The enum goes under the literal key "coyType", not under the parameter's name. The
            // callback shares Constants.saveExecutedAction with the entity transaction edit
            // dialog.
            NavigateToView("Ledger", "TransactionEditView", navigationContext, new Dictionary<string, object> { { "transaction", transaction }, { Constants.saveExecutedAction, callback }, { "canEdit", canEdit }, { "coyType", accountingCompanyType }, { "isJournalType", isJournalType }, { Constants.AccountingCompanyDetails, accountingCompanyDetails } });
        }

        /// <inheritdoc />
        public void TransactionEntityAccountLedgerNavigation(object parameter = default)
        {
            // parameter defaults to null, so a call with no arguments still reaches this overload
            // with a null parameter.
            NavigateToView("Ledger", "EntityLedgerStartMainView", parameter);
        }

        /// <inheritdoc />
        public void TransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedAux, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string accountDescription)
        {
            // Builds the same keys as EntityTransactionListDialogView without the AccountType
            // entry.
            NavigateToView("Ledger", "TransactionListDialogView", navigationContext, new Dictionary<string, object> { { Constants.SelectedAux, selectedAux }, { Constants.AuxDetailRequest, auxDetailRequest }, { Constants.AccountDescription, accountDescription } });
        }

        /// <inheritdoc />
        public void TransactionVesselAccountLedgerNavigation(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Same view as OpenVesselAccountLedger, here given the caller's dictionary.
            NavigateToView("Ledger", "LedgerStartMainView", parameter);
        }

        /// <inheritdoc />
        public void VesPurchaseLedgerConsInvoiceListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The registered view name is abbreviated to "VesPurLedConsInvoiceListDialogView". The
            // dictionary is passed unchanged.
            NavigateToView("Ledger", "VesPurLedConsInvoiceListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ViewInvoiceConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary unchanged to the consolidated invoice view.
            NavigateToView("Ledger", "ViewInvoiceConsolidatedDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ViewPaymentHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary unchanged to the payment history dialog.
            NavigateToView("Ledger", "ViewPaymentHistoryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ViewSalesInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary unchanged to the sales invoice dialog.
            NavigateToView("Ledger", "ViewSalesInvoiceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VoyageCostCenterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Forwards the caller's dictionary unchanged to the voyage cost centre dialog.
            NavigateToView("Ledger", "VoyageCostCenterDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void VoyageTransListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object filters)
        {
            // The filters object is forwarded unchanged as the view's parameter.
            NavigateToView("Ledger", "VoyageTransListView", navigationContext, filters);
        }
    }
}
