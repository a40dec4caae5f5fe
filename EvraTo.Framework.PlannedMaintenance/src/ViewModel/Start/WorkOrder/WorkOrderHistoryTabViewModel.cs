/*
 * Backs a work order's history tab. Refresh loads the history log for the stored work order id and
 * wraps each entry in a list. It then selects either the history entry whose id was passed in or
 * the first entry. Each change of selection builds and refreshes a fresh details view model for
 * that entry. The report form command reads both the selection and those details, so its state is
 * re-evaluated after the list loads and after each selection. Cleanup tears down the details, the
 * list and the selection before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class WorkOrderHistoryTabViewModel : TabItemViewModel
    {
        private string _workOrderId;
        private string _vesselId;
        private string _scheduleTaskId;
        private string _cbtId;
        private string _vesselName;
        /// <summary>
        /// History entry to preselect once the log loads; null or whitespace means the first entry
        /// is selected instead.
        /// </summary>
        private string _workOrderHistoryId;
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        /// <summary>
        /// Handed on unchanged to every details view model built for a selected entry.
        /// </summary>
        private CbmReportParameter _cbmExternalReportParameters;
        private WorkOrderDetailsViewModel _workOrderDetails;

        public WorkOrderDetailsViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        private RelayCommand _viewReportFormCommand;

        public RelayCommand ViewReportFormCommand
        {
            get
            {
                // Created lazily on first read and cached; Cleanup drops the cached instance.
                return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm, CanViewReportForm));
            }
        }

        private bool CanViewReportForm()
        {
            // Enabled only when an entry is selected and its loaded detail has ReportFormRequired
            // equal to true; comparing with true leaves the command disabled for any other value.
            return SelectedWorkOrderHistory != null && WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null && WorkOrderDetails.WorkOrderDetail.ReportFormRequired == true;
        }

        private void ViewReportForm()
        {
            // ParentId comes from the selected log entry, while WorkOrderHistoryId, WorkOrderId
            // and ComponentId come from the loaded detail's PwhId, PwoId and PtrId. When details
            // or their detail object are absent, the detail-based fields become null and the
            // migration flag false.
            var param = new ReportFormParameters
            {
                ParentId = SelectedWorkOrderHistory.WorkOrderHistoryId,
                ParentTable = FormParentTable.WorkOrder,
                GroupTable = FormGroupTable.PmsComponent,
                IsDataMigrationRequired = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null && WorkOrderDetails.WorkOrderDetail.ReportFormDataMigrationRequired == true,
                WorkOrderId = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.PwoId : null,
                WorkOrderHistoryId = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.PwhId : null,
                VesselName = _vesselName,
                ComponentName = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.ComponentName : null,
                JobName = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.JobName : null,
                ReportedBy = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.ReportedBy : null,
                ReportedOn = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.ReportedOn : null,
                ComponentId = WorkOrderDetails != null && WorkOrderDetails.WorkOrderDetail != null ? WorkOrderDetails.WorkOrderDetail.PtrId : null,
                VesselId = _vesselId,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, param);
        }

        public WorkOrderHistoryTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string workOrderId, string vesselId, string scheduleTaskId, string cbtId, string vesselName, string workOrderHistoryId, bool pmsWorkOrdersCanUseRiskAssessment,
            CbmReportParameter cbmExternalReportParameters)
            : base(navigtionContext, "HISTORY", canChangeTabOnDirty, false)
        {
            _workOrderId = workOrderId;
            _vesselId = vesselId;
            _scheduleTaskId = scheduleTaskId;
            _cbtId = cbtId;
            _vesselName = vesselName;
            _workOrderHistoryId = workOrderHistoryId;
            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            _cbmExternalReportParameters = cbmExternalReportParameters;
            // The work order id also becomes the tab's Parameter.
            Parameter = workOrderId;
        }

        public WorkOrderHistoryTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "HISTORY", false)
        {
            // Sample details are set only inside a designer, so the design surface has something
            // to bind to.
            if (IsInDesignMode)
            {
                WorkOrderDetails = new WorkOrderDetailsViewModel();
            }
        }

        private SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> _workOrderHistoryList;
        private WorkOrderHistoryLogViewModel _selectedWorkOrderHistory;

        public SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> WorkOrderHistoryList
        {
            get
            {
                return _workOrderHistoryList;
            }
            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        public WorkOrderHistoryLogViewModel SelectedWorkOrderHistory
        {
            get
            {
                return _selectedWorkOrderHistory;
            }
            set
            {
                // Set returns true only when the value actually changes, so choosing the same
                // entry again does not rebuild or reload the details.
                if (Set(() => SelectedWorkOrderHistory, ref _selectedWorkOrderHistory, value))
                {
                    OnSelectedWorkOrderHistoryChanged();
                }
            }
        }

        public override void Refresh(object parameter)
        {
            GetWorkOrderHistoryList();
        }
        private async Task GetWorkOrderHistoryList()
        {
            AddIsBusy();
            // Replaces the cancellation token of any earlier load with a new one used by this
            // request.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<WorkOrderHistoryLog> data = null;
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistoryLog(new GetWorkOrderHistoryLogRequest { WorkOrderId = _workOrderId }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs in finally, so the busy count is released on success, cancellation and
                // error alike; errors other than cancellation still propagate after it.
                RemoveIsBusy();
            }

            // A cancelled, null or empty result leaves data without items, so the tab shows an
            // empty list instead of the previous one.
            if(data != null && data.Any())
            {
                // A new collection replaces the old one rather than being refilled. If the logs
                // are H1 and H2 and the preselected id is H2, H2 becomes selected; with no
                // preselected id, H1 does.
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext, data.Select(x => new WorkOrderHistoryLogViewModel(x, NavigationContext)));
            
                if (string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    SelectedWorkOrderHistory = WorkOrderHistoryList.FirstOrDefault();
                }
                else
                {
                    // If no entry matches the preselected id, the selection becomes null and no
                    // details are loaded for it.
                    SelectedWorkOrderHistory = WorkOrderHistoryList.FirstOrDefault(x => x.WorkOrderHistoryId == _workOrderHistoryId);
                }
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext);
            }

            // The list and selection feed CanViewReportForm, so the command's enabled state is
            // re-evaluated once loading finishes.
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (ViewReportFormCommand != null)
            {
                // Makes bound controls query CanViewReportForm again.
                ViewReportFormCommand.RaiseCanExecuteChanged();
            }
        }
        private async Task OnSelectedWorkOrderHistoryChanged()
        {
            // A null selection keeps the existing details and only refreshes the command state.
            if (SelectedWorkOrderHistory != null)
            {
                var selectedVessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                // A fresh details view model is built for each selected entry, keyed by that
                // entry's history id and the vessel stored at construction.
                WorkOrderDetails = new WorkOrderDetailsViewModel(NavigationContext, _workOrderId, SelectedWorkOrderHistory.WorkOrderHistoryId, selectedVessel, _scheduleTaskId, _cbtId, true, true, _pmsWorkOrdersCanUseRiskAssessment)
                {
                    CbmExternalReportParameters = _cbmExternalReportParameters
                };
                await WorkOrderDetails.RefreshWorkOrderDetails();
            }

            // Runs after the details refresh is awaited, so the command check sees the refreshed
            // detail.
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }
            if (WorkOrderHistoryList != null)
            {
                // Items are cleaned up before the collection is cleared and then cleaned up
                // itself.
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
                WorkOrderHistoryList.Cleanup();
                WorkOrderHistoryList = null;
            }
            if (SelectedWorkOrderHistory != null)
            {
                SelectedWorkOrderHistory.Cleanup();
                // Clearing the selection raises command changes through the ViewReportFormCommand
                // getter, which would create the command if it were missing. Dropping the cached
                // command comes afterwards, so it does not survive cleanup.
                SelectedWorkOrderHistory = null;
            }

            _viewReportFormCommand = null;
            base.Cleanup();
        }        
    }
}
