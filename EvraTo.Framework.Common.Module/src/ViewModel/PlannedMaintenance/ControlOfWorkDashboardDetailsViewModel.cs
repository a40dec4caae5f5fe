/*
 * Completes the dashboard detail row. At initialisation it decides whether the row came from a
 * work order and labels every other row "Adhoc". It also exposes a lazily created command that
 * opens the work planning start view. That view is filtered to this row's vessel, PPW, job number,
 * source, status and risk factor, over the current calendar month.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class ControlOfWorkDashboardDetailsViewModel
    {
        /// <summary>
        /// Backing field for IsWorkOrder. It is set once in OnInitialised and not recomputed when
        /// MLAID_Source_type changes later.
        /// </summary>
        private bool _isWorkOrder;

        public bool IsWorkOrder
        {
            get { return _isWorkOrder; }

            // MvvmLight's Set stores the value and raises the notification only when it differs
            // from the current one.
            set { Set(() => IsWorkOrder, ref _isWorkOrder, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewAdhocJobCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand ViewAdhocJobCommand
        {
            // The command is created on first access and cached. With no CanExecute delegate it
            // can always execute.
            get { return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewAdhocJoc)); }

        }

        private void OnInitialised()
        {
            // A null or mismatched MLAID_Source_type gives false, so such rows are treated as ad
            // hoc.
            IsWorkOrder = MLAID_Source_type == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);

            if (!IsWorkOrder)
            {
                // This goes through the generated setter, so a changed value is written into the
                // entity and marks the wrapper dirty.
                WorkOrderStatusCode = "Adhoc";
            }

            // Raised on both branches, so bindings refresh WorkOrderStatusCode even when it was
            // not reassigned.
            RaisePropertyChanged(() => WorkOrderStatusCode);
        }

        private void ViewAdhocJoc()
        {
            // These eight statuses are the fallback filter, used only when the row has no StatusId
            // of its own.
            List<string> defaultStatusIdsToSearch = new List<string>
            {
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadytoPlan),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingPermitApproval),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingAreaAuthorityApproval),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingOfficeApproval),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingClosure),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.ToolboxTalkPending),
                EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyToWork)

        };

            // Uses local time. The range runs from the 1st of the current month to its last day,
            // both at midnight; for a 30-day month, AddMonths(1).AddDays(-1) lands on the 30th.
            DateTime date = DateTime.Now;

            // Get the first day of the month
            DateTime firstDayOfMonth = new DateTime(date.Year, date.Month, 1);

            // Get the last day of the month
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            // Overdue items from the current and previous months are requested as well as due
            // ones. The risk filter is null rather than an empty list when the row has no risk
            // factor.
            PlannedMaintenanceStartParameter parameter = new PlannedMaintenanceStartParameter()
            {

                StartDate = firstDayOfMonth,
                EndDate = lastDayOfMonth,
                MenuItem = new UserMenuItem()
                {
                    Identifier = this.VesselId,
                    UserMenuItemType = UserMenuItemType.WorkPlanningTask,
                },
                StatusIds = string.IsNullOrEmpty(StatusId) ? defaultStatusIdsToSearch : new List<string> { StatusId },
                ShowDue = true,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
                PpwId = this.PpwId,

                RiskFactorIds = string.IsNullOrEmpty(RiskFactorId) ? null : new List<string> { RiskFactorId },
                WorkPlanningJobNumber  = this.JobNumber,
                WorkOrderId = this.SourceId

            };
           

            // Navigation receives the fully built parameter, and nothing on this view model
            // changes as a result.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(parameter);
        }
    }
}
