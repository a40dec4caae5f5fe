using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Invoicing
{
    /// <summary>
    /// The navigation of the Invoicing area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class InvoicingNavigation : BaseModuleNavigation, IInvoicingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public InvoicingNavigation(IModuleService moduleService)
            : base("Invoicing", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5, string text, object value6, object value7)
        {
            Navigate(nameof(AddEditRecoveryLinesDialogView), navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", value }, { Common.Constants.RecoveryLines, value2 }, { "ChartHeaderId", value3 }, { "CoyId", value4 }, { Common.Constants.InvoiceCurrencyId, value5 }, { "Description", text }, { "Amount", value6 }, { "CustomerCompany", value7 } });
        }

        /// <inheritdoc />
        public void AgentAdvancesLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback, object value, object value2)
        {
            Navigate(nameof(AgentAdvancesLookupView), navigationContext, new Dictionary<string, object> { { "CurrencyId", text }, { "ActionForAddingAgents", callback }, { "InvoiceLookupRequest", value }, { "SelectedAdvances", value2 } });
        }

        /// <inheritdoc />
        public void EntityAddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, string text3)
        {
            Navigate(nameof(EntityAddEditRechargeLinesDialogView), navigationContext, text, text2, flag, text3);
        }

        /// <inheritdoc />
        public void EntityAddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5, object value6, string text, object value7, object value8, System.Delegate callback, object value9, object value10, object value11)
        {
            Navigate(nameof(EntityAddEditRecoveryLinesDialogView), navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", value }, { Common.Constants.RecoveryLines, value2 }, { "ChartHeaderId", value3 }, { "CoyId", value4 }, { Common.Constants.InvoiceCurrencyId, value5 }, { Common.Constants.CoyCurrencyId, value6 }, { "Description", text }, { "Amount", value7 }, { "CustomerCompany", value8 }, { "Action", callback }, { "HasRecoveryLines", value9 }, { "CrewSpecificAccountType", value10 }, { "LineDetails", value11 } });
        }

        /// <inheritdoc />
        public void EntityAllocateAccountDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5)
        {
            Navigate(nameof(EntityAllocateAccountDialogView), navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4?.ToString() }, { "InvoiceSourceType", value5 } });
        }

        /// <inheritdoc />
        public void EntityDisputeNonPOInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text, string text2, System.Delegate callback)
        {
            Navigate(nameof(EntityDisputeNonPOInvoiceDialogView), navigationContext, new Dictionary<string, object> { { "SelectedInvoiceDetail", value }, { "IsDisputeResolved", flag }, { "EntityCompanyName", text }, { "InvoiceTitle", text2 }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void EntityInvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, int number, int number2)
        {
            Navigate("EntityApproveInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Status", value }, { "Invoices", value2 }, { "usersMaxLimitForAuthInvoice", number }, { "usersMaxLimitForAuthCreditNote", number2 } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("EntityChangeRoutingDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, bool flag, bool flag2)
        {
            Navigate("EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4 }, { "IsCopyToCreditNote", flag }, { "IsInvoiceCreatedInInvoiceApproval", flag2 } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = default)
        {
            Navigate("EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", text } });
        }

        /// <inheritdoc />
        public void EntityInvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("EntityInvoiceOrderDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void EntityReplaceAccountCodesDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntityReplaceAccountCodesDialogViewModel), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityUnmatchedViewOrderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntityUnmatchedViewOrderDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(InvoicingApproveInvoice), navigationContext, items);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoiceForNonPO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("ApproveInvoiceForNonPOOpexDialogView", navigationContext, new Dictionary<string, object> { { "Status", value }, { "Invoices", value2 } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(InvoicingNavigateChangeRouting), navigationContext, value);
        }

        /// <inheritdoc />
        public void InvoicingNavigateDisputeInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text, string text2, bool flag2, System.Delegate callback)
        {
            Navigate("DisputeNonPOInvoice", navigationContext, value, flag, text, text2, flag2, callback);
        }

        /// <inheritdoc />
        public void InvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, bool flag, object value5, object value6, object value7 = default, bool flag2 = default)
        {
            Navigate(nameof(InvoicingNavigateEditInvoice), navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4 }, { "IsCopyToCreditNote", flag }, { "IsCalledForEntitynvoiceManagement", value5 }, { "IsInvoiceCreatedInInvoiceApproval", value6 }, { "EttId", value7 }, { "NormalToMultiInvTypeChangeNonPO", flag2 } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateEntityInvoiceManagement(System.Collections.Generic.Dictionary<string, object> items = default)
        {
            Navigate(nameof(InvoicingNavigateEntityInvoiceManagement), items);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object value, object value2, object value3, bool flag, bool flag2, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default, object value4 = default)
        {
            Navigate(nameof(InvoicingNavigateInvoiceManagement), value, value2, value3, flag, flag2, awaitingApprovalInvoiceTypeEnum, value4);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object value, object value2, object value3, bool flag, bool flag2, object value4, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default)
        {
            Navigate(nameof(InvoicingNavigateInvoiceManagement), value, value2, value3, flag, flag2, awaitingApprovalInvoiceTypeEnum, value4);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceSearch()
        {
            Navigate(nameof(InvoicingNavigateInvoiceSearch));
        }

        /// <inheritdoc />
        public void InvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag = default, object value = default, bool flag2 = default)
        {
            Navigate("EditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", text }, { "IsCalledForEntitynvoiceManagement", flag }, { "IsMultiInvoiceNonPo", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCommitmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddEditCommitmentsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5, object value6)
        {
            Navigate(nameof(NavigateAllocateAccount), navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4?.ToString() }, { "VesselEntity", value5 }, { "InvoiceSourceType", value6 } });
        }

        /// <inheritdoc />
        public void NavigateCashAccountApprovedLogDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCashAccountApprovedLogDetailsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCopyVesselCashAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCopyVesselCashAccountsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDisputedIncoicesView()
        {
            Navigate("DisputedInvoiceView");
        }

        /// <inheritdoc />
        public void NavigateEntityAddNonPoDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("NonPOInvoiceDocDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAuthoriseDisputeComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AuthoriseDisputeEntityInvoiceView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityCostApprovalOverview()
        {
            Navigate(nameof(NavigateEntityCostApprovalOverview));
        }

        /// <inheritdoc />
        public void NavigateEntityDeleteComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntityDeleteComparator), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityEditUnmatchedInvoiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateEntityEditUnmatchedInvoiceView), navigationContext, new Dictionary<string, object> { { "InvoiceId", value }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateEntityInvoiceSearchView()
        {
            Navigate(nameof(NavigateEntityInvoiceSearchView));
        }

        /// <inheritdoc />
        public void NavigateExceptionInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateExceptionInvoiceReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object value = default)
        {
            Navigate("InvoiceCamparatorView", value);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorAnalysisView()
        {
            Navigate(nameof(NavigateInvoiceComparatorAnalysisView));
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateInvoiceComparatorReport), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMultiAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMultiAllocateAccount), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateOcrDocValidationInfoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOcrDocValidationInfoDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePurchasingInvoiceAnalysisView()
        {
            Navigate(nameof(NavigatePurchasingInvoiceAnalysisView));
        }

        /// <inheritdoc />
        public void NavigateReviewSubmittedVcaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.DateTime? dateTime, object value4, System.Action<string> action)
        {
            Navigate(nameof(NavigateReviewSubmittedVcaDialog), navigationContext, new Dictionary<string, object> { { "AccountHeaderId", value }, { "VesselId", value2 }, { "CurrencyName", value3 }, { "TransactionMonth", dateTime }, { "Period", value4 }, { "ActionId", action } });
        }

        /// <inheritdoc />
        public void NavigateSaveSeafarerRecoverySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateSaveSeafarerRecoverySummary), navigationContext, new Dictionary<string, object> { { "SaveRecoveryErrors", items }, { "OnSaveSummaryDialogCloseAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveries()
        {
            Navigate(nameof(NavigateSeafarerRecoveries));
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback, bool flag)
        {
            Navigate("SeafarerRecoveriesDialogViews", navigationContext, new Dictionary<string, object> { { "LineDetails", value }, { "SeafarerRecoveryConsumeLines", value2 }, { "Action", callback }, { "IsSeafarerRecoverySelected", flag } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryAuditLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSeafarerRecoveryAuditLogsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryDuplicatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateSeafarerRecoveryDuplicatesDialog), navigationContext, new Dictionary<string, object> { { "Entity", value }, { "InvoiceStatusDesc", value2 } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryLinkInvoiceDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<System.Tuple<string, string>> items)
        {
            Navigate("SeafarerRecoveryInvoiceLinkDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "RecoveryList", items } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerSuspenseJournal()
        {
            Navigate(nameof(NavigateSeafarerSuspenseJournal));
        }

        /// <inheritdoc />
        public void NavigateToAgentAdvances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = null)
        {
            Navigate("AddEditAgentsAdvancesOrInvoiceDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditEntityComparatorInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Action<string> action)
        {
            Navigate(nameof(NavigateToEditEntityComparatorInvoice), navigationContext, value, value2, action);
        }

        /// <inheritdoc />
        public void NavigateToPendingInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToPendingInvoicesReportView), navigationContext);
        }

        /// <inheritdoc />
        public void ReplaceAccountCodesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ReplaceAccountCodesDialogView), navigationContext, items);
        }
    }
}
