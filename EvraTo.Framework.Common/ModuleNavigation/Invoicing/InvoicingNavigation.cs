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
            NavigateToView("Invoicing", "AddEditRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", value }, { Common.Constants.RecoveryLines, value2 }, { "ChartHeaderId", value3 }, { "CoyId", value4 }, { Common.Constants.InvoiceCurrencyId, value5 }, { "Description", text }, { "Amount", value6 }, { "CustomerCompany", value7 } });
        }

        /// <inheritdoc />
        public void AgentAdvancesLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback, object value, object value2)
        {
            NavigateToView("Invoicing", "AgentAdvancesLookupView", navigationContext, new Dictionary<string, object> { { "CurrencyId", text }, { "ActionForAddingAgents", callback }, { "InvoiceLookupRequest", value }, { "SelectedAdvances", value2 } });
        }

        /// <inheritdoc />
        public void EntityAddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag, string text3)
        {
            NavigateToView("Invoicing", "EntityAddEditRechargeLinesDialogView", navigationContext, new Dictionary<string, object> { { "RechargeCompanyCode", text }, { "RechargeCompanyType", text2 }, { "AllowRecharge", flag }, { "CustomerCompany", text3 } });
        }

        /// <inheritdoc />
        public void EntityAddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5, object value6, string text, object value7, object value8, System.Delegate callback, object value9, object value10, object value11)
        {
            NavigateToView("Invoicing", "EntityAddEditRecoveryLinesDialogView", navigationContext, new Dictionary<string, object> { { "SelectedDetailLineId", value }, { Common.Constants.RecoveryLines, value2 }, { "ChartHeaderId", value3 }, { "CoyId", value4 }, { Common.Constants.InvoiceCurrencyId, value5 }, { Common.Constants.CoyCurrencyId, value6 }, { "Description", text }, { "Amount", value7 }, { "CustomerCompany", value8 }, { "Action", callback }, { "HasRecoveryLines", value9 }, { "CrewSpecificAccountType", value10 }, { "LineDetails", value11 } });
        }

        /// <inheritdoc />
        public void EntityAllocateAccountDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5)
        {
            NavigateToView("Invoicing", "EntityAllocateAccountDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4?.ToString() }, { "InvoiceSourceType", value5 } });
        }

        /// <inheritdoc />
        public void EntityDisputeNonPOInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text, string text2, System.Delegate callback)
        {
            NavigateToView("Invoicing", "EntityDisputeNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "SelectedInvoiceDetail", value }, { "IsDisputeResolved", flag }, { "EntityCompanyName", text }, { "InvoiceTitle", text2 }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void EntityInvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, int number, int number2)
        {
            NavigateToView("Invoicing", "EntityApproveInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Status", value }, { "Invoices", value2 }, { "usersMaxLimitForAuthInvoice", number }, { "usersMaxLimitForAuthCreditNote", number2 } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Invoicing", "EntityChangeRoutingDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, bool flag, bool flag2)
        {
            NavigateToView("Invoicing", "EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4 }, { "IsCopyToCreditNote", flag }, { "IsInvoiceCreatedInInvoiceApproval", flag2 } });
        }

        /// <inheritdoc />
        public void EntityInvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = default)
        {
            NavigateToView("Invoicing", "EntityAddEditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", text } });
        }

        /// <inheritdoc />
        public void EntityInvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Invoicing", "EntityInvoiceOrderDialogView", navigationContext, new Dictionary<string, object> { { "InvoiceId", value } });
        }

        /// <inheritdoc />
        public void EntityReplaceAccountCodesDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "EntityReplaceAccountCodesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityUnmatchedViewOrderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "EntityUnmatchedViewOrderDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "ApproveInvoiceDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void InvoicingApproveInvoiceForNonPO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Invoicing", "ApproveInvoiceForNonPOOpexDialogView", navigationContext, new Dictionary<string, object> { { "Status", value }, { "Invoices", value2 } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Invoicing", "ChangeRoutingDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void InvoicingNavigateDisputeInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text, string text2, bool flag2, System.Delegate callback)
        {
            NavigateToView("Invoicing", "DisputeNonPOInvoice", navigationContext, value, flag, text, text2, flag2, callback);
        }

        /// <inheritdoc />
        public void InvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, bool flag, object value5, object value6, object value7 = default, bool flag2 = default)
        {
            NavigateToView("Invoicing", "EditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4 }, { "IsCopyToCreditNote", flag }, { "IsCalledForEntitynvoiceManagement", value5 }, { "IsInvoiceCreatedInInvoiceApproval", value6 }, { "EttId", value7 }, { "NormalToMultiInvTypeChangeNonPO", flag2 } });
        }

        /// <inheritdoc />
        public void InvoicingNavigateEntityInvoiceManagement(System.Collections.Generic.Dictionary<string, object> items = default)
        {
            NavigateToView("Invoicing", "EntityInvoiceManagementMainView", items);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object value, object value2, object value3, bool flag, bool flag2, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default, object value4 = default)
        {
            var values = new Dictionary<string, object> { { "VesselDetails", value }, { "Invoice", value2 }, { "InvoiceApprovalStatus", value3 }, { "ShowAgedInvoices", flag }, { "ShowAllDepartments", flag2 } };
            if (awaitingApprovalInvoiceTypeEnum != default)
            {
                values["AwaitingInvoiceApprovalType"] = awaitingApprovalInvoiceTypeEnum;
            }

            if (value4 != null)
            {
                values["TreeSelection"] = value4;
            }

            NavigateToView("Invoicing", "VesselInvoiceManagementMainView", values);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceManagement(object value, object value2, object value3, bool flag, bool flag2, object value4, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default)
        {
            InvoicingNavigateInvoiceManagement(value, value2, value3, flag, flag2, awaitingApprovalInvoiceTypeEnum, value4);
        }

        /// <inheritdoc />
        public void InvoicingNavigateInvoiceSearch()
        {
            NavigateToView("Invoicing", "InvoiceSearchView");
        }

        /// <inheritdoc />
        public void InvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag = default, object value = default, bool flag2 = default)
        {
            NavigateToView("Invoicing", "EditNonPOInvoiceDialogView", navigationContext, new Dictionary<string, object> { { "Title", text }, { "IsCalledForEntitynvoiceManagement", flag }, { "IsMultiInvoiceNonPo", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCommitmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "AddEditCommitmentsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5, object value6)
        {
            NavigateToView("Invoicing", "AllocateAccountDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "InvoiceNumber", value3 }, { "InvoiceApprovalStatus", value4?.ToString() }, { "VesselEntity", value5 }, { "InvoiceSourceType", value6 } });
        }

        /// <inheritdoc />
        public void NavigateCashAccountApprovedLogDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "CashAccountApprovedLogDetailsView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCopyVesselCashAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "CopyVesselCashAccountsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDisputedIncoicesView()
        {
            NavigateToView("Invoicing", "DisputedInvoiceView");
        }

        /// <inheritdoc />
        public void NavigateEntityAddNonPoDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "NonPOInvoiceDocDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAuthoriseDisputeComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "AuthoriseDisputeEntityInvoiceView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityCostApprovalOverview()
        {
            NavigateToView("Invoicing", "EntityCostApprovalOverviewStartView");
        }

        /// <inheritdoc />
        public void NavigateEntityDeleteComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "DeleteEntityComparatorInvoiceView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityEditUnmatchedInvoiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Invoicing", "EditEntityUnmatchedInvoiceView", navigationContext, new Dictionary<string, object> { { "InvoiceId", value }, { "ActionToBePerformed", callback } });
        }

        /// <inheritdoc />
        public void NavigateEntityInvoiceSearchView()
        {
            NavigateToView("Invoicing", "EntityInvoiceSearchListView");
        }

        /// <inheritdoc />
        public void NavigateExceptionInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Invoicing", "ExceptionInvoiceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparator(object value = default)
        {
            NavigateToView("Invoicing", "InvoiceCamparatorView", value);
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorAnalysisView()
        {
            NavigateToView("Invoicing", "InvoiceComparatorAnalysisView");
        }

        /// <inheritdoc />
        public void NavigateInvoiceComparatorReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Invoicing", "InvoiceComparatorReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMultiAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Invoicing", "MultiAllocateAccountView", navigationContext, new Dictionary<string, object> { { "SelectedInvoices", value } });
        }

        /// <inheritdoc />
        public void NavigateOcrDocValidationInfoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "OcrDocValidationInfoDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePurchasingInvoiceAnalysisView()
        {
            NavigateToView("Invoicing", "PurchasingInvoiceAnalysisView");
        }

        /// <inheritdoc />
        public void NavigateReviewSubmittedVcaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.DateTime? dateTime, object value4, System.Action<string> action)
        {
            NavigateToView("Invoicing", "ReviewSubmittedVcaDialogView", navigationContext, new Dictionary<string, object> { { "AccountHeaderId", value }, { "VesselId", value2 }, { "CurrencyName", value3 }, { "TransactionMonth", dateTime }, { "Period", value4 }, { "ActionId", action } });
        }

        /// <inheritdoc />
        public void NavigateSaveSeafarerRecoverySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items, System.Delegate callback)
        {
            NavigateToView("Invoicing", "SaveSeafarerRecoverySummaryDialogView", navigationContext, new Dictionary<string, object> { { "SaveRecoveryErrors", items }, { "OnSaveSummaryDialogCloseAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveries()
        {
            NavigateToView("Invoicing", "SeafarerRecoveriesStartView");
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback, bool flag)
        {
            NavigateToView("Invoicing", "SeafarerRecoveriesDialogViews", navigationContext, new Dictionary<string, object> { { "LineDetails", value }, { "SeafarerRecoveryConsumeLines", value2 }, { "Action", callback }, { "IsSeafarerRecoverySelected", flag } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryAuditLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "SeafarerRecoveryAuditLogsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryDuplicatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Invoicing", "SeafarerRecoveryDuplicatesDialogView", navigationContext, new Dictionary<string, object> { { "Entity", value }, { "InvoiceStatusDesc", value2 } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerRecoveryLinkInvoiceDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Collections.Generic.List<System.Tuple<string, string>> items)
        {
            NavigateToView("Invoicing", "SeafarerRecoveryInvoiceLinkDialogView", navigationContext, new Dictionary<string, object> { { "CoyId", value }, { "VoucherNumber", value2 }, { "RecoveryList", items } });
        }

        /// <inheritdoc />
        public void NavigateSeafarerSuspenseJournal()
        {
            NavigateToView("Invoicing", "SeafarerSuspenseJournalStartView");
        }

        /// <inheritdoc />
        public void NavigateToAgentAdvances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items = null)
        {
            NavigateToView("Invoicing", "AddEditAgentsAdvancesOrInvoiceDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditEntityComparatorInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Action<string> action)
        {
            NavigateToView("Invoicing", "EditEntityComparatorInvoiceView", navigationContext, new Dictionary<string, object> { { "InvoiceId", value }, { "AccountingCompanyId", value2 }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateToPendingInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Invoicing", "PendingInvoicesReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void ReplaceAccountCodesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Invoicing", "ReplaceAccountCodesDialogView", navigationContext, items);
        }
    }
}
