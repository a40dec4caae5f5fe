/*
 * Top tab for the current report-work-done of a work order. Refresh stores the
 * HDMReportWorkOrderViewModel it receives and starts RefreshDetails. RefreshDetails first calls
 * the report-form migration service when the order needs a report form and migration is flagged,
 * then rebuilds SubTabs. The rebuilt SubTabs hold a single details sub-tab that shares the same
 * work-order instance. The busy indicator is held across the migration and the rebuild.
 */
using System;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HotelLastReportWorkDoneTabViewModel : TabItemViewModel<HDMReportWorkOrderViewModel>
    {
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Kept so each rebuilt sub-tab gets the same dirty-tab setting as this tab.
        /// </summary>
        private bool _canChangeTabOnDirty;
        /// <summary>
        /// Set on every Refresh and read by RefreshDetails and InitialiseTabs instead of their
        /// arguments.
        /// </summary>
        private HDMReportWorkOrderViewModel _workOrderDetails;

        private TabCollectionViewModel _subTabs;
        public TabCollectionViewModel SubTabs
        {
            get => _subTabs;
            set => Set(() => SubTabs, ref _subTabs, value);
        }

        public HotelLastReportWorkDoneTabViewModel(INavigationContext context, bool canChangeTabOnDirty, UserMenuItem selectedVessel) : base(context, "CURRENT REPORT WORK DONE", canChangeTabOnDirty, true)
        {
            _canChangeTabOnDirty = canChangeTabOnDirty;
            _selectedVessel = selectedVessel;
        }
        public HotelLastReportWorkDoneTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "CURRENT REPORT WORK DONE", true)
        {
            if (IsInDesignMode)
            {
                SubTabs = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(),
                    new HotelLastReportWorkDoneDetailSubTabViewModel(),
                    new HotelViewReportFormTabViewModel());
            }
        }


        public override void Refresh(HDMReportWorkOrderViewModel parameter)
        {
            _workOrderDetails = parameter;
            // Fire-and-forget: the sub-tabs are replaced some time after Refresh returns.
            _ = RefreshDetails(parameter);
        }

        /// <summary>
        /// The parameter is not read; the work order comes from _workOrderDetails, which Refresh
        /// sets first.
        /// </summary>
        private async Task RefreshDetails(object parameter)
        {
            AddIsBusy();

            // ReportFormRequired must be exactly true, and the migration flag set, before the
            // migration runs. It is awaited so the tabs are built only after the call returns.
            if (_workOrderDetails != null && _workOrderDetails.ReportFormRequired == true && _workOrderDetails.ReportFormDataMigrationRequired)
                await CheckForExistingPlannedMaintenanceReports(_workOrderDetails.HrwId);

            InitialiseTabs();

            RemoveIsBusy();
        }

        /// <summary>
        /// The old tab collection is cleaned before a new one is made, so each Refresh fully
        /// replaces the sub-tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            if (SubTabs != null)
            {
                SubTabs.Cleanup();
                SubTabs = null;
            }
            string pjlId = null;
            string hrwId = null;
            // The details sub-tab gets the same work-order instance this tab holds.
            SubTabs = new TabCollectionViewModel(NavigationContext,
                new HotelLastReportWorkDoneDetailSubTabViewModel(NavigationContext, _canChangeTabOnDirty, _selectedVessel, _workOrderDetails));

            if (_workOrderDetails != null)
            {
                hrwId = _workOrderDetails.HrwId;
                pjlId = _workOrderDetails.PjlId;

                if (_workOrderDetails.ReportFormRequired == true)
                {
                    var vesselPreview = new VesselPreviewViewModel(NavigationContext, false);
                    if (_selectedVessel != null)
                    {
                        vesselPreview.Name = _selectedVessel.DisplayText;
                        vesselPreview.Id = _selectedVessel.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// A blank history id skips the call. Otherwise any earlier token is released before a new
        /// one is made, so only the latest migration request keeps a live token. Cancellation is
        /// swallowed, and the busy count is restored in finally.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(string workOrderHistoryId)
        {
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(workOrderHistoryId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            if (SubTabs != null)
            {
                SubTabs.Cleanup();
                SubTabs = null;
            }

            if (_selectedVessel != null)
            {
                // The vessel is only dereferenced, not cleaned, since it belongs to the caller.
                _selectedVessel = null;  
            }

            if(_workOrderDetails != null)
            {
                // The same instance was handed to the details sub-tab, which cleans it too when
                // SubTabs is cleaned above.
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            base.Cleanup();
        }
    }
}
