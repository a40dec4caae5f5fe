/*
 * Shows a scrollable list of work-history rows, each wrapping one WorkHistoryResponse, and opens
 * the history screen that matches the selected row. Rows are added once, in the constructors, from
 * data the caller supplies or from design-time samples. Each selection change updates whether
 * ViewWorkOrderCommand can run, then calls the OnSelectionChaged callback. NavigateViewWorkOrder
 * picks its destination from the selected row's WorkOrderIndicationId. SelectedVessel must be set
 * before a defect row can reach the defect screen.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory
{
    public class CommonWorkHistoryScrollCollectionViewModel : BaseScrollCollection<WorkHistoryResponseViewModel>
    {
        #region Properties


        /// <summary>
        /// Read only when navigating. Its setter raises no change notification.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { _selectedVessel = value; }
        }

        private readonly InvalidResultEntityViewModel _invalidResultEntityView = new InvalidResultEntityViewModel();

        /// <summary>
        /// The messages shown in place of rows when the history holds none.
        /// </summary>
        public InvalidResultEntityViewModel InvalidResultEntityView
        {
            get { return _invalidResultEntityView; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Uses a design navigation context and adds sample rows only in design mode, so at run
        /// time this list starts empty.
        /// </summary>
        public CommonWorkHistoryScrollCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                INavigationContext navContext = NavigationContext.DesignContext();
                this.AddRange(new List<WorkHistoryResponseViewModel>
                {
                    new WorkHistoryResponseViewModel(new WorkHistoryResponse{WOCompletedDate = new DateTime(2017,10,03) ,WOClosedDate = new DateTime(2017,10,04) ,ComponentName = "Main Engine",JobName = "Check Fuel Oil (New)" ,DepartmentShortCode = "Engr", ResponsibleRankShortCode = "1/Engr" ,ScheduleTaskId = "GLAS00000001",
                        JobTypeShortCode = "CHK",Interval="4000H",HasReportForm = false,NoOfDays = -727,IsCritical = false},navContext),

                    new WorkHistoryResponseViewModel(new WorkHistoryResponse{WOCompletedDate = new DateTime(2017,09,03) ,WOClosedDate = new DateTime(2017,09,03) ,ComponentName = "Main Engine",JobName = "Ships Work Order Test" ,DepartmentShortCode = "Engr", ResponsibleRankShortCode = "1/Engr",
                        JobTypeShortCode = "CHK",HasReportForm = false,NoOfDays = 25,IsCritical = true},navContext),

                    new WorkHistoryResponseViewModel(new WorkHistoryResponse{WOCompletedDate = new DateTime(2017,08,03) ,WOClosedDate = new DateTime(2017,08,03) ,ComponentName = "Main Engine",JobName = "Defect Work Order Test" ,DepartmentShortCode = "Engr", ResponsibleRankShortCode = "1/Engr",
                        JobTypeShortCode = "CHK",HasReportForm = false,NoOfDays = 25,IsCritical = true,WorkOrderIndicationId = "SYST00000036"},navContext)
                });
            }
        }

        /// <summary>
        /// Holds the work history already loaded by the caller; onRefreshComplete runs after each
        /// refresh of the list.
        /// </summary>
        public CommonWorkHistoryScrollCollectionViewModel(List<WorkHistoryResponse> workHistory, INavigationContext context, Action onRefreshComplete)
            : base(context, false)
        {
            OnRefreshComplete = onRefreshComplete;
            // A null list leaves the collection empty; the two-argument constructor relies on this
            // by passing null.
            if (workHistory != null)
            {
                // Each response is wrapped with the same navigation context that the list was
                // built with.
                AddRange(workHistory.Select(history => new WorkHistoryResponseViewModel(history, context)));
            }
        }

        /// <summary>
        /// An empty list; onRefreshComplete runs after each refresh of the list.
        /// </summary>
        public CommonWorkHistoryScrollCollectionViewModel(INavigationContext context, Action onRefreshComplete)
            : this(null, context, onRefreshComplete)
        {
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Caller-supplied callback run after every selection change; Cleanup sets it to null.
        /// </summary>
        public System.Action OnSelectionChaged;
        protected override void OnSelectedItemChanged()
        {
            // The command is created lazily on the first read of ViewWorkOrderCommand, so until
            // then there is nothing to notify.
            if (_viewWorkOrderCommand != null)
            {
                _viewWorkOrderCommand.RaiseCanExecuteChanged();
            }
            // Runs after the command state is refreshed, so the callback sees the command's new
            // can-execute state.
            if (OnSelectionChaged != null)
                OnSelectionChaged();
        }

        #endregion


        #region ViewWorkOrderCommand

        private RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            // Built on first access; execution is gated by CanNavigateViewWorkOrder.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder)); }
        }

        private bool CanNavigateViewWorkOrder()
        {
            // Keeps the command disabled while no row is selected.
            return SelectedItem != null;
        }

        private void NavigateViewWorkOrder()
        {
            string jobId = null;
            string workOrderId = null;
            string workHistoryId = null;
            string scheduleTaskId = null;
            string componentId = null;
            string defectWorkOrderId = null;
            string workOrderIndicationId = null;

            // With no selection every id stays null, so the defect branch is skipped.
            if (SelectedItem != null)
            {
                jobId = SelectedItem.JobId;
                workOrderId = SelectedItem.WorkOrderId;
                workHistoryId = SelectedItem.WorkOrderHistoryId;
                scheduleTaskId = SelectedItem.ScheduleTaskId;
                componentId = SelectedItem.ComponentId;
                defectWorkOrderId = SelectedItem.DefectWorkOrderId;
                workOrderIndicationId = SelectedItem.WorkOrderIndicationId;
            }

            // The defect screen needs a defect id, the Defect indication and a vessel. A defect
            // row missing the vessel or the defect id falls through to the later checks.
            if (!string.IsNullOrWhiteSpace(defectWorkOrderId) &&
                !string.IsNullOrWhiteSpace(workOrderIndicationId) &&
                workOrderIndicationId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Defect) &&
                _selectedVessel != null)
            {
                // Passes the vessel identifier and display text separately, with the defect form
                // name taken from the global settings.
                VMService.ModuleNavigationService.DefectManager.NavigateDefectHistory(NavigationContext,
                    _selectedVessel.Identifier, _selectedVessel.DisplayText,
                    VMService.ModuleService.GlobalSettings.DefectFormName,
                    defectWorkOrderId, false);
            }
            else if (workOrderIndicationId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                // Rounds and certificate rows pass the same id set as the generic detail screen,
                // but open their own dialogs.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(this.NavigationContext,
                    SelectedVessel, workOrderId, workHistoryId, scheduleTaskId, componentId, jobId);
            }
            else if (workOrderIndicationId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(this.NavigationContext,
                    SelectedVessel, workOrderId, workHistoryId, scheduleTaskId, componentId, jobId);
            }
            else
            {
                // Navigate to work history details.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext,
                    SelectedVessel, workOrderId, workHistoryId, scheduleTaskId, componentId, jobId, false, null, false, false);
            }



        }

        /// <summary>
        /// Asks the vessel PMS service whether the selected closed work order may be edited. Needs
        /// SelectedItem to be non-null, and returns false when the request is cancelled.
        /// </summary>
        private async Task<bool> ValidateEditClosedWorkOrder()
        {
            AddIsBusy();
            // Swaps any earlier current cancellation token for a fresh one, which is then handed
            // to the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            bool result = false;

            try
            {
                result = await VMService.DataService.VesselPMSService.ValidateEditClosedWorkOrder(SelectedItem.WorkOrderId, SelectedItem.WorkOrderHistoryId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Paired with AddIsBusy; the finally block lowers the busy count on success,
                // cancellation or any other exception.
                RemoveIsBusy();
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Clears the callback and the command before the base cleanup. A later read of
        /// ViewWorkOrderCommand would build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectionChaged != null)
                OnSelectionChaged = null;
            _viewWorkOrderCommand = null;
            base.Cleanup();
        }
    }
}
