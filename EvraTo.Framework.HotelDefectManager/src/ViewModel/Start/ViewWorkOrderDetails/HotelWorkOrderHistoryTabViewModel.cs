/*
 * Runs the history tab of a hotel defect work order. Refresh takes the work order from the parent,
 * keeps its id and starts an unawaited load of that work order's history log for the vessel. The
 * loaded entries are wrapped in per-entry view models and one is selected. A changed selection
 * then builds and loads a details view model for that entry. The report form command depends on
 * those loaded details, so its can-execute state is raised again after every load and every
 * selection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HotelWorkOrderHistoryTabViewModel : TabItemViewModel<HDMReportWorkOrderViewModel>
    {
        /// <summary>
        /// Set only by Refresh; while it is blank the history service is not called and the list
        /// ends up empty.
        /// </summary>
        string _workOrderId;
        string _vesselId;
        string _vesselName;
        /// <summary>
        /// Given at construction to choose which loaded entry to preselect; when blank, the first
        /// entry is taken.
        /// </summary>
        string _workOrderHistoryId;
        HDMReportWorkOrderViewModel _workOrderDetails;

        //Vessel Work Order
        HotelWorkOrderDetailsViewModel _workOrderHistoryDetails;
        public HotelWorkOrderDetailsViewModel WorkOrderHistoryDetails
        {
            get { return _workOrderHistoryDetails; }
            set
            {
                Set(() => WorkOrderHistoryDetails, ref _workOrderHistoryDetails, value);
            }
        }

        //Vessel Work Order History
        SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetailViewModel> _workOrderHistoryList;
        public SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetailViewModel> WorkOrderHistoryList
        {
            get { return _workOrderHistoryList; }
            set
            {
                Set(() => WorkOrderHistoryList, ref _workOrderHistoryList, value);
            }
        }

        HotelDefectWOMaintenanceHistoryDetailViewModel _selectedWorkOrderHistory;
        public HotelDefectWOMaintenanceHistoryDetailViewModel SelectedWorkOrderHistory
        {
            get { return _selectedWorkOrderHistory; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // entry again does not reload its details; the returned task is discarded and not
                // awaited.
                if (Set(() => SelectedWorkOrderHistory, ref _selectedWorkOrderHistory, value))
                {
                    _ = OnSelectedWorkOrderHistoryChanged();
                }
            }
        }

        #region Command
        RelayCommand _viewReportFormCommand;
        public RelayCommand ViewReportFormCommand
        {
            // Built on first access, so the getter never returns null, even after Cleanup has
            // cleared the field.
            get { return _viewReportFormCommand ?? (_viewReportFormCommand = new RelayCommand(ViewReportForm, CanViewReportForm)); }
        }
        #endregion

        public HotelWorkOrderHistoryTabViewModel(INavigationContext navigtionContext,
            bool canChangeTabOnDirty,
            string vesselId,
            string vesselName,
            string workOrderHistoryId) : base(navigtionContext, "HISTORY", canChangeTabOnDirty, false)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _workOrderHistoryId = workOrderHistoryId;
        }

        public HotelWorkOrderHistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "HISTORY", false)
        {
            // Outside design mode this constructor leaves the details empty.
            if (IsInDesignMode)
            {
                WorkOrderHistoryDetails = new HotelWorkOrderDetailsViewModel();
            }
        }

        /// <summary>
        /// The history load is started but not awaited, so the list is filled after Refresh
        /// returns.
        /// </summary>
        public override void Refresh(HDMReportWorkOrderViewModel parameter)
        {
            _workOrderDetails = parameter;
            // With a null parameter the earlier work order id is kept, so the previous work
            // order's history is loaded again.
            if (_workOrderDetails != null)
            {
                _workOrderId = _workOrderDetails.HdwId;
            }

            _ = GetWorkOrderHistoryList();
        }

        private bool CanViewReportForm()
        {
            // The selected entry alone is not enough: its details must have loaded and must mark a
            // report form as required.
            return SelectedWorkOrderHistory != null && WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null && WorkOrderHistoryDetails.WorkOrderDetail.ReportFormRequired == true;
        }
        private void ViewReportForm()
        {
            // The form's parent is the selected entry's HrwId, while the work order, history id
            // and descriptive fields come from the loaded details, falling back to false or null
            // when those details are missing.
            ReportFormParameters reportFormParameters = new ReportFormParameters()
            {
                ParentId = SelectedWorkOrderHistory.HrwId,
                ParentTable = FormParentTable.HOTEL_DEFECT_WO_MAINTENANCE_HISTORY,
                GroupTable = FormGroupTable.UNDEFINED,
                IsDataMigrationRequired = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.ReportFormDataMigrationRequired : false,
                WorkOrderId = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.HdwId : null,
                WorkOrderHistoryId = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.HrwId : null,
                VesselName = _vesselName,
                ComponentName = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.ComponentName : null,
                JobName = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.JobName : null,
                ReportedBy = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.ReportedBy : null,
                ReportedOn = WorkOrderHistoryDetails != null && WorkOrderHistoryDetails.WorkOrderDetail != null ? WorkOrderHistoryDetails.WorkOrderDetail.ReportedOn : null
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportFormParameters);
        }

        private async Task GetWorkOrderHistoryList()
        {
            AddIsBusy();
            // Each load releases the current token and works with a fresh one; a cancelled request
            // ends in the empty catch below with data still null.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<HotelDefectWOMaintenanceHistoryDetail> data = null;
            try
            {
                // A blank work order id skips the request, so data stays null.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService.GetHotelDefectWOHistoryLog(new HotelDefectWOHistoryLogRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy above and placed in finally, so the busy count drops
                // whether the request succeeds, is cancelled or fails.
                RemoveIsBusy();
            }


            // Null or empty data, including a cancelled request, still replaces the list with an
            // empty collection rather than keeping the old one.
            if ((data != null) && (data.Any()))
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetailViewModel>(NavigationContext, data.Select(x => new HotelDefectWOMaintenanceHistoryDetailViewModel(x, NavigationContext)));
                // If an id is given but no entry has that HrwId, FirstOrDefault returns null and
                // no entry is selected.
                if (string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    SelectedWorkOrderHistory = WorkOrderHistoryList.FirstOrDefault();
                }
                else
                {
                    SelectedWorkOrderHistory = WorkOrderHistoryList.FirstOrDefault(x => x.HrwId == _workOrderHistoryId);
                }
            }
            else
            {
                WorkOrderHistoryList = new SpecialisedObservableCollection<HotelDefectWOMaintenanceHistoryDetailViewModel>(NavigationContext);
            }

            // Raised here as well because a new list can change the selection and so the command's
            // state.
            RaiseCommandChanges();
        }
        private void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed, so this always reaches
            // RaiseCanExecuteChanged.
            if (ViewReportFormCommand != null) { ViewReportFormCommand.RaiseCanExecuteChanged(); }
        }
        private async Task OnSelectedWorkOrderHistoryChanged()
        {
            if (SelectedWorkOrderHistory != null)
            {
                // Each selection builds new details from the work order id, the selected entry's
                // HrwId and the vessel id, then waits for them to load.
                WorkOrderHistoryDetails = new HotelWorkOrderDetailsViewModel(NavigationContext, _workOrderId, SelectedWorkOrderHistory.HrwId, _vesselId, true, true);
                await WorkOrderHistoryDetails.RefreshWorkOrderHistoryDetails();
            }

            // Raised after the details have loaded so the command sees their report form flag; it
            // also runs when the selection is cleared.
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Details are cleaned up first, then the list and its items, then the selection, then
            // the command; the base cleanup runs last.
            if (WorkOrderHistoryDetails != null)
            {
                WorkOrderHistoryDetails.Cleanup();
                WorkOrderHistoryDetails = null;
            }

            if (WorkOrderHistoryList != null)
            {
                WorkOrderHistoryList.CleanupItems();
                WorkOrderHistoryList.Clear();
                WorkOrderHistoryList.Cleanup();
                WorkOrderHistoryList = null;
            }
            if (SelectedWorkOrderHistory != null)
            {
                SelectedWorkOrderHistory.Cleanup();
                // Going through the setter starts OnSelectedWorkOrderHistoryChanged, which with
                // null only raises the command state again.
                SelectedWorkOrderHistory = null;
            }

            // Only the field is cleared; a later read of ViewReportFormCommand would build a new
            // command.
            if (_viewReportFormCommand != null) { _viewReportFormCommand = null; }

            base.Cleanup();
        }
    }
}
