/*
 * Opens the views of the account maintenance area by passing a module name, a view name and the
 * caller's arguments to the inherited NavigateToView; the constructor hands "AccountMaintenance"
 * and the module service to the base class. Most methods target the AccountMaintenance module, but
 * the assigned customers and email dialogs go to Common and the inter-company settlement view goes
 * to Ledger. Methods that take a navigation context pass it ahead of their other arguments, and
 * those without one pass only their parameter. No method keeps state of its own; each call is a
 * single forwarding step.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance
{
    /// <summary>
    /// The navigation of the AccountMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class AccountMaintenanceNavigation : BaseModuleNavigation, IAccountMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public AccountMaintenanceNavigation(IModuleService moduleService)
            : base("AccountMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void BalancesSelectedCompanyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems, System.DateTime settlementCutOffDate)
        {
            // The selected items and the cut-off date follow the context as two separate trailing
            // arguments, in that order.
            NavigateToView("AccountMaintenance", "BalancesSelectedCompanyDialogView", navigationContext, selectedItems, settlementCutOffDate);
        }

        /// <inheritdoc />
        public void NavigateAddEditAssignedCustomersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback)
        {
            // Targets the Common module rather than AccountMaintenance; the company id and the
            // refresh callback go in one dictionary under the keys CompanyId and
            // RefreshAssignedCustomersAfterSave.
            NavigateToView("Common", "AddEditAssignedCustomersDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", companyId }, { "RefreshAssignedCustomersAfterSave", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAssignedEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback)
        {
            // Same pattern as the assigned customers dialog, but the callback goes under the key
            // RefreshEmailAfterSave.
            NavigateToView("Common", "AddEditAssignedEmailDialogView", navigationContext, new Dictionary<string, object> { { "CompanyId", companyId }, { "RefreshEmailAfterSave", callback } });
        }

        /// <inheritdoc />
        public void NavigateAuxiliaryCodeAnalysisDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is forwarded, so the dialog gets no extra arguments.
            NavigateToView("AccountMaintenance", "AuxiliaryCodeAnalysisDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBalanceSheetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "BalanceSheetReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateClientAccountLegderReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "ClientAccountLegderReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateClientTrialBalanceReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "ClientTrialBalanceReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreditorAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "CreditorAnalysisReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateEntityAccountController(object parameter)
        {
            // There is no navigation context here, so the single parameter is the only argument,
            // and the view name adds a View suffix to the method's name.
            NavigateToView("AccountMaintenance", "EntityAccountControllerView", parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityExchangeRevaluation(object parameter)
        {
            // Parameter-only call, like the entity account controller view.
            NavigateToView("AccountMaintenance", "EntityExchangeRevaluationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityRollNClear(object parameter)
        {
            NavigateToView("AccountMaintenance", "EntityRollNClearView", parameter);
        }

        /// <inheritdoc />
        public void NavigateExpenditureStatementDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the context first and then the caller's parameter unchanged.
            NavigateToView("AccountMaintenance", "ExpenditureStatementDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFixedAssetDepreciationStartView(object parameter)
        {
            // Parameter-only call with no navigation context, like the entity views.
            NavigateToView("AccountMaintenance", "FixedAssetDepreciationStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateFixedAssetMaintenanceStartView(EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.PendingActivitiesOverviewDetails pendingActivitiesOverviewDetails)
        {
            // Passes the finance dashboard's pending activities details on as the only argument.
            NavigateToView("AccountMaintenance", "FixedAssetMaintenanceStartView", pendingActivitiesOverviewDetails);
        }

        /// <inheritdoc />
        public void NavigateFundRequestStartView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary is forwarded as one argument and is not unpacked into separate
            // values.
            NavigateToView("AccountMaintenance", "FundRequestStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateFundingPositionReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "FundingPositionReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGLAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "GLAnalysisReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGLAuditListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "GLAuditListReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGeneralLedgerOpenTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "GeneralLedgerOpenTransactionDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGeneralLedgerTextReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "GeneralLedgerTextReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGroupPaidInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "GroupPaidInvoicesReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInterCompanySettlementStartView(object parameter)
        {
            // Crosses into the Ledger module, and the view name there carries a Ledger prefix that
            // the method name lacks.
            NavigateToView("Ledger", "LedgerInterCompanySettlementStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateInvoiceReconciliationReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "InvoiceReconciliationReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMappedEntityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Unlike the fund request call, this dictionary travels after a navigation context,
            // and the view name gains a View suffix.
            NavigateToView("AccountMaintenance", "MappedEntityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOutStandingInvoiceReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("AccountMaintenance", "OutStandingInvoiceReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePeriodEndProcessOverviewStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "PeriodEndProcessOverviewStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateProfitAndLossReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "ProfitAndLossReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostFleetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "RunningCostFleetReportView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostReportNSNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The NS and the plain running cost report navigation views are separate names, and
            // each method reaches only its own.
            NavigateToView("AccountMaintenance", "RunningCostReportNSNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "RunningCostReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateTrialBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("AccountMaintenance", "TrialBalanceDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void SettlementRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The method name lacks the Navigate prefix, but it forwards the context in the same
            // way as the others.
            NavigateToView("AccountMaintenance", "SettlementRequestDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void VesselGeneralLedgerReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object vesselName = default)
        {
            // vesselName defaults to null and is still passed as the last argument, so the call
            // always forwards two values after the context.
            NavigateToView("AccountMaintenance", "VesselGeneralLedgerReportNavigationView", navigationContext, accountingCompanyDetails, vesselName);
        }
    }
}
