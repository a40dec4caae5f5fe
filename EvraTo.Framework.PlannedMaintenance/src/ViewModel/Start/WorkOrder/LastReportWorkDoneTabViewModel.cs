/*
 * Builds the "current report work done" tab for a work order: it loads the last report-work-done
 * details, optionally migrates existing report forms, and then assembles a collection of sub-tabs.
 * The constructor stores all its inputs and calls Refresh at once, which starts RefreshDetails
 * without awaiting it. Sub-tabs are built only after the details load, and after any migration,
 * because which sub-tabs appear depends on the loaded ReportFormRequired flag and on whether CBM
 * external report parameters were given. Busy state is counted through paired AddIsBusy and
 * RemoveIsBusy calls. Cleanup tears down both the sub-tabs and the details view model this tab
 * created.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CBMReport;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class LastReportWorkDoneTabViewModel : TabItemViewModel
    {
        #region Private Member Declarations

        private string _workOrderId;
        private UserMenuItem _selectedVessel;
        private string _workOrderStatusId;
        private string _scheduleTaskId;
       /// <summary>
       /// Kept so that sub-tabs created later get the same dirty-tab setting as this tab.
       /// </summary>
       private bool _canChangeTabOnDirty;
        private WorkOrderDetailsViewModel _workOrderDetails;
        private string _cbtId;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// When this is non-null, InitialiseTabs appends a CBM external report sub-tab.
        /// </summary>
        private CbmReportParameter _cbmExternalReportParameters;
        private TabCollectionViewModel _subTabs;

        #endregion Private Member Declarations

        #region Public Properties

        public TabCollectionViewModel SubTabs
        {
            get { return _subTabs; }
            set
            {
                Set(() => SubTabs, ref _subTabs, value);
            }
        }
        #endregion Public Properties

        public LastReportWorkDoneTabViewModel(INavigationContext context, bool canChangeTabOnDirty,
            string workOrderId, UserMenuItem selectedVessel, string workOrderStatusId, string scheduleTaskId, string cbtId, bool pmsWorkOrdersCanUseRiskAssessment,
            CbmReportParameter cbmExternalReportParameters)
            : base(context, "CURRENT REPORT WORK DONE", canChangeTabOnDirty, true)
        {
            _canChangeTabOnDirty = canChangeTabOnDirty;
            _workOrderId = workOrderId;
            _selectedVessel = selectedVessel;
            _workOrderStatusId = workOrderStatusId;
            _scheduleTaskId = scheduleTaskId;
            _cbtId = cbtId;
            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            _cbmExternalReportParameters = cbmExternalReportParameters;
            // Loading starts here, and the constructor returns before it finishes.
            Refresh(_workOrderId);
        }

        public LastReportWorkDoneTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "CURRENT REPORT WORK DONE", true)
        {

            if (IsInDesignMode)
            {
            }
        }

        public override void Refresh(object parameter)
        {
            // The returned task is not awaited, so Refresh returns at the first point where
            // RefreshDetails yields.
            RefreshDetails(parameter);
        }

        private async Task RefreshDetails(object parameter)
        {
            AddIsBusy();

            try
            {
                // This replaces _workOrderDetails with a freshly loaded instance on every refresh.
                await GetReportWorkDoneDetails();

                // Migration is attempted only when the details exist, ReportFormRequired is
                // exactly true, and the details flag that migration is required.
                if (_workOrderDetails != null && _workOrderDetails.WorkOrderDetail != null && _workOrderDetails.WorkOrderDetail.ReportFormRequired == true &&
                    _workOrderDetails.WorkOrderDetail.ReportFormDataMigrationRequired)
                    await CheckForExistingPlannedMaintenanceReports(_workOrderDetails.WorkOrderDetail.PwhId);
            }
            catch (System.Exception)
            {
                // The tabs are still built below with whatever details were loaded.
            }

            // The finally block balances the AddIsBusy at the start of this method, whether or not
            // tab building throws.
            try
            {
                InitialiseTabs();

                if (SubTabs != null && SubTabs.Any())
                {
                    // Every sub-tab receives the same parameter, which is the work order id when
                    // the refresh comes from the constructor.
                    foreach (TabItemViewModel tab in SubTabs)
                    {
                        tab.Refresh(parameter);
                    }
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetReportWorkDoneDetails()
        {
            // Apart from _workOrderId, the first argument after the work order id is null and the
            // two boolean flags are false. The remaining arguments come from the values stored in
            // the constructor.
            _workOrderDetails = new WorkOrderDetailsViewModel(
                NavigationContext, _workOrderId, null,
                _selectedVessel, _scheduleTaskId, _cbtId, false,false,_pmsWorkOrdersCanUseRiskAssessment);

            await _workOrderDetails.RefreshLastReportWorkDoneDetails();
        }

        private void InitialiseTabs()
        {
            // Old sub-tabs are cleaned up before rebuilding, so repeated refreshes do not keep
            // earlier tab instances alive.
            if (SubTabs != null)
            {
                SubTabs.Cleanup();
                SubTabs = null;
            }

            string workOrderReference = null;
            string workOrderHistoryId = null;

            // The details sub-tab is always first and receives the same WorkOrderDetailsViewModel
            // instance that this tab holds.
            SubTabs = new TabCollectionViewModel(NavigationContext,
                new LastReportWorkDoneDetailSubTabViewModel(NavigationContext, _canChangeTabOnDirty, _workOrderId, _selectedVessel, _workOrderStatusId,
                    _workOrderDetails));

            if (_workOrderDetails != null && _workOrderDetails.WorkOrderDetail != null)
            {
                workOrderHistoryId = _workOrderDetails.WorkOrderDetail.PwhId;
                workOrderReference = _workOrderDetails.WorkOrderDetail.PjlId;

                // The report form sub-tab is added only when ReportFormRequired is exactly true.
                // It shows the history id and PjlId-based reference read just above.
                if (_workOrderDetails.WorkOrderDetail.ReportFormRequired == true)
                {
                    var previewVessel = new VesselPreviewViewModel(NavigationContext, false);
                    // With no selected vessel, the preview keeps its default name and id.
                    if (_selectedVessel != null)
                    {
                        previewVessel.Name = _selectedVessel.DisplayText;
                        previewVessel.Id = _selectedVessel.Identifier;
                    }

                    SubTabs.Add(new ReportForm.ViewReportFormTabViewModel(NavigationContext, previewVessel,
                        _workOrderDetails.WorkOrderDetail.Entity, workOrderHistoryId,
                        FormParentTable.WorkOrder, workOrderReference, FormGroupTable.WorkOrderType, true, true));
                }
            }   //End work order exists

            // The CBM sub-tab comes last, after the details and any report form tab, whether or
            // not details were loaded.
            if (_cbmExternalReportParameters != null)
            {
                SubTabs.Add(new CbmExternalReportTabViewModel(NavigationContext, _canChangeTabOnDirty, _cbmExternalReportParameters));
            }
        }

        //Check if custom form exists. If yes, migrate to new form if needed
        //No tabs would be shown till completion
        private async Task CheckForExistingPlannedMaintenanceReports(string workOrderHistoryId)
        {
            // A null, empty or whitespace history id skips migration entirely, with no busy state
            // and no token change.
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId))
            {
                AddIsBusy();
                // The previous token is released before a new one is created, so this migration
                // call runs under its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(workOrderHistoryId, token);

                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    // Cancellation is swallowed above. Any other exception passes on to
                    // RefreshDetails, where it is caught, and the busy count is still decremented
                    // here first.
                    RemoveIsBusy();
                }
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // Sub-tabs are torn down first. The details sub-tab among them also calls Cleanup on
            // the shared details instance.
            if (SubTabs != null)
            {
                SubTabs.Cleanup();
                SubTabs = null;
            }

            if (_selectedVessel != null)
                _selectedVessel = null;

            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
