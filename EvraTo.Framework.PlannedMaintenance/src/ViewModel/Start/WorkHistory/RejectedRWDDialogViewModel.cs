/*
 * Backs a dialog that lists rejected report-work-done entries for one vessel, lets the user
 * filter, select and acknowledge them, and opens the detail view of a chosen entry. RefreshAsync
 * first takes the vessel from the navigation parameter, then loads the vessel header and the
 * rejected list at the same time. The list load rebuilds the row view models and the All and
 * Pending counts, and wires row selection back into the select-all flag and the command states.
 * Acknowledge asks for confirmation, sends the selected history ids, and reloads the list on
 * success. Grid filtering works through a static grid reference that an attached property
 * captures.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RejectedRWDDialogViewModel : BaseNavigationViewModel
    {
        #region Attached Property
        /// <summary>
        /// Registered under the name "RejectedWOList". The change callback keeps the element the
        /// property is set on, not the value assigned to it.
        /// </summary>
        public static readonly DependencyProperty RejectedWOViewProperty =
        DependencyProperty.RegisterAttached("RejectedWOList", typeof(VGridView), typeof(RejectedRWDDialogViewModel),
            new FrameworkPropertyMetadata(OnRejectedWOChanged));

        /// <summary>
        /// Static, so every instance shares this one grid reference, and the last element the
        /// attached property changed on replaces it. While it is null, ClearFilters does nothing.
        /// </summary>
        private static VGridView rejectedWOListView = null;
        #endregion

        #region Attached Property SetGet
        public static void SetRejectedWOList(DependencyObject element, VGridView value)
        {
            element.SetValue(RejectedWOViewProperty, value);
        }

        public static VGridView GetRejectedWOList(DependencyObject element)
        {
            return (VGridView)element.GetValue(RejectedWOViewProperty);
        }

        public static void OnRejectedWOChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // If the target element is not a VGridView, the cast yields null and the stored grid
            // is cleared.
            rejectedWOListView = obj as VGridView;
        }
        #endregion

        #region Constructor
        public RejectedRWDDialogViewModel() : base("Rejected RWD", "Rejected RWD", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Set only by ExtractParameters; the loads, the navigation and the acknowledge request all
        /// read the vessel identifier from it.
        /// </summary>
        private UserMenuItem _selectedVessel;
        #endregion

        #region Properties
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel> _rejectedRWDList;
        public SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel> RejectedRWDList
        {
            get
            {
                return _rejectedRWDList;
            }
            set
            {
                Set(() => RejectedRWDList, ref _rejectedRWDList, value);
            }
        }

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            // Each read builds a new menu and overwrites the field, so Cleanup only clears the
            // most recently built list.
            get { return _contextMenu = InitialiseContextMenu(); }
        }

        private int _rejectedWOAllCount;
        public int RejectedWOAllCount
        {
            get { return _rejectedWOAllCount; }
            set { Set(() => RejectedWOAllCount, ref _rejectedWOAllCount, value); }
        }

        private int _rejectedWOPendingCount;
        public int RejectedWOPendingCount
        {
            get { return _rejectedWOPendingCount; }
            set { Set(() => RejectedWOPendingCount, ref _rejectedWOPendingCount, value); }
        }

        private bool _isAllSelected;
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Acts only on a real change, and then copies the new value to rows whose
                // IsAcknowledeged is null or false; acknowledged rows keep their selection.
                // OnSelectionChanged writes the backing field directly so that it does not come
                // back through this setter.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    if (RejectedRWDList != null && RejectedRWDList.Any())
                    {
                        RejectedRWDList.Where(x => !x.IsAcknowledeged.HasValue || !x.IsAcknowledeged.Value).ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _viewRWDDetailsCommand;
        public RelayCommand ViewRWDDetailsCommand
        {
            // Created on first use; its CanExecute needs a selected item and is re-queried through
            // RaiseCommandChanges.
            get { return _viewRWDDetailsCommand ?? (_viewRWDDetailsCommand = new RelayCommand(ViewRWDDetails, CanViewRWDDetails)); }
        }

        private RelayCommand _viewAllRejectedWOCommand;
        public RelayCommand ViewAllRejectedWOCommand
        {
            get { return _viewAllRejectedWOCommand ?? (_viewAllRejectedWOCommand = new RelayCommand(ViewAllRejectedWO)); }
        }

        private RelayCommand _viewPendingRejectedWOCommand;
        public RelayCommand ViewPendingRejectedWOCommand
        {
            get { return _viewPendingRejectedWOCommand ?? (_viewPendingRejectedWOCommand = new RelayCommand(ViewPendingRejectedWO)); }
        }

        private RelayCommand _acknowledgeCommand;
        public RelayCommand AcknowledgeCommand
        {
            get { return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge)); }
        }
        #endregion

        /// <summary>
        /// ExtractParameters must run first so that both loads see the new vessel. The current
        /// token is released and a fresh one taken before the list load starts.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            await Task.WhenAll(GetVesselDetail(), GetRejectedReportWorkDoneListAsync(cancelToken));
        }

        public override void RaiseCommandChanges()
        {
            // Only commands that already exist are raised; reading the properties here would
            // create them.
            if (_viewRWDDetailsCommand != null)
            {
                ViewRWDDetailsCommand.RaiseCanExecuteChanged();
            }
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }      

        private void ExtractParameters(object parameter)
        {
            PMSNavigationParameter parameters = parameter as PMSNavigationParameter;
            // A null parameter or one of another type leaves the previously selected vessel in
            // place.
            if (parameters != null)
            {
                _selectedVessel = parameters.SelectedVessel;
            }
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
               new MenuItem() { Label = "View RWD Details", Command = ViewRWDDetailsCommand, Icon = new ResourceIcon("ViewWorkOrderGeometry") }
            };
        }

        private async Task GetVesselDetail()
        {
            // Without a vessel identifier nothing is loaded and the busy count is not touched;
            // otherwise a header view model is created once and reused.
            if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
            {
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }
                VesselHeaderDetail.VesselId = _selectedVessel.Identifier;
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }
        }

        private async Task GetRejectedReportWorkDoneListAsync(CancellationToken cancelToken)
        {
            // The busy count is released in finally. A cancelled load is swallowed and leaves
            // result null, so it falls through to the empty branch with zero counts.
            AddIsBusy();

            List<RejectedReportWorkDoneDetail> result = null;
            try
            {
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    result = await VMService.DataService.VesselPMSService.GetRejectedReportWorkDoneList(_selectedVessel.Identifier, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The counts are taken from the rows that come back; an empty result sets the All and
            // Pending numbers to zero.
            if (result != null && result.Any())
            {
                string vesselId = _selectedVessel != null ? _selectedVessel.Identifier : null;
                // Each row gets the vessel id and calls OnSelectionChanged when its selection
                // changes; a change of selected item in the collection re-evaluates the commands.
                RejectedRWDList = new SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel>(NavigationContext, result.Select(x => new RejectedReportWorkDoneDetailViewModel(x, NavigationContext, vesselId) { OnIsSelected = OnSelectionChanged }));
                RejectedRWDList.OnSelectedItemChanged = RaiseViewRWDCommandChanges;
                RejectedWOAllCount = RejectedRWDList.Count;
                // Example: five rows with IsAcknowledeged true, true, null, false, false give an
                // All count of 5 and a Pending count of 3.
                RejectedWOPendingCount = RejectedRWDList.Where(x => !x.IsAcknowledeged.HasValue || !x.IsAcknowledeged.Value).Count();
            }
            else
            {
                RejectedRWDList = new SpecialisedObservableCollection<RejectedReportWorkDoneDetailViewModel>(NavigationContext);
                RejectedWOAllCount = 0;
                RejectedWOPendingCount = 0;
            }
        }

        private void RaiseViewRWDCommandChanges(RejectedReportWorkDoneDetailViewModel obj)
        {
            RaiseCommandChanges();
        }

        private bool CanViewRWDDetails()
        {
            return RejectedRWDList != null && RejectedRWDList.SelectedItem != null;
        }

        private void ViewRWDDetails()
        {
            // Repeats the CanExecute test, since Execute can be called without it.
            if (RejectedRWDList != null && RejectedRWDList.SelectedItem != null)
            {
                // All ids come from the selected row, and the current vessel is passed with them;
                // the trailing literal arguments are passed as they stand.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, _selectedVessel, RejectedRWDList.SelectedItem.WorkOrderId, RejectedRWDList.SelectedItem.WOHistoryId, RejectedRWDList.SelectedItem.ScheduleTaskId, RejectedRWDList.SelectedItem.ComponentId, RejectedRWDList.SelectedItem.JobId, false, null, true, false);
            }
        }

        private void ViewPendingRejectedWO()
        {
            ClearFilters();
            // After every filter is cleared, the value false is added as a distinct filter on the
            // column at position 11, so only rows whose value in that column is false stay
            // visible.
            SetFilter(11, false);
        }

        private void ViewAllRejectedWO()
        {
            ClearFilters();
        }

        private void ClearFilters()
        {
            if (rejectedWOListView != null)
            {
                // Notifications are suspended while each column is cleared and resumed afterwards,
                // so the changes are reported together.
                rejectedWOListView.FilterDescriptors.SuspendNotifications();
                foreach (var column in rejectedWOListView.Columns)
                {
                    column.ClearFilters();
                }
                rejectedWOListView.FilterDescriptors.ResumeNotifications();
            }
            RaiseCommandChanges();
        }

        private void SetFilter(int columnIndex, object value)
        {
            Telerik.Windows.Controls.GridViewColumn gridViewColumn = null;
            // The column is looked up by position, so this depends on the grid's column order.
            gridViewColumn = rejectedWOListView.Columns[columnIndex];
            if (gridViewColumn != null)
            {
                IColumnFilterDescriptor filterDescriptor = gridViewColumn.ColumnFilterDescriptor;
                filterDescriptor.SuspendNotifications();
                filterDescriptor.DistinctFilter.AddDistinctValue(value);
                filterDescriptor.ResumeNotifications();
            }
            RaiseCommandChanges();
        }


        private bool CanAcknowledge()
        {
            // Both the permission from the module security key and at least one selected row are
            // required.
            var permission = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1DE6FB28-F971-4650-BB66-1200601C7371").Permission;
            return permission && RejectedRWDList != null && RejectedRWDList.Any(x => x.IsSelected);
        }

        private void Acknowledge()
        {
            // Nothing is sent until the dialog calls back with the user's answer.
            VMService.DialogService.Confirm("Are you sure you want to acknowledge selected Report Work Order(s)", ConfirmAcknowledge);
        }

        private void ConfirmAcknowledge(bool? confirm)
        {
            // Only an explicit true goes ahead; false or null does nothing. The task is started
            // and not awaited.
            if (confirm.HasValue && confirm.Value)
            {
                Task t = AcknowledgeRejectedRWDAsync();
            }
        }

        private async Task AcknowledgeRejectedRWDAsync()
        {
            AddIsBusy();
            // The new token is also used for the reload after a successful acknowledge.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = GetCurrentCancellationToken();

            UpdateResponse<AcknowledgeRejectReportWorkDoneRequest> response = null;
            try
            {
                if(_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier) && RejectedRWDList != null && RejectedRWDList.Any(x => x.IsSelected))
                {
                    var request = new AcknowledgeRejectReportWorkDoneRequest();

                    request.VesselId = _selectedVessel.Identifier;
                    // Example: if rows A and C are selected and B is not, the request carries A's
                    // and C's WOHistoryId in list order.
                    request.WorkOrderHistoryIds = RejectedRWDList.Where(x => x.IsSelected).Select((x) => x.WOHistoryId).ToList();

                    response = await VMService.DataService.VesselPMSService.AcknowledgeRejectReportWorkDone(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            
            // Any non-null response counts as success, and its contents are not inspected. A null
            // response, from a failed guard or a cancellation, shows the error alert.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Rejected report work done acknowledged successfully.");
                // The reload replaces the row collection and recomputes both counts.
                await GetRejectedReportWorkDoneListAsync(token);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to acknowledge rejected report work done.");
            }
        }

        private void OnSelectionChanged()
        {
            // Example: three unacknowledged rows with two selected give false, and all three
            // selected give true. An empty list gives false. If every row is acknowledged, All
            // over no rows is true, so the flag becomes true.
            _isAllSelected = RejectedRWDList.Any() && RejectedRWDList.Where(x => !x.IsAcknowledeged.HasValue || !x.IsAcknowledeged.Value).All(x => x.IsSelected);
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Releases the row collection, the context menu and the header view model before base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _viewRWDDetailsCommand = null;
            if (_rejectedRWDList != null)
            {
                _rejectedRWDList.Cleanup();
                _rejectedRWDList = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
